/*
 * Static handlers behind the add-in's menu commands. The status methods return vsCommandStatus
 * flags that keep an entry Supported and add Enabled only when the solution, project type, IDE
 * version or project contents allow it. The execute methods return a bool after running a wizard,
 * dialog, tool window or IDE command. Every handler reads its OpenAccessAddin80 from
 * MenuEntry.Tag, so the menu code must store it there before any call, and most execute handlers
 * finish with AddToolboxComponents, in several cases even after a caught AddinException. Commands
 * run by numeric ID go through ExecuteCommandFromDTE, which builds a shared service provider and
 * loads a package into the static package cache before executing them.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;

using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using VSLangProj;

using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TemplateWizardInterface;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.TemplateWizard;
using IServiceProvider = System.IServiceProvider;

using Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Addin.CheckSettings;
using Telerik.OpenAccess.Sdk.Addin.VersionInfo;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Design;
using Telerik.OpenAccess.Sdk.Design.VSSupport;
using Telerik.OpenAccess.Sdk.Addin.Wizards.WalkThroughs;
using Telerik.OpenAccess.Sdk.Addin.Options;
using Telerik.OpenAccess.Sdk.Addin.Config;
using Telerik.OpenAccess.Config.Connection;
using Telerik.OpenAccess.Sdk.Addin.Sql;
using Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup;
using Telerik.OpenAccess.Sdk.Addin.BackendConfiguration;
using Telerik.OpenAccess.Sdk.Design.BackendConfiguration;
using Telerik.OpenAccess.Sdk.Addin.Wizards.EnableProject;
using Telerik.OpenAccess.Sdk.Addin.ToolWindow;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Query;


namespace Telerik.OpenAccess.Sdk.Addin.VSAddin
{
    /// <summary>
    /// Has no instance state; its only fields are the two static caches below, shared by every
    /// handler for the whole IDE session.
    /// </summary>
    class VSHandler
    {
        #region Add-In header

        /// <summary>
        /// Cached package set by LoadModelPackage; once it is non-null, each public
        /// LoadModelPackage overload returns without asking the shell again, whatever GUID is
        /// passed.
        /// </summary>
        static IVsPackage package = null;
        /// <summary>
        /// Service provider built lazily in ExecuteCommandFromDTE from the DTE object; while it is
        /// null, LoadModelPackage(Guid) does nothing.
        /// </summary>
        static IServiceProvider provider = null;

        #region tool settings

        /// <summary>
        /// The default settings of oa SDK
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public static vsCommandStatus SettingValidatorCQH(MenuEntry entry)
        {
            // Every handler depends on the menu entry's Tag being the OpenAccessAddin80 instance;
            // a Tag of another type makes this cast throw InvalidCastException.
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            // Supported keeps the command visible, and Enabled is OR'd in only when the check
            // below passes, so with no solution or no projects the entry is shown greyed out.
            vsCommandStatus status = vsCommandStatus.vsCommandStatusSupported;

            //IDE is opened but no solution is open
            if (adIn.Solution == null)
            {
                return status;
            }
            
            // Example: a solution with two projects gives a count of 2 and the command is enabled,
            // while an empty solution leaves it disabled.
            int count = adIn.Solution.GetProjects().Count;
            if (count > 0)
            {
                status |= vsCommandStatus.vsCommandStatusEnabled;
            }
            return status;
        }
       

        public static bool SettingValidatorCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            bool ok = false;
			wizardResult rez = wizardResult.wizardResultCancel;

            // PromptToSave asks the user to save modified documents first; if they cancel, the
            // handler stops here and reports true without opening the settings controller.
            if (adIn.ApplicationObject.ItemOperations.PromptToSave == vsPromptResult.vsPromptResultCancelled)
            {
                return true;
            }

            // The controller is created through its base type and run, and AddToolboxComponents
            // follows whatever the controller did.
            SettingsControllerBase setupController = new SettingsController();
            setupController.execute();
            if (rez == wizardResult.wizardResultSuccess)
            {
                ok = true;
            }

            adIn.AddToolboxComponents();
            return ok;
        }

        #endregion
        #region project upgrade menu items
        /// <summary>
        /// Call the Visual Studio native update project references wizard.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public static bool UpgradeProjectReferences(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            // The IDE command runs only on versions other than VS 2005; on VS 2005 the method
            // returns false and nothing is executed.
            if (!adIn.IsVs2005())
            {
                //Retarget Project Reference
                ExecuteCommandFromDTE(adIn, 1384);
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Can version information be queried
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public static vsCommandStatus SolutionExistsCQH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            vsCommandStatus status = vsCommandStatus.vsCommandStatusSupported;

            // The three checks are ordered so that a null solution wrapper or a null DTE solution
            // is caught before its member is read; Enabled needs all three to hold.
            if (adIn.Solution != null && adIn.Solution.DteSolution != null && adIn.Solution.DteSolution.IsOpen)
            {
                // The same flag union as |=, written with explicit int casts.
                status = (vsCommandStatus)((int)status | (int)vsCommandStatus.vsCommandStatusEnabled);
                return status;
            }
            return status;
        }
        /// <summary>
        /// Opens the version dialog.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        public static bool VersionInfoCEH(MenuEntry entry)
        {
            // Ignores the entry and its Tag, so it works for any MenuEntry.
            VersionInfoManager.ShowDialog();
            return true;
        }

        /// <summary>
        /// Opens the profiling dialog.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        public static bool ProfilerCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;
            // The profiler path is built by plain concatenation onto the installation directory,
            // and Process.Start below has no try/catch, so a start failure propagates to the
            // caller.
            String profilerLocation = adIn.GetInstallationDir() + "\\bin\\Telerik.OpenAccess.Profiler.exe";

            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(profilerLocation);
            System.Diagnostics.Process.Start(info);

            return true;
        }
        #region menu settings

        /// <summary>
        /// Check if the active document is a supported project.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        public static vsCommandStatus IsSupportedProjectTypeCQH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            vsCommandStatus status =
                vsCommandStatus.vsCommandStatusSupported;

            VAProject activeProject = adIn.getCurrentProject();
            // The project must exist, be of a supported type and already be enabled before the
            // command is enabled.
            if (activeProject != null && activeProject.IsSupportedProjectType() && activeProject.IsEnabled())
            {
                status |= vsCommandStatus.vsCommandStatusEnabled;
            }
            return status;
        }

        public static vsCommandStatus IsSupportedProjectTypeNoWebSiteCQH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            vsCommandStatus status =
                vsCommandStatus.vsCommandStatusSupported;

            VAProject activeProject = adIn.getCurrentProject();
            if (activeProject != null && activeProject.IsSupportedProjectType() && activeProject.IsEnabled())
            {
                // Same checks as IsSupportedProjectTypeCQH plus a website exclusion, so for a
                // website project the entry stays greyed out.
                if (!activeProject.IsWebSite())
                {
                    status |= vsCommandStatus.vsCommandStatusEnabled;
                }
            }
            return status;
        }

        public static vsCommandStatus CanProjectBeConvertedFromL2SQL(MenuEntry entry)
        {
            // A project counts as a candidate when it holds a .dbml file; the search is done by
            // CanProjectBeConverted.
            return CanProjectBeConverted(entry, ".dbml");
        }

        public static vsCommandStatus CanProjectBeConvertedFromEntityFramework(MenuEntry entry)
        {
            // Same test as the L2SQL variant, keyed on .edmx files instead.
            return CanProjectBeConverted(entry, ".edmx");
        }

        private static vsCommandStatus CanProjectBeConverted(MenuEntry entry, string fileExtension)
        {
            var adIn = (OpenAccessAddin80)entry.Tag;
            // Outside VS 2008 through 2013 this returns Unsupported without the Supported flag,
            // unlike the other status handlers here, which always keep Supported.
            if (!(adIn.IsVs2013() || adIn.IsVs2012() || adIn.IsVs2010() || adIn.IsVs2008()))
            {
                return vsCommandStatus.vsCommandStatusUnsupported;
            }

            bool filesWereRetrieved = false;
            vsCommandStatus status = vsCommandStatus.vsCommandStatusSupported;

            VAProject activeProject = adIn.getCurrentProject();
            if (activeProject != null)
            {
                // Only the files collected by GetProjectItems are scanned; with no active project
                // the flag stays false and the entry is visible but disabled.
                filesWereRetrieved = AreThereFilesWithExtensionInProject(activeProject.DteProject, fileExtension);
            }

            if (filesWereRetrieved)
            {
                status |= vsCommandStatus.vsCommandStatusEnabled;
            }

            return status;
        }

        public static vsCommandStatus CanDynamicDataWizardBeRun(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            vsCommandStatus status = vsCommandStatus.vsCommandStatusSupported;

            VAProject activeProject = adIn.getCurrentProject();
            if (activeProject != null)
            {
                // Four nested conditions must all hold: VS 2010, 2012 or 2013, a target framework
                // of .NET 4.0 or later, a web project or website, and a DynamicData folder that
                // contains CustomPages.
                if (adIn.IsVs2010() || adIn.IsVs2012() || adIn.IsVs2013())
                {
                    // The comparison uses the enum's ordering, so any framework value declared
                    // after DOTNET40 also passes.
                    if (activeProject.TargetFramework >= TargetFramework.DOTNET40)
                    {
                        if (activeProject.IsWebProject() || activeProject.IsWebSite())
                        {
                            if (HasCustomPagesFolder(activeProject))
                            {
                                status |= vsCommandStatus.vsCommandStatusEnabled;
                            }
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Looks only at top-level items named DynamicData and at their direct children;
        /// String.Equals is ordinal and case-sensitive here, so a folder named dynamicdata is not
        /// matched.
        /// </summary>
        private static bool HasCustomPagesFolder(VAProject theProject)
        {
            if (theProject == null)
            {
                return false;
            }

			EnvDTE.Project dteProject = theProject.DteProject;
            if (dteProject == null)
            {
                return false;
            }

			foreach (EnvDTE.ProjectItem projectItem in dteProject.ProjectItems)
			{
			    if (String.Equals(projectItem.Name, "DynamicData"))
                {
                    foreach (EnvDTE.ProjectItem dynamicDataProjectItem in projectItem.ProjectItems)
			        {
                        if (String.Equals(dynamicDataProjectItem.Name, "CustomPages"))
                        {
                            return true;
                        }
			        }
                }
			}
            return false;
        }

        #endregion
        #region menu settings
        /// <summary>
        /// Returns on the first item whose FullPath ends with the extension; EndsWith without a
        /// comparison type is case-sensitive, so "Model.DBML" does not match ".dbml".
        /// </summary>
        internal static bool AreThereFilesWithExtensionInProject(EnvDTE.Project project, string fileExtension)
        {
            List<ProjectItem> projectItems = GetProjectItems(project);
            bool filesWereFound = false;

            foreach (ProjectItem projectItem in projectItems)
            {
                string projectItemFullPath = string.Empty;

                // A null item leaves the path empty, so the check below skips it.
                if (projectItem != null && projectItem.Properties.Item("FullPath") != null)
                {
                    projectItemFullPath = projectItem.Properties.Item("FullPath").Value.ToString();
                }

                if (!string.IsNullOrEmpty(projectItemFullPath) && projectItemFullPath.EndsWith(fileExtension))
                {
                    filesWereFound = true;
                    break;
                }
            }

            return filesWereFound;
        }
        #endregion
        #region fetch plan support methods
        /// <summary>
        /// Get all ProjectItems that are ProjectItemKind.PhysicalFile or ProjectItemKind.PhysicalFolder from the EnvDTE.Project
        /// </summary>
        /// <param name="project"></param>
        /// <returns>List of ProjectItems, if no projects returns an empty list</returns>
        public static List<ProjectItem> GetProjectItems(EnvDTE.Project project)
        {
            // The list is always created, so callers get an empty list rather than null when the
            // project has no items.
            List<ProjectItem> projectItems = new List<ProjectItem>();

            if (project.ProjectItems == null)
            {
                return projectItems;
            }

            foreach (EnvDTE.ProjectItem projectItem in project.ProjectItems)
            {
                // A top-level file is added together with its direct child files, such as files
                // nested under it; children of those children are not followed.
                if (projectItem.Kind == EnvDTE.Constants.vsProjectItemKindPhysicalFile)
                {
                    projectItems.Add(projectItem);

                    foreach (EnvDTE.ProjectItem sibningProjectItem in projectItem.ProjectItems)
                    {
                        if (sibningProjectItem.Kind == EnvDTE.Constants.vsProjectItemKindPhysicalFile)
                        {
                            projectItems.Add(sibningProjectItem);
                        }
                    }

                    // continue skips the folder test, since an item already matched as a file is
                    // not also a folder.
                    continue;
                }

                // Folders themselves are never added; only the files the recursive overload finds
                // beneath them are added.
                if (projectItem.Kind == EnvDTE.Constants.vsProjectItemKindPhysicalFolder)
                {
                    GetProjectItems(projectItem, projectItems);
                }
            }

            return projectItems;
        }

        /// <summary>
        /// Recursive helper that appends into the list the caller passes in; it returns early for a
        /// null item or an item without a ProjectItems collection.
        /// </summary>
        private static void GetProjectItems(EnvDTE.ProjectItem projectItem, List<ProjectItem> projectItems)
        {
            if (projectItem == null || projectItem.ProjectItems == null)
            {
                return;
            }

            foreach (EnvDTE.ProjectItem item in projectItem.ProjectItems)
            {
                if (item.Kind == EnvDTE.Constants.vsProjectItemKindPhysicalFile)
                {
                    projectItems.Add(item);

                    foreach (EnvDTE.ProjectItem sibningProjectItem in item.ProjectItems)
                    {
                        if (sibningProjectItem.Kind == EnvDTE.Constants.vsProjectItemKindPhysicalFile)
                        {
                            projectItems.Add(sibningProjectItem);
                        }
                    }

                    continue;
                }

                if (projectItem.Kind == EnvDTE.Constants.vsProjectItemKindPhysicalFolder)
                {
                    GetProjectItems(item, projectItems);
                }
            }
        }    
        #endregion
        #region backend properties

        /// <summary>
        /// Call the Backend Configure window
        /// Window is opened for the selected project.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public static bool BackendConfigurationCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            VAProject project;
            bool result = false;
            try
            {
                // Same save prompt as the settings handler: cancelling skips the backend dialog
                // and returns true.
                if (adIn.ApplicationObject.ItemOperations.PromptToSave == vsPromptResult.vsPromptResultCancelled)
                {
                    return true;
                }

                project = adIn.getCurrentProject();
                // Any AddinException from here on is shown with its suggested fix, result stays
                // false, and toolbox components are still added.
                BackendPropertiesBase backendSetupController = new BackendProperties(project);
                backendSetupController.Execute();
                result = true;
            }
            catch (AddinException ex)
            {
                MyMessageBox.UserError(ex.Message + ex.SuggestedFix);
            }

            adIn.AddToolboxComponents();
            return result;
        }

        #endregion
        #region QueryBrowser
        /// <summary>
        /// Start the fetch plan browser
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public static bool FetchPlanBrowserCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            bool result = false;
            try
            {
                // On an AddinException the browser is not started, the error is shown, false is
                // returned, and toolbox components are still added.
                FetchPlanBrowser.StartFetchPlanBrowser(adIn.getCurrentProject());
                result = true;
            }
            catch (AddinException ex)
            {
                MyMessageBox.UserError(ex.Message + ex.SuggestedFix);
            }
            adIn.AddToolboxComponents();
            return result;
        }
        #endregion
        #region ADD NEW ITEM support methods
        /// <summary>
        /// Invokes the Add New Item wizard when adding new items from the Telerik Data Access menu.
        /// </summary>
        /// <param name="activeProject">The active project.</param>
        /// <param name="extension">The project item extension (language dependent: .cs, .vb).</param>
        /// <param name="projectItemName">The default name of the new project item.</param>
        /// <param name="templateName">The name of the project item template.</param>
        internal static void executeAddNewItemWizard(VAProject activeProject, string extension, string projectItemName, string templateName)
        {
            // With no active project nothing is added and no error is reported.
            if (activeProject == null)
            {
                return;
            }

            // The template lookup uses CSharp unless the project is VB; see
            // GetActiveProjectLanguage.
            string activeProjectLanguage = GetActiveProjectLanguage(activeProject);

            string fullName = string.Empty;
            try
            {
                // The template file name, for example EntityDiagrams.zip, is resolved to a full
                // template path through Solution2; a missing template is rethrown as
                // FileNotFoundException that carries the template name.
                fullName = 
                    (activeProject.Solution.DteSolution as Solution2).GetProjectItemTemplate(templateName, activeProjectLanguage);
            }
            catch (FileNotFoundException ex)
            {
                throw new FileNotFoundException("Unable to load the required template.", templateName, ex);
            }

            int count = 1;
            // Naming loop example: if EntitiesModel.rlinq exists the name becomes EntitiesModel1,
            // and if that exists too, count 2 is appended to the already changed name, giving
            // EntitiesModel12.
            while (activeProject.GetProjectItemByName(null, projectItemName + extension) != null)
            {
                projectItemName += count.ToString();
                count++;
            }

            string newItemName = projectItemName + extension;
            try
            {
                // Website projects get no item here; for any other project the item is added from
                // the template, then looked up by its new name and saved.
                if (!activeProject.IsWebSite())
                {
                    activeProject.AddProjectItemFromTemplate(null, fullName, newItemName);

                    ProjectItem projectItem = activeProject.GetProjectItemByName(null, newItemName);
                    if (projectItem != null)
                    {
                        projectItem.Save(string.Empty);
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // COM failures during the add are written to the console and swallowed, and a
                // WizardCancelledException from the template wizard is swallowed silently, so the
                // caller sees no error in either case.
                System.Console.WriteLine(ex.Message);
            }
            catch (WizardCancelledException)
            {
            }
        }
        #endregion

        /// <summary>
        /// Runs every DTE command whose numeric ID equals commandId; matching names are collected
        /// in a first pass and executed in a second.
        /// </summary>
        internal static void ExecuteCommandFromDTE(OpenAccessAddin80 addin, int commandId)
        {
            // The provider is created once from the DTE object, cast to the OLE service provider
            // interface, and reused on later calls.
            if (provider == null)
            {
                Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider =
                    (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)addin.ApplicationObject;

                provider = new Microsoft.VisualStudio.Data.ServiceProvider(serviceProvider);
            }

            // Ensures the package with this fixed GUID is loaded before its commands are invoked;
            // once a package has been cached this call does nothing.
            LoadModelPackage(provider, new Guid("0d646c43-ced0-421b-8e65-b293e8bda85b"));

            List<string> converterCommands = new List<string>();
            foreach (EnvDTE.Command cmd in addin.ApplicationObject.Commands)
            {
                // The ID alone, without the command group GUID, can match more than one command,
                // so every match is collected and run.
                if (cmd.ID == commandId)
                {
                    converterCommands.Add(cmd.Name);
                }
            }
            foreach (string commandName in converterCommands)
            {
                if (!String.IsNullOrEmpty(commandName))
                {
                    try
                    {
                        addin.ApplicationObject.ExecuteCommand(commandName, string.Empty);
                    }
                    catch (Exception e)
                    {
                        // A failing command shows its message in a box, and the loop goes on with
                        // the next name.
                        MessageBox.Show(e.Message);
                    }
                }
            }
        }
        
        /// <summary>
        /// Maps the project language to the names GetProjectItemTemplate expects; a project that is
        /// neither C# nor VB falls back to CSharp.
        /// </summary>
        private static string GetActiveProjectLanguage(VAProject activeProject)
        {
            if (activeProject.IsCSharp())
            {
                return "CSharp";
            }

            if (activeProject.IsVB())
            {
                return "VisualBasic";
            }

            return "CSharp";
        } 
        #region Database Create/Update

        internal static bool DatabaseCreate(OpenAccessAddin80 addin)
        {
            try
            {
                ConnectionData connData = ConnectionDataManager.GetConnectionData(addin.getCurrentProject());
                // The create runs only when both schema and database names are set, or when the
                // connection-string flag is on and the parameters are non-empty; otherwise nothing
                // is created and the method still returns true.
                if ((connData.SchemaName != null && connData.DatabaseName != null)
                    || (connData.ConnectionString && !String.IsNullOrEmpty(connData.ConnectionParams)))
                {
                    MenuCommands.CreateDB(addin.getCurrentProject());
                }
            }
            catch (AddinException ex)
            {
                Telerik.OpenAccess.Sdk.Addin.UserOutput.MyMessageBox.UserError(ex.Message + ex.SuggestedFix);
                return false;
            }

            return true;
        }
        internal static bool DatabaseUpdate(OpenAccessAddin80 addin)
        {
            try
            {
                ConnectionData connData = ConnectionDataManager.GetConnectionData(addin.getCurrentProject());

                // Unlike DatabaseCreate, the update needs only a non-empty database name; the
                // schema name is not checked.
                if (!String.IsNullOrEmpty(connData.DatabaseName)
                    || (connData.ConnectionString && !String.IsNullOrEmpty(connData.ConnectionParams)))
                {
                    MenuCommands.UpdateDB(addin.getCurrentProject());
                }
            }
            catch (AddinException ex)
            {
                MyMessageBox.UserError(ex.Message + ex.SuggestedFix);
                return false;
            }

            return true;
        }
        #endregion
        #region package loading

        /// <summary>
        /// Resolves the shell service from the cached provider; it does nothing while provider is
        /// null or once a package has been cached.
        /// </summary>
        public static void LoadModelPackage(Guid guidPkg)
        {
            if ((null == package) && (null != provider))
            {
                IVsShell shellService = provider.GetService(typeof(SVsShell)) as IVsShell;
                LoadModelPackage(shellService, guidPkg);
            }
        }

        /// <summary>
        /// Shell-level loader: it reuses a package that is already loaded, and otherwise asks the
        /// shell to load it and checks the result.
        /// </summary>
        private static void LoadModelPackage(IVsShell vsShell, Guid guidPkg)
        {
            IVsPackage pkg = null;

            if (null != vsShell)
            {
                // load the Package
                vsShell.IsPackageLoaded(ref guidPkg, out pkg);
                // if it is not loaded, try to load it now
                if (null == pkg)
                {
                    // LoadPackage returns an HRESULT, and a negative value means failure, which is
                    // turned into an exception carrying the GUID and the code.
                    int hr = vsShell.LoadPackage(ref guidPkg, out pkg);
                    if (hr < 0)
                    {
                        // if the package could not be loaded, scream
                        throw new Exception(String.Format(CultureInfo.CurrentCulture, "Failed to load Package {0}. The package is either not installed or it is corrupted. The result is {1}.", guidPkg, hr));
                    }
                    // A loaded package that is not also a System.IServiceProvider is rejected
                    // before it is cached.
                    if (!(pkg is System.IServiceProvider))
                    {
                        throw new Exception("The loaded Package must inherit the Microsoft.VisualStudio.Shell.Package class or implement System.IServiceProvider.");
                    }

                    // publish the package
                    package = pkg;
                }
                else
                {
                    // An already loaded package is cached only if nothing has been cached before.
                    if (null == package)
                    {
                        package = pkg;  // just in case..
                    }
                }
            }
        }

        /// <summary>
        /// Tries the shell service from the given provider first, and only if that yields null
        /// falls back to the cached static provider through LoadModelPackage(Guid).
        /// </summary>
        public static void LoadModelPackage(IServiceProvider serviceProvider, Guid guidPkg)
        {
            if (null == package)
            {
                Microsoft.VisualStudio.Shell.Interop.IVsShell shellService =
                    (Microsoft.VisualStudio.Shell.Interop.IVsShell)serviceProvider.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsShell));
                if (shellService != null)
                {
                    LoadModelPackage(shellService, guidPkg);
                    return;
                }
                LoadModelPackage(guidPkg);
            }
        }
        #endregion

        /// <summary>
        /// Open the wizard for enabling a project
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        #region EnableProject MenuItem
        public static vsCommandStatus EnableprojectCQH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;	

            vsCommandStatus status =
                vsCommandStatus.vsCommandStatusSupported;

            VAProject activeProject = adIn.getCurrentProject();
            // Offered for any supported non-website project, even one that is already enabled,
            // unlike IsSupportedProjectTypeCQH, which requires IsEnabled.
            if (activeProject != null && activeProject.IsSupportedProjectType() && !activeProject.IsWebSite())
            {
                status |= vsCommandStatus.vsCommandStatusEnabled;
            }
            return status;
        }
		
		public static vsCommandStatus EnableprojectDataServicesCQH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            vsCommandStatus status =
                vsCommandStatus.vsCommandStatusSupported;

            VAProject activeProject = adIn.getCurrentProject();
            if (activeProject != null && activeProject.IsSupportedProjectType())
            {
                // Adds an IDE version check (VS 2010, 2012 or 2013) on top of the supported-type
                // and non-website conditions.
                if ((adIn.IsVs2010() || adIn.IsVs2012() || adIn.IsVs2013()) && !activeProject.IsWebSite())
                    {
                            status |= vsCommandStatus.vsCommandStatusEnabled;
                    }
            }
            return status;
        }
        #endregion
        #region Create Model Wizard Menu
        /// <summary>
        /// Open the wizard for creating a new model
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        public static bool AddDomainModelCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;	

            // Not available in VS 2005; there it returns false without touching the project.
            if (!adIn.IsVs2005())
            {
                VAProject activeProject = adIn.getCurrentProject();
                // Adds a .rlinq item from the EntityDiagrams.zip template, named EntitiesModel or
                // a suffixed form of it if that name is taken.
                executeAddNewItemWizard(activeProject, ".rlinq", "EntitiesModel", "EntityDiagrams.zip");
                adIn.AddToolboxComponents();
                return true;
            }
            return false;
        }

        public static bool AddFluentModelCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;	

            // Excluded from both VS 2005 and VS 2008.
            if (!adIn.IsVs2005() && !adIn.IsVs2008())
            {
                VAProject activeProject = adIn.getCurrentProject();
                string extension = ".cs";
                // VB projects get a .vb file and any other language a .cs file for the FluentModel
                // template.
                if (activeProject.IsVB())
                {
                    extension = ".vb";
                }
                executeAddNewItemWizard(activeProject, extension, "FluentModel", "FluentModel.zip");
                adIn.AddToolboxComponents();
                return true;
            }
            return false;
        }
        #endregion
        #region Add new DomainService item

        public static bool AddDomainServiceCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            if (adIn.IsVs2010() || adIn.IsVs2012() || adIn.IsVs2013())
            {
                VAProject activeProject = adIn.getCurrentProject();
                // Adds a .tt item from RlinqDomainService.zip, only in VS 2010, 2012 or 2013; on
                // other versions it returns false.
                executeAddNewItemWizard(activeProject, ".tt", "OpenAccessDomainService", "RlinqDomainService.zip");
                adIn.AddToolboxComponents();
                return true;
            }
            return false;
        }
        #endregion
        #region Convert Project
        /// <summary>
        /// Converts a project containing an RLINQ model file to a project containing a RLINQ domain service.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public static bool ConvertToDomainModelCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            // The numeric ID is passed unchanged to ExecuteCommandFromDTE, which runs every DTE
            // command carrying it.
            const int ConvertRLinqProjectToRLinqDomainService = 1383;
            ExecuteCommandFromDTE(adIn, ConvertRLinqProjectToRLinqDomainService);
            adIn.AddToolboxComponents();
            return true;
        }

        public static bool ConvertProjectFromL2SQL(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            const int ConvertL2SQL = 1393;
            // Returns true whether or not a command with this ID was found.
            ExecuteCommandFromDTE(adIn, ConvertL2SQL);
            adIn.AddToolboxComponents();
            return true;
        }

        public static bool ConvertProjectFromEntityFramework(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            const int ConvertEF4 = 1409;
            // Like the other conversions, it returns true whether or not a matching command ran.
            ExecuteCommandFromDTE(adIn, ConvertEF4);
            adIn.AddToolboxComponents();
            return true;
        }
        #endregion

        #region Run Dynamic Data Wizard
        /// <summary>
        /// Run the Dynamic Data wizard for the selected project.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public static bool RunDynamicDataWizard(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            const int CreateDynamicData = 66050;
            // Exceptions raised while executing the command are shown by ExecuteCommandFromDTE, so
            // this handler still returns true.
            ExecuteCommandFromDTE(adIn, CreateDynamicData);

            adIn.AddToolboxComponents();
            return true;
        }
        #endregion

        #region Help Entries
        public static bool HelpOpenGettingStartedPDF(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            string installDir = adIn.GetInstallationDir();
            string relativePdfLocation = @"documentation\pdf\GettingStartedwithTelerikDataAccess.pdf";

            // Path.Combine adds a separator if the installation directory lacks one, and
            // Process.Start opens the PDF in the application associated with it.
            string absoluteLocation = Path.Combine(installDir, relativePdfLocation);

            try
            {
                System.Diagnostics.Process.Start(absoluteLocation);
            }
            catch (Exception e)
            {
                // Any failure is reported with the full path, and the handler still returns true.
                string message = string.Format("An error occurred while opening the '{0}' file.", absoluteLocation);
                MyMessageBox.UnexpectedError(message, e);
            }

            return true;
        }
        
        public static bool HelpCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            string onlineHelpUrl = "http://docs.example/data-access/getting-started/getting-started-root-overview";
            // The URL is picked by exact match on the caption, including its & accelerator marker;
            // an unmatched caption keeps the getting-started default set above.
            switch (entry.Caption)
            {
                case "Frequently Asked &Questions":
                    onlineHelpUrl = "http://docs.example/data-access/faq/faq-overview";
                    break;
                case "&Getting Started":
					onlineHelpUrl ="http://docs.example/data-access/getting-started/getting-started-root-overview";
                    break;
                case "&Tutorials":
					onlineHelpUrl = "http://docs.example/data-access/quick-start-scenarios/quickstart-overview";
                    break;
                case "F&ull Developer's Guide":
					onlineHelpUrl = "http://docs.example/data-access/developers-guide/developers-guide-overview";
                    break;
                case "&Context API":
					onlineHelpUrl = "http://docs.example/data-access/feature-reference/api/context-api/feature-ref-api-context-api-overview";
                    break;
                case "&Fluent API":
					onlineHelpUrl = "http://docs.example/data-access/developers-guide/code-only-mapping/fluent-mapping-overview";
                    break;
                case "&API Reference":
					onlineHelpUrl = "http://docs.example/data-access/for-more-help/api-reference-more-help-api-reference";
                    break;
                case "&Visual Tools":
					onlineHelpUrl = "http://docs.example/data-access/feature-reference/tools/developemnt-environment-wizards-dialogs-model-tools-overview";
                    break;
                case "&Download Samples Kit":
					onlineHelpUrl = "http://www.example/data-access/samples-kit";
                    break;
                case "&Request a Feature":
					onlineHelpUrl = "http://feedback.example/Project/114";
                    break;
                case "&OQL Reference":
                    onlineHelpUrl = "http://www.example/help/openaccess-orm/oql-getting-started.html";
                    break;
            }
            

            // The chosen URL is shown through the add-in's static Help object.
            OpenAccessAddin80.Help.DisplayTopicFromURL(onlineHelpUrl);
            adIn.AddToolboxComponents();
            return true;
        }

        #endregion
        #region Walkthough

        public static bool WalkThroughCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            // The walk-through window receives the add-in instance and always reports true.
            WalkThroughMain.ShowWindow(adIn);
            adIn.AddToolboxComponents();
            return true;
        }
        #endregion

        /// <summary>
        /// Open the wizard for enabling project.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        #region EnableProject MenuItem
        public static bool EnableprojectCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;	

            bool result = false;
            try
            {
                // The IDE main window handle is passed to the controller together with the context
                // and custom parameter arrays.
                int hwn = (int)adIn.ApplicationObject.MainWindow.HWnd;
                object[] context = new object[1];
                object[] custParams = new object[1];
                // The Connection Settings caption sets the single custom parameter to true, and
                // for any other caption it stays null, so one handler serves both menu entries.
                if (entry.Caption.Equals(@"&Connection Settings..."))
                {
                    custParams[0] = true;
                }
                wizardResult rez = wizardResult.wizardResultCancel;

                // The save prompt comes after the arrays are built but before the controller runs;
                // cancelling returns true.
                if (adIn.ApplicationObject.ItemOperations.PromptToSave == vsPromptResult.vsPromptResultCancelled)
                {
                    return true;
                }

                AddinController controller = new AddinController();
                controller.execute(adIn, hwn, ref context, ref custParams, ref rez);
                // The result is true only when the controller reports success through rez.
                if (rez == wizardResult.wizardResultSuccess)
                {
                    result = true;
                }
            }
            catch (AddinException ex)
            {
                MyMessageBox.UserError(ex.Message + ex.SuggestedFix);
            }
            adIn.AddToolboxComponents();
            return result;
        }

        #endregion


        #region Metadata tool window
        /// <summary>
        /// Open the metadata tool window
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        public static bool MetaDataMainMenuCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            // Displays the metadata tool window and always reports true.
            ToolWindowManager.DisplayToolWindow();
            adIn.AddToolboxComponents();
            return true;
        }

        #region Reverse engineering 

        /// <summary>
        /// Generate a model from the project's database
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        public static bool ReverseEngineeringCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;	

            try
            {
                // On an AddinException the error is shown and false is returned before
                // AddToolboxComponents, unlike the backend and fetch-plan handlers.
                OpenAccessAddin80.StartReverseEngineering(adIn.getCurrentProject());
            }
            catch (AddinException ex)
            {
                MyMessageBox.UserError(ex.Message + ex.SuggestedFix);
                return false;
            }

            adIn.AddToolboxComponents();
            return true;
        }
        #endregion

        /// <summary>
        /// Update .config project files for the selected project
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        #region UpdateConfigReferences MenuItem
        public static bool UpdateConfigReferencesCEH(MenuEntry entry)
        {
            bool result = false;
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            VAProject activeProject = adIn.getCurrentProject();

            // A project that is not enabled gets a not-enabled error message and no config update,
            // and the method returns false.
            if (!activeProject.IsEnabled())
            {
                AddinException ex = new AddinException(activeProject, null);
                ex.Add(AddinException.ErrorCode.ErrorProjectNotEnabled, "");
                MyMessageBox.UserError(ex.Message + ex.SuggestedFix);
                adIn.AddToolboxComponents();
                return result;
            }

            // The config file name comes from the project extender property ConfigFile; an empty
            // value skips the update, and the user sees the failure text.
            string filename = activeProject.GetProjectExtenderProperty("ConfigFile");
            string outputText = "Update Config References";
            adIn.ApplicationObject.StatusBar.Text = outputText;
            // The output starts as the failure text and is replaced only after a successful
            // update, so every other path reports failure in both the status bar and the message
            // box.
            outputText += " Failed.";

            if (filename.Length > 0)
            {
                try
                {
                    // The path is the project directory followed directly by the file name, joined
                    // by plain concatenation.
                    string filePath = activeProject.GetProjectDir() + filename;
                    ProjectEnabler.UpdateConfigReferences(activeProject, filePath);
                    outputText = "Config References Updated";
                    result = true;
                }
                catch (Exception ex)
                {
                    // Any exception's message is appended to the failure text instead of being
                    // rethrown.
                    outputText += " Cause:" + ex.Message;
                }
            }

            adIn.ApplicationObject.StatusBar.Text = outputText;
            MyMessageBox.Information(outputText);
            adIn.AddToolboxComponents();
            return result;
        }
        #endregion



        /// <summary>
        /// Start the query tool window
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        public static bool QueryTesterCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            try
            {
                // On an AddinException the error is shown and false is returned without adding
                // toolbox components.
                OQLQueryBrowser.StartQueryBrowser(adIn.getCurrentProject());
            }
            catch (AddinException ex)
            {
                MyMessageBox.UserError(ex.Message + ex.SuggestedFix);
                return false;
            }
            adIn.AddToolboxComponents();
            return true;
        }
        #endregion
        #region Main Menu : Options
        /// <summary>
        /// Gets the options form from the VSHandler.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public static bool OptionsCEH(MenuEntry entry)
        {
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            OptionsForm form = new OptionsForm(adIn);
            // Options are saved only when the dialog closes with OK.
            if (form.ShowDialog() == DialogResult.OK)
            {
                //Options are saved into the OpenAccesAddin for the current module when they are passed to the OptionsForm.
                adIn.Solution.Options.Save();
            }
            //The menus will be hiden/shown accordingly to the "Show Obsolete Menus Items" checkbox value.
            if (!adIn.IsVs2005())
            {
                // The flag passed is the inverse of saveShowOldMenu; this update also runs after
                // Cancel, using whatever value the options hold at that point.
                adIn.UpdateMenuAndExtender(adIn.Solution.Options.saveShowOldMenu ? false : true);
            }
            adIn.AddToolboxComponents();
            return true;
        }
        #endregion
        #region Add Data Form
        /// <summary>
        /// Opens the Add Form wizard
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        public static bool AddDataFormCEH(MenuEntry entry)
        {
            bool ok = false;
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            VAProject project = adIn.getCurrentProject();
            // The extension depends on the project language, so candidate names match the file
            // type the wizard will create.
            string extension = project.GetProjectItemExtension();
            string fullPath = project.GetFullPath(null);
            int suffix = 1;
            // Finds the first free DataForm name: with DataForm1 and DataForm2 on disk, suffix
            // ends at 3; the search stops at 1000, and any exception ends it with the current
            // suffix.
            while (suffix < 1000)
            {
                try
                {
                    // The candidate path is fullPath followed directly by the file name, so
                    // fullPath acts as a directory prefix.
                    if (File.Exists(fullPath + @"DataForm" + suffix + extension))
                    {
                        suffix++;
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception)
                { //if we got an error we will just use the default file name
                    break;
                }
            }
            // Seven wizard parameters in a fixed order: a fixed GUID string, the project name, its
            // ProjectItems collection, the target folder, the new file name, null and false; the
            // array is passed by reference to the wizard.
            object[] addParams = new object[7]
			{@"{0F90E1D1-4999-11D1-B6D1-00A0C90F2744}",
                project.Name,
                project.DteProject.ProjectItems,
                fullPath,
                @"DataForm" + suffix + extension,
                null,
                false};
            // Only the data form handler sets this mode before creating its wizard; the object
            // context provider handler does not.
            TeldaTor.util.classhelper.ClassHelper.SetMode(TeldaTor.util.classhelper.ClassHelper.Mode.VS2005);
            Wizards.DataForm.Wizard myWizard;
            int hwn = (int)adIn.ApplicationObject.MainWindow.HWnd;
            object[] context = new object[1];
            wizardResult rez = wizardResult.wizardResultCancel;
            myWizard = new Wizards.DataForm.Wizard();
            // The wizard gets the DTE object and the main window handle, and success is read back
            // from rez.
            myWizard.Execute(adIn.ApplicationObject, hwn, ref addParams, ref context, ref rez);
            if (rez == wizardResult.wizardResultSuccess)
            {
                ok = true;
            }
            adIn.AddToolboxComponents();
            return ok;
        }

        public static bool AddObjectContextProviderCEH(MenuEntry entry)
        {
            bool ok = false;
            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;

            VAProject project = adIn.getCurrentProject();
            string extension = project.GetProjectItemExtension();
            string fullPath = project.GetFullPath(null);
            int suffix = 1;
            // Same free-name search as AddDataFormCEH, using the ObjectContextProvider prefix.
            while (suffix < 1000)
            {
                try
                {
                    if (File.Exists(fullPath + @"ObjectContextProvider" + suffix + extension))
                    {
                        suffix++;
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception)
                { //if we got an error we will just use the default file name
                    break;
                }
            }
            object[] addParams = new object[7]
			{@"{0F90E1D1-4999-11D1-B6D1-00A0C90F2744}",
                project.Name,
                project.DteProject.ProjectItems,
                fullPath,
                @"ObjectContextProvider" + suffix + extension,
                null,
                false};
            int hwn = (int)adIn.ApplicationObject.MainWindow.HWnd;
            object[] context = new object[1];
            wizardResult rez = wizardResult.wizardResultCancel;
            Wizards.DataForm.ContextProviderWizard myWizard = new Wizards.DataForm.ContextProviderWizard();
            // The context provider wizard gets the same parameter layout, and its success is read
            // from rez.
            myWizard.Execute(adIn.ApplicationObject, hwn, ref addParams, ref context, ref rez);
            if (rez == wizardResult.wizardResultSuccess)
            {
                ok = true;
            }
            adIn.AddToolboxComponents();
			return ok;
        }

        #endregion

        /// <summary>
        /// Create the database
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        #region DatabaseCreate MenueItem
        public static bool DatabaseCreateCEH(MenuEntry entry)
        {
            bool result;

            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;
            // False from DatabaseCreate means an AddinException was shown; missing connection data
            // still yields true.
            result = DatabaseCreate(adIn);

            adIn.AddToolboxComponents();
            return result;
        }
        #endregion

        /// <summary>
        /// Update the database
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// 
        #region DatabaseUpdate MenueItem
        public static bool DatabaseUpdateCEH(MenuEntry entry)
        {
            bool result;

            OpenAccessAddin80 adIn = (OpenAccessAddin80)entry.Tag;
            // False from DatabaseUpdate means an AddinException was shown; without a database name
            // or connection parameters nothing runs and true is returned.
            result = DatabaseUpdate(adIn);

            adIn.AddToolboxComponents();
            return result;
        }
        #endregion

        #endregion
    }
}
