/*
 * Generates an Atom data service on top of the DTO-layer engine. Construction adds one more
 * reference for the code-behind project. Settings are rejected when the service name is null or
 * empty, and that name plus its namespace-qualified form go into the code-generation options. File
 * generation writes the service interface code file, then the .svc markup file, then that markup's
 * code-behind file. It stops with false at the first step that fails.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;
    using Telerik.OpenAccess.DSW.Description;
    using Telerik.OpenAccess.Extensibility;
    using Telerik.OpenAccess.Extensibility.Contracts;
    using Telerik.OpenAccess.Common.UI.ExceptionHandling;

    public class AtomServiceGenerationEngine : ServiceGenerationDtoEngine
    {
        public AtomServiceGenerationEngine()
            : base()
        {
            // This is added to the references the base constructor lists; the base engine adds the
            // whole list to the code-behind project after generation succeeds.
            this.CodeBehindGacReferences.Add("System.ServiceModel.Web.dll");
        }

        /// <summary>
        /// Both this and IsFeedDescriptionEditable return true unconditionally.
        /// </summary>
        public override bool IsFeedTitleEditable
        {
            get { return true; }
        }

        public override bool IsFeedDescriptionEditable
        {
            get { return true; }
        }
        protected override void CheckSettings(ServiceGenerationSettings settings)
        {
            // The service name is checked here before the base checks run, because every generated
            // name and option is derived from it. A null name would otherwise fail at
            // ServiceName.GetType() when options are built.
            if (string.IsNullOrEmpty(settings.ServiceName))
            {
                throw new InvalidOperationException(ExceptionMessages.CheckSettingsServiceNameNullOrEmpty);
            }
            base.CheckSettings(settings);
        }

        protected override void InitializeCodeGenerationOptions(ServiceGenerationSettings settings)
        {
            base.InitializeCodeGenerationOptions(settings);
            // For example, default namespace "Shop" and service name "Orders" give "Shop.Orders";
            // both the short and full names are stored as options.
            string serviceFullName = this.GetServiceFullName(settings);
            CodeGenerationOptions.Add(CodeGenerationArguments.ServiceName, new PropertyData(settings.ServiceName, settings.ServiceName.GetType()));
            CodeGenerationOptions.Add(CodeGenerationArguments.ServiceFullName, new PropertyData(serviceFullName, serviceFullName.GetType()));
        }

        protected override bool GenerateServiceFiles(ServiceGenerationSettings settings)
        {
            string serviceFullName = this.GetServiceFullName(settings);
            // The interface file is written first; if it fails, the markup and code-behind files
            // are never generated.
            if (!this.GenerateCodeFiles(settings))
            {
                return false;
            }

            IProjectFile serviceFile = null;
            // The returned markup file is passed on as the parent of the code-behind file, so a
            // null result ends generation here.
            serviceFile = GenerateMarkupFile(settings, "AtomDataService.svc.tt", settings.ServiceName);
            if (serviceFile == null)
            {
                return false;
            }
            if (!this.GenerateServiceCodeBehindFile(serviceFile, settings, "AtomDataService.tt", settings.ServiceName))
            {
                return false;
            }
            return true;
        }

        private bool GenerateCodeFiles(ServiceGenerationSettings settings)
        {
            // The interface file goes into the code-behind project, named after the interface,
            // e.g. "IOrders".
            return this.GenerateCodeFile(settings, "AtomIDataService.tt" , settings.CodeBehindProject , GetServiceInterfaceName(settings));
        }

        private string GetServiceFullName(ServiceGenerationSettings settings)
        {
            // With no default namespace, the bare service name is returned, so the result never
            // starts with a dot.
            bool noNameSpace = string.IsNullOrEmpty(settings.CodeBehindProject.DefaultNamespace);
            if (noNameSpace)
            {
                return settings.ServiceName;
            }
            return string.Format("{0}.{1}", settings.CodeBehindProject.DefaultNamespace, settings.ServiceName);
        }

        private string GetServiceInterfaceFullName(ServiceGenerationSettings settings)
        {
            bool noNameSpace = string.IsNullOrEmpty(settings.CodeBehindProject.DefaultNamespace);
            if (noNameSpace)
            {
                return this.GetServiceInterfaceName(settings);
            }
            return string.Format("{0}.{1}", settings.CodeBehindProject.DefaultNamespace, this.GetServiceInterfaceName(settings));
        }

        private string GetServiceInterfaceName(ServiceGenerationSettings settings)
        {
            // Prefixes "I" to the service name: "Orders" becomes "IOrders".
            return string.Format("I{0}", settings.ServiceName);
        }
    }

}
