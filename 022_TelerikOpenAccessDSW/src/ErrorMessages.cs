/*
 * Gives the wizard helpers their error texts and captions through properties. Texts containing {0}
 * or {1} are fixed composite format strings, and formatting them needs one argument per
 * placeholder index, otherwise string.Format throws FormatException. All other properties route
 * through GetString, so each returns a string equal to its own property name.
 */
namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The wizard's error messages, looked up by name in its resources. The resources are not
    /// part of this build: a lookup gives back the name it was asked for; the messages that the
    /// code fills in with arguments carry their own text.
    /// </summary>
    public static class ErrorMessages
    {
        /// <summary>
        /// Has two placeholders, so formatting it with only one argument throws.
        /// </summary>
        public static string CannotGenerateService
        {
            get { return "The service could not be generated with {0}: {1}"; }
        }

        public static string CannotGenerateServiceCaption
        {
            // Unlike the other captions, this one is a format string with one placeholder and must
            // be formatted before it is shown.
            get { return "Service generation with {0}"; }
        }

        /// <summary>
        /// By its wording, {0} takes the step and {1} the error detail.
        /// </summary>
        public static string CannotInitializeAddIn
        {
            get { return "The step {0} could not be initialized: {1}"; }
        }

        public static string CannotInitializeAddInCaption
        {
            // Goes through GetString, so the result is the literal text
            // CannotInitializeAddInCaption.
            get { return GetString("CannotInitializeAddInCaption"); }
        }

        public static string CannotLoadDomainModels
        {
            // Has a single placeholder for the failure detail.
            get { return "The domain models could not be loaded: {0}"; }
        }

        public static string CannotLoadDomainModelsCaption
        {
            get { return GetString("CannotLoadDomainModelsCaption"); }
        }

        public static string CannotLoadEntities
        {
            get { return "The entities could not be loaded: {0}"; }
        }

        public static string CannotLoadEntitiesCaption
        {
            get { return GetString("CannotLoadEntitiesCaption"); }
        }

        /// <summary>
        /// Same argument layout as CannotSaveAddInData: the step first, then the detail.
        /// </summary>
        public static string CannotResetAddInData
        {
            get { return "The data of the step {0} could not be reset: {1}"; }
        }

        public static string CannotResetAddInDataCaption
        {
            get { return GetString("CannotResetAddInDataCaption"); }
        }

        public static string CannotSaveAddInData
        {
            get { return "The data of the step {0} could not be saved: {1}"; }
        }

        public static string CannotSaveAddInDataCaption
        {
            get { return GetString("CannotSaveAddInDataCaption"); }
        }

        public static string CannotValidateEntities
        {
            get { return "The entities could not be validated: {0}"; }
        }

        public static string CannotValidateEntitiesCaption
        {
            get { return GetString("CannotValidateEntitiesCaption"); }
        }

        /// <summary>
        /// Has no placeholder and goes through GetString, so the text shown is the property name
        /// itself.
        /// </summary>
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
            get { return "The file '{0}' was not generated successfully."; }
        }

        public static string FileNotGeneratedSuccessfullyCaption
        {
            get { return GetString("FileNotGeneratedSuccessfullyCaption"); }
        }

        public static string InvalidFrameworkVersionForVersionFormat
        {
            // Has one placeholder for the service version; the framework 4 minimum is fixed in the
            // text.
            get { return "A data service of version {0} needs projects that target .NET Framework 4 or later."; }
        }

        public static string NoCodeBehindProjectSelected
        {
            get { return GetString("NoCodeBehindProjectSelected"); }
        }

        public static string NoCodeBehindProjectSelectedCaption
        {
            get { return GetString("NoCodeBehindProjectSelectedCaption"); }
        }

        /// <summary>
        /// NoSourceSelected returns "NoSourceSelected", because GetString hands its argument back
        /// unchanged.
        /// </summary>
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
            // {0} is the web project and {1} the code-behind project; swapping the arguments
            // reverses the meaning of the message.
            get { return "The web project '{0}' targets an older framework than the project '{1}'."; }
        }

        public static string WebOutputProjectFrmVerLessThanCodeBehindsCaption
        {
            get { return GetString("WebOutputProjectFrmVerLessThanCodeBehindsCaption"); }
        }

        public static string WebOutputProjectFrmVerLessThanDals
        {
            // Same order rule: the web project first, then the domain model project.
            get { return "The web project '{0}' targets an older framework than the model project '{1}'."; }
        }

        public static string WebOutputProjectFrmVerLessThanDalsCaption
        {
            get { return GetString("WebOutputProjectFrmVerLessThanDalsCaption"); }
        }

        /// <summary>
        /// Returns its argument unchanged, so for a non-null name the result is never null or
        /// empty, and every name comes back as itself.
        /// </summary>
        private static string GetString(string name)
        {
            return name;
        }
    }
}
