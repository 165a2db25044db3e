using System;
using System.Linq;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Defines a set of <see cref="GenericRegister&lt;TKey,TValue&gt;"/> instances that are used for supporting
    /// the extensibility framework to be open-ended (aka OCP - Open closed principle), meaning that it could be 
    /// easily extended for supporting any future development phases and new kinds of project and project item types
    /// by design for instance.
    /// </summary>
    public static class RegisterContainer
    {
        /// <summary>
        /// Defines a register that maps a project language value to a folder - defined as string - to be accessed 
        /// and used by the VS shell. Lookup by a project language value returns the project template directory name 
        /// the given language corresponds to. 
        /// </summary>
        public static readonly GenericRegister<Language, string> ProjectLanguageToTemplateFolderName =
            new GenericRegister<Language, string>(false);

        /// <summary>
        /// Defines a register that maps a DTE solution item object kind value - defined as string - to the 
        /// corresponding Visual Studio IVsSolutionItemManager implementation. Lookup by a key returns the project 
        /// manager to use for interacting with VS shell for that specific project type indicated by the DTE project kind.
        /// </summary>
        public static readonly GenericRegister<string, IVsSolutionItemManager> DteObjectKindToVsSolutionItemManager =
            new GenericRegister<string, IVsSolutionItemManager>(true, null);

        /// <summary>
        /// Defines a register that maps a solution item kind value to the 
        /// corresponding Visual Studio IVsSolutionItemManager implementation. Lookup by a key returns the project 
        /// manager to use for interacting with VS shell for that specific project type indicated by the solution item kind.
        /// </summary>
        public static readonly GenericRegister<SolutionItemKind, IVsSolutionItemManager> SolutionItemKindToVsSolutionItemManager = 
            new GenericRegister<SolutionItemKind, IVsSolutionItemManager>(false);

        /// <summary>
        /// Defines a register that maps a DTE item kind value - defined as string - to the 
        /// corresponding Visual Studio IVsProjectItemManager implementation. Lookup by a key returns the project 
        /// item manager to use for interacting with VS shell for that specific project item type indicated by 
        /// the DTE project item kind.
        /// </summary>
        public static readonly GenericRegister<string, IVsProjectItemManager> DteObjectKindToVsProjectItemManager =
            new GenericRegister<string, IVsProjectItemManager>(true, null);

        /// <summary>
        /// Defines a register that maps a project item kind value to the 
        /// corresponding Visual Studio IVsProjectItemManager implementation. Lookup by a key returns the project 
        /// item manager to use for interacting with VS shell for that specific project item type indicated by 
        /// the project item kind.
        /// </summary>
        public static readonly GenericRegister<ProjectItemKind, IVsProjectItemManager> ProjectItemKindToVsProjectItemManager =
            new GenericRegister<ProjectItemKind, IVsProjectItemManager>(false);
        
        /// <summary>
        /// Defines a register the project side references manager to use for interacting with VS references.
        /// Lookup by a solution item kind returns the references manager for that kind of project.
        /// </summary>
        public static readonly GenericRegister<SolutionItemKind, IVsProjectReferencesManager> SolutionItemKindToVsProjectReferencesManager =
            new GenericRegister<SolutionItemKind, IVsProjectReferencesManager>(true, new VsProjectReferencesManager());
        
        /// <summary>
        /// Defines a register that maps a project item kind value 
        /// to the corresponding Visual Studio IVsProjectFileModelsManager implementation. Lookup by a key returns 
        /// the project-level file model type that is to be instantiated for a given item type.
        /// </summary>
        public static readonly GenericRegister<ProjectItemKind, IVsProjectFileModelsManager> ProjectItemKindToVsProjectFileModelsManager =
            new GenericRegister<ProjectItemKind, IVsProjectFileModelsManager>(false);

        /// <summary>
        /// Defines a register that maps a file extension value - defined as string (without the '.' dot symbol) - 
        /// to the corresponding Visual Studio IVsProjectFileFactory implementation. Lookup by a key returns the project 
        /// file factory to use for creating specific items for that specific extension in the Visual Studio shell.
        /// </summary>
        public static readonly GenericRegister<string, IVsProjectFileFactory> FileExtensionToVsProjectFileFactory =
            new GenericRegister<string, IVsProjectFileFactory>(true, new VsUnknownFileFactory());

        /// <summary>
        /// Defines a register that maps a web directory name value - defined as string - to the 
        /// corresponding Type for the web directory implementation. Lookup by a key returns the project web 
        /// directory type for the given web directory name.
        /// </summary>
        public static readonly GenericRegister<string, System.Type> DteProjectItemNameToVsWebDirectoryType =
            new GenericRegister<string, System.Type>(false);

        /// <summary>
        /// Defines a register that maps a web directory name value - defined as string - to the 
        /// corresponding Visual Studio IVsProjectItemManager implementation. Lookup by a key returns the project 
        /// item manager to use for interacting with VS shell for that specific project web directory indicated by 
        /// the web directory.
        /// </summary>
        public static readonly GenericRegister<string, IVsProjectItemManager> DteProjectItemNameToVsWebDirectoryManager =
            new GenericRegister<string, IVsProjectItemManager>(true, null);

        /// <summary>
        /// Initializes the static state of the <see cref="RegisterContainer"/> class.
        /// </summary>
        static RegisterContainer()
        {
            // Fills every register once when the class is first used, so lookups never see empty
            // registers on first access.
            RegisterContainer.ResetContainer();
        }

        /// <summary>
        /// Resets the RegisterContainer to its initial state.
        /// </summary>
        public static void ResetContainer()
        {
            // Each register is cleared before it is filled again, so calling ResetContainer throws
            // away any custom registrations added by extensions.
            RegisterContainer.ProjectLanguageToTemplateFolderName.Clear();

            // These values become the template folder name passed to GetProjectTemplate when
            // AddProject gets only a template file name.
            RegisterContainer.ProjectLanguageToTemplateFolderName.Register(Language.CSharp, "CSharp");
            RegisterContainer.ProjectLanguageToTemplateFolderName.Register(Language.JSharp, "JSharp");
            RegisterContainer.ProjectLanguageToTemplateFolderName.Register(Language.VisualBasic, "VisualBasic");

            RegisterContainer.DteObjectKindToVsSolutionItemManager.Clear();

            // One manager instance is shared by the DTE-kind register and the solution-item-kind
            // register, so both lookups return the same object for the same project type.
            VsSolutionDirectoryManager solFolderManager = new VsSolutionDirectoryManager();
            RegisterContainer.DteObjectKindToVsSolutionItemManager.Register(DteObjectKind.SolutionDirectory, solFolderManager);

            VsWindowsProjectManager winFormManager = new VsWindowsProjectManager();
            // The C#, Visual Basic and C++ Windows project kinds all map to one Windows project
            // manager.
            RegisterContainer.DteObjectKindToVsSolutionItemManager.Register(DteObjectKind.WindowsCSharp, winFormManager);
            RegisterContainer.DteObjectKindToVsSolutionItemManager.Register(DteObjectKind.WindowsVisualBasic, winFormManager);
            RegisterContainer.DteObjectKindToVsSolutionItemManager.Register(DteObjectKind.WindowsVisualCPP, winFormManager);
            
            VsWebApplicationProjectManager webAppManager = new VsWebApplicationProjectManager();
            RegisterContainer.DteObjectKindToVsSolutionItemManager.Register(DteObjectKind.WebApplication, webAppManager);

            VsWebSiteProjectManager webSiteManager = new VsWebSiteProjectManager();
            RegisterContainer.DteObjectKindToVsSolutionItemManager.Register(DteObjectKind.WebSite, webSiteManager);

            VsWpfProjectManager wpfManager = new VsWpfProjectManager();
            RegisterContainer.DteObjectKindToVsSolutionItemManager.Register(DteObjectKind.WPF, wpfManager);

            VsWcfProjectManager wcfManager = new VsWcfProjectManager();
            RegisterContainer.DteObjectKindToVsSolutionItemManager.Register(DteObjectKind.WCF, wcfManager);

            VsSilverlightProjectManager silverlightManager = new VsSilverlightProjectManager();
            RegisterContainer.DteObjectKindToVsSolutionItemManager.Register(DteObjectKind.Silverlight, silverlightManager);

            RegisterContainer.SolutionItemKindToVsSolutionItemManager.Clear();
            RegisterContainer.SolutionItemKindToVsSolutionItemManager.Register(SolutionItemKind.SolutionDirectory, solFolderManager);

            RegisterContainer.SolutionItemKindToVsSolutionItemManager.Register(SolutionItemKind.SilverlightApplication, silverlightManager);

            RegisterContainer.SolutionItemKindToVsSolutionItemManager.Register(SolutionItemKind.WcfApplication, wcfManager);

            RegisterContainer.SolutionItemKindToVsSolutionItemManager.Register(SolutionItemKind.WebApplication, webAppManager);

            RegisterContainer.SolutionItemKindToVsSolutionItemManager.Register(SolutionItemKind.WebSite, webSiteManager);

            RegisterContainer.SolutionItemKindToVsSolutionItemManager.Register(SolutionItemKind.WinFormsApplication, winFormManager);

            RegisterContainer.SolutionItemKindToVsSolutionItemManager.Register(SolutionItemKind.WpfApplication, wpfManager);

            RegisterContainer.DteObjectKindToVsProjectItemManager.Clear();
            VsProjectDirectoryManager prjDirManager = new VsProjectDirectoryManager();
            // Only physical directories and files have DTE-kind entries; any other DTE item kind
            // gets the register's null fallback.
            RegisterContainer.DteObjectKindToVsProjectItemManager.Register(DteObjectKind.PhysicalDirectory, prjDirManager);
            VsProjectFileManagerFacade prjFileManager = new VsProjectFileManagerFacade();
            RegisterContainer.DteObjectKindToVsProjectItemManager.Register(DteObjectKind.PhysicalFile, prjFileManager);
            
            RegisterContainer.ProjectItemKindToVsProjectItemManager.Clear();
            // Every file-based item kind shares one file manager instance, while directories use
            // the directory manager.
            RegisterContainer.ProjectItemKindToVsProjectItemManager.Register(ProjectItemKind.CodeFile, prjFileManager);
            RegisterContainer.ProjectItemKindToVsProjectItemManager.Register(ProjectItemKind.ConfigFile, prjFileManager);
            RegisterContainer.ProjectItemKindToVsProjectItemManager.Register(ProjectItemKind.PhysicalDirectory, prjDirManager);
            RegisterContainer.ProjectItemKindToVsProjectItemManager.Register(ProjectItemKind.DomainModelFile, prjFileManager);
            RegisterContainer.ProjectItemKindToVsProjectItemManager.Register(ProjectItemKind.ResourceFile, prjFileManager);
            RegisterContainer.ProjectItemKindToVsProjectItemManager.Register(ProjectItemKind.UnknownFile, prjFileManager);
            RegisterContainer.ProjectItemKindToVsProjectItemManager.Register(ProjectItemKind.WebPageFile, prjFileManager);
            
            // Only web sites get their own references manager; all other kinds get the shared
            // default references manager given to the register.
            RegisterContainer.SolutionItemKindToVsProjectReferencesManager.Clear();
            IVsProjectReferencesManager webSiteRefManager = new VsWebSiteReferencesManager();
            RegisterContainer.SolutionItemKindToVsProjectReferencesManager.Register(SolutionItemKind.WebSite, webSiteRefManager);

            RegisterContainer.ProjectItemKindToVsProjectFileModelsManager.Clear();
            RegisterContainer.ProjectItemKindToVsProjectFileModelsManager.Register(ProjectItemKind.UnknownFile, new VsUnknownFileModelsManager());
            RegisterContainer.ProjectItemKindToVsProjectFileModelsManager.Register(ProjectItemKind.ConfigFile, new VsConfigFileModelsManager());
            RegisterContainer.ProjectItemKindToVsProjectFileModelsManager.Register(ProjectItemKind.DomainModelFile, new VsDomainModelFileModelsManager());
            RegisterContainer.ProjectItemKindToVsProjectFileModelsManager.Register(ProjectItemKind.WebPageFile, new VsWebPageFileModelsManager());
            RegisterContainer.ProjectItemKindToVsProjectFileModelsManager.Register(ProjectItemKind.ResourceFile, new VsResourceFileModelsManager());
            RegisterContainer.ProjectItemKindToVsProjectFileModelsManager.Register(ProjectItemKind.CodeFile, new VsCodeFileModelsManager());

            RegisterContainer.FileExtensionToVsProjectFileFactory.Clear();
            // Extension keys are stored upper-cased, so lookups must upper-case the extension too,
            // or they fall back to the unknown-file factory.
            RegisterContainer.FileExtensionToVsProjectFileFactory.Register(FileExtensions.ConfigFile.ToUpperInvariant(), new VsConfigFileFactory());
            RegisterContainer.FileExtensionToVsProjectFileFactory.Register(FileExtensions.ResourcesFile.ToUpperInvariant(), new VsResourceFileFactory());
            VsWebPageFileFactory webPageFileFactory = new VsWebPageFileFactory();
            RegisterContainer.FileExtensionToVsProjectFileFactory.Register(FileExtensions.AspWebPageFile.ToUpperInvariant(), webPageFileFactory);
            RegisterContainer.FileExtensionToVsProjectFileFactory.Register(FileExtensions.AspUserControlFile.ToUpperInvariant(), webPageFileFactory);
            RegisterContainer.FileExtensionToVsProjectFileFactory.Register(FileExtensions.AspMasterPageFile.ToUpperInvariant(), webPageFileFactory);
            RegisterContainer.FileExtensionToVsProjectFileFactory.Register(FileExtensions.DomainModelFile.ToUpperInvariant(), new VsDomainModelFileFactory());
            VsCodeFileFactory codeFileFactory = new VsCodeFileFactory();
            RegisterContainer.FileExtensionToVsProjectFileFactory.Register(FileExtensions.CSharpFile.ToUpperInvariant(), codeFileFactory);
            RegisterContainer.FileExtensionToVsProjectFileFactory.Register(FileExtensions.VisualBasicFile.ToUpperInvariant(), codeFileFactory);
            
            RegisterContainer.DteProjectItemNameToVsWebDirectoryType.Clear();
            // Web folder names are also stored upper-cased, so a lookup by a DTE item name must be
            // upper-cased to match.
            RegisterContainer.DteProjectItemNameToVsWebDirectoryType.Register(CodeFolderNames.AppBrowsers.ToUpperInvariant(), typeof(VsAppBrowsersProjectDirectory));
            RegisterContainer.DteProjectItemNameToVsWebDirectoryType.Register(CodeFolderNames.AppCode.ToUpperInvariant(), typeof(VsAppCodeProjectDirectory));
            RegisterContainer.DteProjectItemNameToVsWebDirectoryType.Register(CodeFolderNames.AppData.ToUpperInvariant(), typeof(VsAppDataProjectDirectory));
            RegisterContainer.DteProjectItemNameToVsWebDirectoryType.Register(CodeFolderNames.AppGlobalResources.ToUpperInvariant(), typeof(VsAppGlobalResourcesProjectDirectory));
            RegisterContainer.DteProjectItemNameToVsWebDirectoryType.Register(CodeFolderNames.AppLocalResources.ToUpperInvariant(), typeof(VsAppLocalResourcesProjectDirectory));
            RegisterContainer.DteProjectItemNameToVsWebDirectoryType.Register(CodeFolderNames.AppThemes.ToUpperInvariant(), typeof(VsAppThemesProjectDirectory));
            RegisterContainer.DteProjectItemNameToVsWebDirectoryType.Register(CodeFolderNames.AppWebReferences.ToUpperInvariant(), typeof(VsAppWebReferencesProjectDirectory));
            RegisterContainer.DteProjectItemNameToVsWebDirectoryType.Register(CodeFolderNames.Bin.ToUpperInvariant(), typeof(VsBinProjectDirectory));
            
            RegisterContainer.DteProjectItemNameToVsWebDirectoryManager.Clear();
            // One web directory manager instance handles all the special web folders listed below.
            VsWebDirectoryManager webDirectoryManager = new VsWebDirectoryManager();
            RegisterContainer.DteProjectItemNameToVsWebDirectoryManager.Register(CodeFolderNames.AppBrowsers.ToUpperInvariant(), webDirectoryManager);
            RegisterContainer.DteProjectItemNameToVsWebDirectoryManager.Register(CodeFolderNames.AppCode.ToUpperInvariant(), webDirectoryManager);
            RegisterContainer.DteProjectItemNameToVsWebDirectoryManager.Register(CodeFolderNames.AppData.ToUpperInvariant(), webDirectoryManager);
            RegisterContainer.DteProjectItemNameToVsWebDirectoryManager.Register(CodeFolderNames.AppGlobalResources.ToUpperInvariant(), webDirectoryManager);
            RegisterContainer.DteProjectItemNameToVsWebDirectoryManager.Register(CodeFolderNames.AppLocalResources.ToUpperInvariant(), webDirectoryManager);
            RegisterContainer.DteProjectItemNameToVsWebDirectoryManager.Register(CodeFolderNames.AppThemes.ToUpperInvariant(), webDirectoryManager);
            RegisterContainer.DteProjectItemNameToVsWebDirectoryManager.Register(CodeFolderNames.AppWebReferences.ToUpperInvariant(), webDirectoryManager);
            RegisterContainer.DteProjectItemNameToVsWebDirectoryManager.Register(CodeFolderNames.Bin.ToUpperInvariant(), webDirectoryManager);
        }
    }
}
