/*
 * Generates a Web API data service into a Visual Studio solution from an OpenAccess context and a
 * chosen set of entities. The constructor registers GAC references, a single-primary-key validator
 * and a NuGet package configuration. CheckPrerequisites validates the selected web project before
 * generation. GenerateServiceCore renders T4 templates for shared base classes, the repositories
 * and one controller per entity, then a routes file, and patches Global.asax. CompleteGeneration
 * can install the Web API NuGet package before handing over to the base class. The shared
 * CodeGenerationOptions dictionary is rewritten between template runs, so each template sees the
 * values set just before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.DSW.AddIns.ServiceGenerationAddIns;
using System.ComponentModel;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// This class represent engine which is responsible for generating WebApi data service
    /// from opened Visual Studio solution.
    /// </summary>
    public class WebApiServiceGenerationEngine : ServiceGenerationEngine, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for RealConfiguration, the NuGet-aware configuration that is also exposed
        /// to the base class as Configuration.
        /// </summary>
        private InstallNugetServiceConfiguration _realConfiguration;

        public WebApiServiceGenerationEngine()
            : base()
        {
            CodeBehindGacReferences.Add("Telerik.OpenAccess.dll");
            CodeBehindGacReferences.Add("Telerik.OpenAccess.35.Extensions.dll");

            EntitiesValidationEngines.Add(new SinglePrimaryKeyValidator());

            // Assigning through the property rather than the field also sets the base
            // Configuration, so both refer to the same instance.
            RealConfiguration = new InstallNugetServiceConfiguration
            {
                NuGetPackageName = "Microsoft.AspNet.WebApi",
                NuGetPackageUrl = new Uri("http://nuget.org/packages/Microsoft.AspNet.WebApi", UriKind.Absolute),
                NuGetPackageLicenseUrl = new Uri("http://www.microsoft.com/web/webpi/eula/mvc_4_eula_enu.htm", UriKind.Absolute)
            };
        }

        protected InstallNugetServiceConfiguration RealConfiguration
        {
            get
            {
                return this._realConfiguration;
            }
            set
            {
                this._realConfiguration = value;
                // Keeps the base Configuration on the same object, so flags later changed through
                // RealConfiguration act on that instance; the as cast yields null for a value not
                // of that type.
                this.Configuration = value as ServiceGenerationConfiguration;
            }
        }

        /// <summary>
        /// Checks service generation requirements.
        /// </summary>
        /// <param name="stateService">State service that should containn all necessary informations.</param>
        /// <returns>All Prerequisites error messages that should be shown in wizard page.</returns>
        public override IEnumerable<string> CheckPrerequisites(IWorkflowStateService stateService)
        {
            if (stateService == null)
            {
                throw new ArgumentNullException("stateService");
            }

            // Finds the web project chosen in the wizard by matching its UniqueName against the
            // name stored in the state service.
            var newCodeSolution = stateService.GetValue(DswWorkflowProvider.SolutionAddInKey) as ISolution;
            var webProjectName = stateService.GetValue(DswWorkflowProvider.SelectedOutputWebProjectNameAddInKey) as string;
            var webProject = newCodeSolution.GetAllProjects().FirstOrDefault(p => p.UniqueName == webProjectName);

            // For 4.5 neither part is below its bound, so NuGet stays enabled; for 4.0 the minor
            // part 0 is below 5, so installation is disabled.
            if (webProject.TargetFrameworkVersion.Major < 4 || webProject.TargetFrameworkVersion.Minor < 5)
            {
                // Both flags are cleared, so the package is neither offered nor installed later in
                // CompleteGeneration.
                this.RealConfiguration.CanInstallNugetPackages = false;

                this.RealConfiguration.ShouldInstallNuGetPackages = false;
            }

            var errors = new List<string>();

            var hostProjectValidator = new WebApiHostProjectValidator();

            var webProjectError = hostProjectValidator.Validate(webProject);
            // A host project error returns at once with only that message; the NuGet, Global.asax
            // and base checks are skipped.
            if (!string.IsNullOrWhiteSpace(webProjectError))
            {
                errors.Add(webProjectError);
                return errors;
            }
            // An unavailable NuGet service adds an error but the remaining checks still run.
            if (!this.NugetInstaller.IsServiceAvailable)
            {
                errors.Add(ErrorMessages.NuGetPackageManagerUpdateRequired);
            }

            var globalAsaxValidator = new GlobalAsaxPresenceValidator();

            var globalAsaxError = globalAsaxValidator.Validate(webProject);

            if (!string.IsNullOrWhiteSpace(globalAsaxError))
            {
                errors.Add(globalAsaxError);
            }

            // Base prerequisite messages are appended after the Web API specific ones.
            errors.AddRange(base.CheckPrerequisites(stateService));

            return errors;
        }

        /// <summary>
        /// Initializes code generation options.
        /// </summary>
        /// <param name="settings">User configured settings for service generation.</param>
        protected override void InitializeCodeGenerationOptions(ServiceGenerationSettings settings)
        {
            // ServiceName and ServiceFullName added here are overwritten for each entity in
            // GenerateServiceCore through the indexer.
            base.InitializeCodeGenerationOptions(settings);

            string serviceFullName = this.GetServiceFullName(settings);

            this.CodeGenerationOptions.Add(CodeGenerationArguments.ServiceName, new PropertyData(settings.ServiceName, settings.ServiceName.GetType()));
            this.CodeGenerationOptions.Add(CodeGenerationArguments.ServiceFullName, new PropertyData(serviceFullName, serviceFullName.GetType()));
        }

        /// <summary>
        /// Prefixes the service name with the code-behind project's default namespace: namespace
        /// "Shop" and service "Orders" give "Shop.Orders"; a null or empty namespace gives
        /// "Orders".
        /// </summary>
        private string GetServiceFullName(ServiceGenerationSettings settings)
        {
            bool isEmptyDefaultNamespace = string.IsNullOrEmpty(settings.CodeBehindProject.DefaultNamespace);

            if (isEmptyDefaultNamespace)
            {
                return settings.ServiceName;
            }

            return string.Format("{0}.{1}", settings.CodeBehindProject.DefaultNamespace, settings.ServiceName);
        }

        /// <summary>
        /// Generates WebApi Support with a specific OpenAccess Context and a set of Entities.
        /// </summary>
        /// <param name="settings">Dsw setting</param>
        /// <returns>if the generation was successful</returns>
        protected override bool GenerateServiceCore(ServiceGenerationSettings settings)
        {
            // The three shared files go into the code-behind project; the repositories file is
            // named after the context, so context "Model" yields "ModelRepositories".
            var isBaseApiControllerGenerated = this.GenerateCodeFile(settings, "WebApiBaseApiController.tt",
                                                                     settings.CodeBehindProject,
                                                                     "OpenAccessBaseApiController");
            var isBaseRepositoryGenerated = this.GenerateCodeFile(settings, "WebApiBaseRepository.tt",
                                                                  settings.CodeBehindProject,
                                                                  "OpenAccessBaseRepository");
            var isRepositoriesGenerated = this.GenerateCodeFile(settings, "WebApiRepositories.tt",
                                                                  settings.CodeBehindProject,
                                                                  settings.SelectedContext.ContextInfo.Name + "Repositories");

            // Starts true so the &= below makes it false if any controller fails; with no selected
            // entities it stays true. Because &= does not short-circuit, later controllers are
            // still generated after a failure.
            var isControllersGenerated = true;

            foreach (var e in settings.SelectedEntities)
            {
                // Entity, ServiceName and ServiceFullName are replaced each iteration, so after
                // the loop they hold the last entity's values.
                CodeGenerationOptions[CodeGenerationArguments.Entity] = new PropertyData(e, e.GetType());

                // An entity whose plural name is "Products" gets "ProductsController" as its file
                // and service name.
                var serviceName = e.GetPluralEntityName() + "Controller";

                CodeGenerationOptions[CodeGenerationArguments.ServiceName] = new PropertyData(serviceName, serviceName.GetType());

                var serviceFullName = this.GetServiceFullName(settings, serviceName);

                CodeGenerationOptions[CodeGenerationArguments.ServiceFullName] = new PropertyData(serviceFullName, serviceFullName.GetType());

                isControllersGenerated &= this.GenerateCodeFile(settings, "WebApiController.tt", settings.CodeBehindProject, serviceName);
            }

            // The routes template belongs to the web project, so its namespace is swapped in
            // temporarily and the code-behind namespace restored afterwards for any later use of
            // the options.
            var oldCodeNameSpace = this.CodeGenerationOptions[CodeGenerationArguments.CodeBehindProjectNamespace].Value as string;

            this.CodeGenerationOptions[CodeGenerationArguments.CodeBehindProjectNamespace] = new PropertyData(settings.WebOutputProject.DefaultNamespace, typeof(string));
            var isRoutesFileGenerated = this.GenerateCodeFile(settings, "Global.asax.Routes.tt", settings.WebOutputProject, "Global.asax.Routes");

            this.CodeGenerationOptions[CodeGenerationArguments.CodeBehindProjectNamespace] = new PropertyData(oldCodeNameSpace, typeof(string));

            // Global.asax is patched even when earlier templates failed; its result is folded into
            // the return value.
            var writeRoutingInLocalRoutesStringSuccess = this.FindAndPatchGlobalAsax(settings.WebOutputProject);

            this.AddGacReferences(settings.CodeBehindProject, this.CodeBehindGacReferences);

            // Any single false makes the whole result false, although files already generated
            // remain in the projects.
            return isBaseApiControllerGenerated && isBaseRepositoryGenerated && isRepositoriesGenerated && isControllersGenerated && isRoutesFileGenerated && writeRoutingInLocalRoutesStringSuccess;
        }

        /// <summary>
        /// Returns false when the project has no item named "Global.asax" or that item has no
        /// nested child; the first child is treated as its code file.
        /// </summary>
        private bool FindAndPatchGlobalAsax(IProject webProject)
        {
            var globalAsax = webProject.ProjectItems.FirstOrDefault(i => i.Name == "Global.asax");

            if (globalAsax == null)
            {
                return false;
            }

            var globalAsaxCode = globalAsax.ProjectItems.FirstOrDefault();

            if (globalAsaxCode == null)
            {
                return false;
            }

            VsCodeFile code = globalAsaxCode as VsCodeFile;
            return this.PatchGlobalAsax(ref code, webProject.Language);
        }

        /// <summary>
        /// The patcher rewrites the full content string, which is then written back to the file;
        /// the method returns true whenever the patcher does not throw.
        /// </summary>
        private bool PatchGlobalAsax(ref VsCodeFile globalAsaxCode, Language language)
        {
            var patcher = this.GetGlobalAsaxPatcher(language);
            var content = patcher.Patch(globalAsaxCode.StringContent);

            globalAsaxCode.StringContent = content;

            return true;
        }

        /// <summary>
        /// Picks a patcher by project language; any language other than C# or Visual Basic throws
        /// NotSupportedException.
        /// </summary>
        private ICodePatcher GetGlobalAsaxPatcher(Language language)
        {
            switch (language)
            {
                case Language.CSharp:
                        return new GlobalAsaxWebApiPatcherCs();

                case Language.VisualBasic:
                    return new GlobalAsaxWebApiPatcherVb();

                default:
                    throw new NotSupportedException(string.Format("There is no defined Global.asax code patcher for {0} language", language));
            }
        }

        /// <summary>
        /// Same namespace rule as the settings-only overload but with an explicit name: "Shop" and
        /// "ProductsController" give "Shop.ProductsController".
        /// </summary>
        private string GetServiceFullName(ServiceGenerationSettings settings, string serviceName)
        {
            bool isEmptyDefaultNamespace = string.IsNullOrEmpty(settings.CodeBehindProject.DefaultNamespace);

            if (isEmptyDefaultNamespace)
            {
                return serviceName;
            }

            return string.Format("{0}.{1}", settings.CodeBehindProject.DefaultNamespace, serviceName);
        }

        /// <summary>
        /// Completes service generation.
        /// </summary>
        /// <param name="settings">Dsw settings.</param>
        /// <returns>True if service generation completion is successfull. Otherwise false.</returns>
        public override bool CompleteGeneration(ServiceGenerationSettings settings)
        {
            // Installation runs only when the flag survived CheckPrerequisites; any exception
            // returns false and the base completion is then not run.
            if (this.RealConfiguration.ShouldInstallNuGetPackages)
            {
                try
                {
                    this.InstallNuGetPackage(settings, "Microsoft.AspNet.WebApi");
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return base.CompleteGeneration(settings);
        }

        /// <summary>
        /// Raises PropertyChanged with the given name only when at least one handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
