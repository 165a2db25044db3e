/*
 * Serves as the shared base for the Data Services generation engines. It registers entity
 * validators, keeps lists of GAC references for the data access layer and code-behind projects,
 * and requires a service name. It also publishes the plain and namespace-qualified service names
 * as code generation options. Generation runs as abstract file generation followed by adding
 * references to both projects; derived engines fill the lists and implement GenerateCodeFiles.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;
    using System.Collections.Generic;
    using Telerik.OpenAccess.Extensibility;
    using Telerik.OpenAccess.Extensibility.Contracts;
    using Telerik.OpenAccess.Common.UI.ExceptionHandling;

    public abstract class AstoriaServiceGenerationEngine : ServiceGenerationEngine
    {
        private List<string> dalGacReferences;
        private List<string> codeBehindGacReferences;

        protected AstoriaServiceGenerationEngine()
        { 
            // Every derived engine starts with these three entity validators in its list.
            EntitiesValidationEngines.Add(new DSW.AddIns.ServiceGenerationAddIns.EntityNameValidator());
            EntitiesValidationEngines.Add(new EntitiesInheritanceValidationEngine());
            EntitiesValidationEngines.Add(new EntitiesPropertyTypesValidationEngine());
        }

        /// <summary>
        /// Created empty on first access; derived constructors may add to it.
        /// </summary>
        protected List<string> DataAccessLayerGacReferences
        {
            get
            {
                if (this.dalGacReferences == null)
                {
                    this.dalGacReferences = new List<string>();
                }

                return this.dalGacReferences;
            }
        }

        protected List<string> CodeBehindGacReferences
        {
            get
            {
                if (this.codeBehindGacReferences == null)
                {
                    // Created on first access with five default assemblies, so a derived
                    // constructor that appends to it keeps the defaults.
                    this.codeBehindGacReferences = new List<string>() 
                    { 
                        "System.Data.Entity.dll", 
                        "System.ServiceModel.dll", 
                        "System.ServiceModel.Web.dll", 
                        "Telerik.OpenAccess.dll", 
                        "Telerik.OpenAccess.35.Extensions.dll" 
                    };
                }

                return this.codeBehindGacReferences;
            }
        }

        protected override void CheckSettings(ServiceGenerationSettings settings)
        {
            // A null or empty service name is rejected before the base checks, because later steps
            // build option values and the full name from it.
            if (string.IsNullOrEmpty(settings.ServiceName))
            {
                throw new InvalidOperationException(ExceptionMessages.CheckSettingsServiceNameNullOrEmpty);
            }

            base.CheckSettings(settings);
        }

        protected override void InitializeCodeGenerationOptions(ServiceGenerationSettings settings)
        {
            base.InitializeCodeGenerationOptions(settings);

            var serviceFullName = this.GetServiceFullName(settings);
            // Both options record string as their type. For example, ServiceName "Orders" in a
            // project whose default namespace is "MyApp" gives ServiceFullName "MyApp.Orders".
            this.CodeGenerationOptions.Add(CodeGenerationArguments.ServiceName, new PropertyData(settings.ServiceName, settings.ServiceName.GetType()));
            this.CodeGenerationOptions.Add(CodeGenerationArguments.ServiceFullName, new PropertyData(serviceFullName, serviceFullName.GetType()));
        }

        protected override bool GenerateServiceCore(ServiceGenerationSettings settings)
        {
            // Generate the files.
           if (!this.GenerateCodeFiles(settings))
           {
               // A failed file generation returns here, before any references are added to either
               // project.
               return false;
           }

           // Add the references.
           this.AddGacReferences(settings.DataAccessLayerProject, this.DataAccessLayerGacReferences);
           this.AddGacReferences(settings.CodeBehindProject, this.CodeBehindGacReferences);

           return true;
        }

        /// <summary>
        /// Without a default namespace the bare name is returned, for example "Orders"; otherwise
        /// the namespace is joined with a dot, giving "MyApp.Orders".
        /// </summary>
        protected string GetServiceFullName(ServiceGenerationSettings settings)
        {
            var isCodeBehindProjectNamespaceEmpty = string.IsNullOrEmpty(settings.CodeBehindProject.DefaultNamespace);
            if (isCodeBehindProjectNamespaceEmpty)
            {
                return settings.ServiceName;
            }
            
            return string.Format("{0}.{1}", settings.CodeBehindProject.DefaultNamespace, settings.ServiceName);
        }

        /// <summary>
        /// Each engine implements this to add its template files; a false result stops
        /// GenerateServiceCore before references are added.
        /// </summary>
        protected abstract bool GenerateCodeFiles(ServiceGenerationSettings settings);
    }
}
