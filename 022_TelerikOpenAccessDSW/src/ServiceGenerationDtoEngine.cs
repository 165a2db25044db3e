/*
 * Base for engines that emit a DTO layer before the service itself. The sealed core writes the DTO
 * template files, then the subclass's service files, and only then adds reference lists to the
 * data access layer and code-behind projects. It returns false at the first failure. The
 * constructor seeds the code-behind references. The data-access list starts empty unless a
 * subclass fills it.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;
    using System.Collections.Generic;
    using Telerik.OpenAccess.DSW.Description;
    using Telerik.OpenAccess.Extensibility.Contracts;

    public abstract class ServiceGenerationDtoEngine : ServiceGenerationEngine
    {
        private List<string> dalGacReferences;

        public ServiceGenerationDtoEngine()
            : base()
        {
            // These references are added to the code-behind project only after all files have
            // generated successfully.
            this.CodeBehindGacReferences.AddRange(new List<string>() { 
                "System.ServiceModel.dll", 
                "System.Runtime.Serialization.dll",
                "System.Web.dll",
                "Telerik.OpenAccess.dll" ,
                "Telerik.OpenAccess.35.Extensions.dll"
            });
        }

        protected List<string> DataAccessLayerGacReferences
        {
            get
            {
                // The list is created lazily so callers never see null; unless a subclass adds
                // entries, an empty list is passed when references are added.
                if (dalGacReferences == null)
                {
                    dalGacReferences = new List<string>();
                }
                return dalGacReferences;
            }
        }

        #region ServiceGenerationEngine Members

        protected sealed override bool GenerateServiceCore(ServiceGenerationSettings settings)
        {
            if (!this.GenerateDtoLayerFiles(settings))
            {
                return false;
            }
            if (!this.GenerateServiceFiles(settings))
            {
                return false;
            }
            // References are added only when both generation steps succeeded; a failure leaves
            // both projects without them.
            AddGacReferences(settings.DataAccessLayerProject, DataAccessLayerGacReferences);
            AddGacReferences(settings.CodeBehindProject, CodeBehindGacReferences);
            return true;
        }

        #endregion

        #region ServiceGenerationEngine Members

        /// <summary>
        /// A subclass returns false to abort, which skips adding references.
        /// </summary>
        protected abstract bool GenerateServiceFiles(ServiceGenerationSettings settings);

        #endregion

        #region Private Methods

        private bool GenerateDtoLayerFiles(ServiceGenerationSettings settings)
        {
            // The unit-of-work file is written only when the selected context asks for it, and it
            // goes into the data access layer project rather than the code-behind project.
            if (settings.SelectedContext.ContextInfo.GenerateUnitOfWork &&
                !this.GenerateDtoCodeFile(settings, "UnitOfWork.tt", settings.DataAccessLayerProject, "UnitOfWork"))
            {
                return false;
            }
            // The short-circuiting || stops at the first template that fails, so later files are
            // not generated. The KeyConverter template is written as "Converter".
            if (!this.GenerateDtoCodeFile(settings, "DynamicLinq.tt", settings.CodeBehindProject, "DynamicLinq") ||
                !this.GenerateDtoCodeFile(settings, "Transport.tt", settings.CodeBehindProject, "Transport") ||
                !this.GenerateDtoCodeFile(settings, "Repositories.tt", settings.CodeBehindProject, "Repositories") ||
                !this.GenerateDtoCodeFile(settings, "Assemblers.tt", settings.CodeBehindProject, "Assemblers") ||
                !this.GenerateDtoCodeFile(settings, "Services.tt", settings.CodeBehindProject, "Services") ||
                !this.GenerateDtoCodeFile(settings, "KeyConverter.tt", settings.CodeBehindProject, "Converter"))
            {
                return false;
            }

            return true;
        }

        private bool GenerateDtoCodeFile(ServiceGenerationSettings settings, string templateName, IProject destinationProject, string destinationFileName)
        {
            // The template text is chosen by the destination project's language and then written
            // under destinationFileName.
            string content = this.GetDtoTemplateContent(templateName, destinationProject.Language);
            return this.GenerateCodeFile(destinationProject, destinationFileName, content);
        }

        #endregion
    }
}
