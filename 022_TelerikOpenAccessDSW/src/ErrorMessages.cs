namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The wizard's error messages, looked up by name in its resources. The resources are not
    /// part of this build: a lookup gives back the name it was asked for.
    /// </summary>
    public static class ErrorMessages
    {
        public static string CannotGenerateService
        {
            get { return GetString("CannotGenerateService"); }
        }

        public static string CannotGenerateServiceCaption
        {
            get { return GetString("CannotGenerateServiceCaption"); }
        }

        public static string CannotInitializeAddIn
        {
            get { return GetString("CannotInitializeAddIn"); }
        }

        public static string CannotInitializeAddInCaption
        {
            get { return GetString("CannotInitializeAddInCaption"); }
        }

        public static string CannotLoadDomainModels
        {
            get { return GetString("CannotLoadDomainModels"); }
        }

        public static string CannotLoadDomainModelsCaption
        {
            get { return GetString("CannotLoadDomainModelsCaption"); }
        }

        public static string CannotLoadEntities
        {
            get { return GetString("CannotLoadEntities"); }
        }

        public static string CannotLoadEntitiesCaption
        {
            get { return GetString("CannotLoadEntitiesCaption"); }
        }

        public static string CannotResetAddInData
        {
            get { return GetString("CannotResetAddInData"); }
        }

        public static string CannotResetAddInDataCaption
        {
            get { return GetString("CannotResetAddInDataCaption"); }
        }

        public static string CannotSaveAddInData
        {
            get { return GetString("CannotSaveAddInData"); }
        }

        public static string CannotSaveAddInDataCaption
        {
            get { return GetString("CannotSaveAddInDataCaption"); }
        }

        public static string CannotValidateEntities
        {
            get { return GetString("CannotValidateEntities"); }
        }

        public static string CannotValidateEntitiesCaption
        {
            get { return GetString("CannotValidateEntitiesCaption"); }
        }

        public static string CodeBehindProjectLanguageNotEqualToWebOutput
        {
            get { return GetString("CodeBehindProjectLanguageNotEqualToWebOutput"); }
        }

        public static string CodeBehindProjectLanguageNotEqualToWebOutputCaption
        {
            get { return GetString("CodeBehindProjectLanguageNotEqualToWebOutputCaption"); }
        }

        public static string FileNotGeneratedSuccessfully
        {
            get { return GetString("FileNotGeneratedSuccessfully"); }
        }

        public static string FileNotGeneratedSuccessfullyCaption
        {
            get { return GetString("FileNotGeneratedSuccessfullyCaption"); }
        }

        public static string InvalidFrameworkVersionForVersionFormat
        {
            get { return GetString("InvalidFrameworkVersionForVersionFormat"); }
        }

        public static string NoCodeBehindProjectSelected
        {
            get { return GetString("NoCodeBehindProjectSelected"); }
        }

        public static string NoCodeBehindProjectSelectedCaption
        {
            get { return GetString("NoCodeBehindProjectSelectedCaption"); }
        }

        public static string NoSourceSelected
        {
            get { return GetString("NoSourceSelected"); }
        }

        public static string NoSourceSelectedCaption
        {
            get { return GetString("NoSourceSelectedCaption"); }
        }

        public static string NoWebProjectSelected
        {
            get { return GetString("NoWebProjectSelected"); }
        }

        public static string NoWebProjectSelectedCaption
        {
            get { return GetString("NoWebProjectSelectedCaption"); }
        }

        public static string NuGetPackageManagerUpdateRequired
        {
            get { return GetString("NuGetPackageManagerUpdateRequired"); }
        }

        public static string ODataProtocolNotConfiguredToUseVersion2
        {
            get { return GetString("ODataProtocolNotConfiguredToUseVersion2"); }
        }

        public static string WebOutputProjectFrmVerLessThanCodeBehinds
        {
            get { return GetString("WebOutputProjectFrmVerLessThanCodeBehinds"); }
        }

        public static string WebOutputProjectFrmVerLessThanCodeBehindsCaption
        {
            get { return GetString("WebOutputProjectFrmVerLessThanCodeBehindsCaption"); }
        }

        public static string WebOutputProjectFrmVerLessThanDals
        {
            get { return GetString("WebOutputProjectFrmVerLessThanDals"); }
        }

        public static string WebOutputProjectFrmVerLessThanDalsCaption
        {
            get { return GetString("WebOutputProjectFrmVerLessThanDalsCaption"); }
        }

        private static string GetString(string name)
        {
            return name;
        }
    }
}
