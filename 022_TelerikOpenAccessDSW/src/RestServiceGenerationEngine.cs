/*
 * Generates REST service code for a set of entities from text templates, building on the DTO
 * service engine. The constructor adds a GAC reference and a JSON configuration. Option setup
 * registers empty per-service slots. Service generation then writes two shared item files once
 * and, for each usable entity, refills those slots before producing an interface, a markup file
 * and its code-behind. Generation stops and returns false at the first template that fails.
 */
using System;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Metadata.Model;

namespace Telerik.OpenAccess.DSW
{
    public class RestServiceGenerationEngine : ServiceGenerationDtoEngine
    {

        private RestServiceConfiguration _realConfiguration;

        public RestServiceGenerationEngine()
            : base()
        {
            this.CodeBehindGacReferences.Add("System.ServiceModel.Web.dll");

            // Assigned through the property rather than the field so that the base Configuration
            // holds the same object.
            this.RealConfiguration = new RestServiceConfiguration{ServiceFormat = RestServiceFormat.JSON};

        }

        protected RestServiceConfiguration RealConfiguration
        {
            get
            {
                return this._realConfiguration;
            }
            set
            {
                this._realConfiguration = value;
                // Keeps the base Configuration in step with the field; writing the field alone
                // would leave the base class using a different configuration.
                this.Configuration = value;
            }
        }

        protected override void InitializeCodeGenerationOptions(ServiceGenerationSettings settings)
        {
            base.InitializeCodeGenerationOptions(settings);

            string serviceName = null;
            // Registered as a null placeholder; GenerateServiceFiles overwrites it for each entity
            // before any template runs.
            this.CodeGenerationOptions.Add(CodeGenerationArguments.ServiceName, new PropertyData(serviceName, typeof(String)));

            string serviceFullName = null;
            this.CodeGenerationOptions.Add(CodeGenerationArguments.ServiceFullName, new PropertyData(serviceFullName, typeof(String)));

            Entity entity = null;
            this.CodeGenerationOptions.Add(CodeGenerationArguments.Entity, new PropertyData(entity, typeof(Entity)));

            string format = RealConfiguration.ServiceFormat.ToString();
            // The format is taken once, at initialization, so JSON yields the string "JSON".
            this.CodeGenerationOptions["ServiceFormat"] = new PropertyData(format, format.GetType());
        }

        protected override bool GenerateServiceFiles(ServiceGenerationSettings settings)
        {
            // The shared ItemInfo and ItemInfoList files are produced before any entity, and a
            // failure there skips all per-entity output.
            if (!this.GenerateCodeFiles(settings))
            {
                return false;
            }

            for (int i = 0; i < settings.SelectedEntities.Count; i++)
            {
                Entity selectedEntity = settings.SelectedEntities[i];

                // Entities with no persistent type or an empty type name are skipped without
                // failing the run.
                if (selectedEntity != null && selectedEntity.PersistentType != null && !String.IsNullOrEmpty(selectedEntity.PersistentType.Name))
                {
                    // generate markup too
                    this.CodeGenerationOptions[CodeGenerationArguments.Entity] = new PropertyData(selectedEntity, selectedEntity.GetType());

                    // For a plural name "Products" this gives "ProductsCollectionService", and the
                    // interface file below becomes "IProductsCollectionService".
                    string serviceName = EntitiesUtility.GetPluralEntityName(selectedEntity) + "CollectionService";
                    this.CodeGenerationOptions[CodeGenerationArguments.ServiceName] = new PropertyData(serviceName, serviceName.GetType());
                    string serviceFullName = this.GetServiceFullName(settings, serviceName);
                    this.CodeGenerationOptions[CodeGenerationArguments.ServiceFullName] = new PropertyData(serviceFullName, serviceFullName.GetType());

                    if (!this.GenerateCodeFile(settings, "RestIDataService.tt", settings.CodeBehindProject, 
                        String.Format("I{0}", serviceName)))
                    {
                        return false;
                    }

                    // The returned project file is kept because the code-behind is generated
                    // against it.
                    IProjectFile markupProjectFile = this.GenerateMarkupFile(settings,"RestDataService.svc.tt", serviceName);
                    if (markupProjectFile == null)
                    {
                        return false;
                    }

                    if (!GenerateServiceCodeBehindFile(markupProjectFile, settings, "RestDataService.tt", serviceName))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool GenerateCodeFiles(ServiceGenerationSettings settings)
        {
            // The && stops after the first template that fails, so ItemInfoList is not attempted
            // then.
            return this.GenerateCodeFile(settings, "RestItemInfo.tt", settings.CodeBehindProject, "ItemInfo") &&
                this.GenerateCodeFile(settings, "RestItemInfoList.tt", settings.CodeBehindProject, "ItemInfoList");
        }

        private string GetServiceFullName(ServiceGenerationSettings settings, string serviceName)
        {
            bool isDefaultNamespaceEmpty = string.IsNullOrEmpty(settings.CodeBehindProject.DefaultNamespace);
            if (isDefaultNamespaceEmpty)
            {
                return serviceName;
            }

            // With default namespace "MyApp.Services" this returns
            // "MyApp.Services.ProductsCollectionService".
            return string.Format("{0}.{1}", settings.CodeBehindProject.DefaultNamespace, serviceName);
        }
    }
}
