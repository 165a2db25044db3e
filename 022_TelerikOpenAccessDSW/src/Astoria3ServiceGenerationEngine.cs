/*
 * Generates a WCF Data Services service from the Astoria3 templates. It first checks that the
 * chosen web and code-behind projects target .NET 4 or later. It then copies the language's
 * DataServices template files into one project folder, renders the service markup and code-behind,
 * and lets the base engine add GAC references. It can also install the Microsoft.Data.Services
 * NuGet package at the end. The NuGet settings live in RealConfiguration, whose setter also
 * assigns the base Configuration, so both refer to the same object.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Extensibility;
    using Telerik.OpenAccess.Extensibility.Contracts;

    using Microsoft.Win32;

    public class Astoria3ServiceGenerationEngine : AstoriaServiceGenerationEngine
    {
        private InstallNugetServiceConfiguration _realConfiguration;

        public Astoria3ServiceGenerationEngine()
        {
            // These two names are appended to the base class's default code-behind list, which its
            // getter creates on first access. The resulting list holds the five defaults plus
            // these two.
            this.CodeBehindGacReferences.Add("System.Data.Linq.dll");
            this.CodeBehindGacReferences.Add("System.Xml.Linq.dll");

            // Assigning through the property rather than the field also sets the base
            // Configuration.
            this.RealConfiguration = new InstallNugetServiceConfiguration
            {
                NuGetPackageName = "Microsoft.Data.Services",
                NuGetPackageUrl = new Uri("http://nuget.org/packages/Microsoft.Data.Services/", UriKind.Absolute),
                NuGetPackageLicenseUrl = new Uri("http://go.microsoft.com/?linkid=9809688", UriKind.Absolute)
            };
        }

        protected InstallNugetServiceConfiguration RealConfiguration
        {
            get
            {
                return _realConfiguration;
            }

            // Keeping the field and the base Configuration in step lets CompleteGeneration read
            // the NuGet flags while base code sees the same instance.
            set
            {
                _realConfiguration = value;
                this.Configuration = value;
            }
        }

        /// <summary>
        /// Projects are looked up by the UniqueName stored in the workflow state. A name that
        /// matches no project yields null, and the version check then skips that project.
        /// </summary>
        public override IEnumerable<string> CheckPrerequisites(IWorkflowStateService stateService)
        {
            List<string> errors = new List<string>();

            ISolution solution = stateService.GetValue(DswWorkflowProvider.SolutionAddInKey) as ISolution;

            string webProjectName = stateService.GetValue(DswWorkflowProvider.SelectedOutputWebProjectNameAddInKey) as string;
            IProject webProject = solution.GetAllProjects().FirstOrDefault(p => p.UniqueName == webProjectName);

            string codeBehindProjectName = stateService.GetValue(DswWorkflowProvider.SelectedOutputCodeBehindProjectNameAddInKey) as string;
            IProject codeBehindProject = solution.GetAllProjects().FirstOrDefault(p => p.UniqueName == codeBehindProjectName);

            // Either project below .NET 4 fails the check; for example, a 3.5 web project with a
            // 4.0 code-behind project still produces the error.
            if (((webProject != null) && (webProject.TargetFrameworkVersion < FrameworkVersion.Version4))
                || ((codeBehindProject != null) && (codeBehindProject.TargetFrameworkVersion < FrameworkVersion.Version4)))
            {
                errors.Add(string.Format(ErrorMessages.InvalidFrameworkVersionForVersionFormat, "3"));
            }

            // A framework error is returned on its own, so the base prerequisite checks run only
            // when both projects pass.
            if (errors.Any())
            {
                return errors;
            }

            return base.CheckPrerequisites(stateService);
        }

        private bool IsDataServices50Installed()
        {
            using (var dsKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft WCF Data Services\5.0"))
            {
                if (dsKey != null)
                {
                    return true;
                }
            }

            using (var dsKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Microsoft WCF Data Services\5.0"))
            {
                if (dsKey != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The code-behind project is checked again here, when generation starts, and the exception
        /// stops generation before the base settings checks run.
        /// </summary>
        protected override void CheckSettings(ServiceGenerationSettings settings)
        {
            // The Data Services templates require a project with a framework version .NET 4.0+
            if ((settings.CodeBehindProject.TargetFrameworkVersion < FrameworkVersion.Version4))
            {
                throw new InvalidOperationException(string.Format(ErrorMessages.InvalidFrameworkVersionForVersionFormat, "3"));
            }

            base.CheckSettings(settings);
        }

        protected override bool GenerateCodeFiles(ServiceGenerationSettings settings)
        {
            var codeBehindProject = settings.CodeBehindProject;
            // Every template file goes into this one folder, which is found or created before any
            // file is copied.
            var serviceProjectItem = FindOrCreateDataServicesCodeFolder(codeBehindProject);

            // The template root depends on the project language, so C# and VB projects take their
            // DataServices files from different folders.
            var rootFolderPath = ServiceGenerationEngineExtensions.GetTemplateRootPath(null, codeBehindProject.Language, DswTemplatesRootFolder);
            rootFolderPath = PathUtility.Instance.Combine(rootFolderPath, "DataServices");
            var templateFiles = PathUtility.Instance.GetFiles(rootFolderPath, "*.*");

            var pathUtility = PathUtility.Instance;
            bool hasErrors = false;
            // Files are added in the order GetFiles returns them. The first file that cannot be
            // added ends the loop and makes the method return false, while files added before it
            // stay in the project.
            foreach (var file in templateFiles)
            {
                var content = PathUtility.Instance.GetFileContentString(file);
                var templateFile = new VsCodeFile(pathUtility.GetFileName(file), content);

                if (this.AddFileToProjectItem(codeBehindProject, serviceProjectItem, templateFile) == null)
                {
                    hasErrors = true;
                    break;
                }
            }

            return !hasErrors;
        }

        /// <summary>
        /// Picks the folder that receives the template files. Web Site projects use App_Code when
        /// it exists; other projects, and Web Site projects without App_Code, use the project root.
        /// </summary>
        private static IProjectItem FindOrCreateDataServicesCodeFolder(IProject targetProject)
        {
            IEnumerable<IProjectItem> projectItems = null;

            IProjectItem appCodeFolder = null;
            if (targetProject is IWebSiteProject)
            {
                // Web Site projects need to be in App_Code
                appCodeFolder = targetProject.ProjectItems.FirstOrDefault(p => p.Name == "App_Code" && p is VsProjectDirectory);
                if (appCodeFolder != null)
                {
                    projectItems = appCodeFolder.ProjectItems;
                }
            }

            if (projectItems == null)
            {
                projectItems = targetProject.ProjectItems;
            }

            var folders = projectItems.Where(p => (p.Name == "Telerik.OpenAccess.DataServices"
                                                  || p.Name == "Telerik.DataAccess.DataServices") && p is VsProjectDirectory);

            var oldFolder = folders.FirstOrDefault(p => p.Name == "Telerik.OpenAccess.DataServices");
            var newFolder = folders.FirstOrDefault(p => p.Name == "Telerik.DataAccess.DataServices");

            // An existing Telerik.OpenAccess.DataServices folder is preferred over
            // Telerik.DataAccess.DataServices when both exist, so generating again reuses the
            // folder the project already has.
            IProjectItem folder = oldFolder ?? newFolder;
            
            // Only the Telerik.DataAccess.DataServices name is ever created, and it is placed
            // beside the items that were searched.
            if (folder == null)
            {
                folder = new VsProjectDirectory("Telerik.DataAccess.DataServices");
                if (appCodeFolder != null)
                {
                    appCodeFolder.AddProjectItem(folder);
                }
                else
                {
                    targetProject.AddProjectItem(folder);
                }
            }

            return folder;
        }

        /// <summary>
        /// The markup file must exist before the code-behind is generated from it. Both come before
        /// the base step, which copies the template files and adds references.
        /// </summary>
        protected override bool GenerateServiceCore(ServiceGenerationSettings settings)
        {
            var markupFile = this.GenerateMarkupFile(settings, "Astoria3DataService.svc.tt", settings.ServiceName);
            if (markupFile == null)
            {
                return false;
            }

            var isServiceCsGenerated = this.GenerateServiceCodeBehindFile(markupFile, settings, "Astoria3DataService.tt", settings.ServiceName);
            if (!isServiceCsGenerated)
            {
                return false;
            }

            return base.GenerateServiceCore(settings);
        }

        public override bool CompleteGeneration(ServiceGenerationSettings settings)
        {
            // The package is installed only when the configuration asks for it.
            if (this.RealConfiguration.ShouldInstallNuGetPackages)
            {
                // Any exception from the install becomes a false result, which also skips the base
                // completion step.
                try
                {
                    this.InstallNuGetPackage(settings, "Microsoft.Data.Services");
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return base.CompleteGeneration(settings);
        }
    }
}
