/*
 * Turns add-in command groups into Visual Studio menu commands. Initialize gets the add-in
 * service, the DTE automation object and the menu command service, then walks the command groups
 * depth-first, giving each command a numeric ID. The ID is a fixed seed plus a running counter,
 * and it is recorded in a map. Before a menu is shown, and when it is clicked, the handlers look
 * the command up by that ID. They then build a fresh parameter object from the current Solution
 * Explorer selection and the editor's text selection, and pass it to the add-in.
 */
using System;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.IO;

using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;

using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.Data.Dsl.DslPackage;

using Window = EnvDTE.Window;
using Constants = Telerik.Data.Dsl.DslPackage.Constants;

namespace Telerik.OpenAccess.Extensibility
{
    public class SolutionExplorerManager : IUserInterfaceManager
    {
        private DTE2 _appObj2 = null;
        private _DTE _appObj = null;
        private IServiceContainer serviceContainer;
        private IAddinService addinService;
        private OleMenuCommandService menuCommandService;

        /// <summary>
        /// Keyed by the menu command ID given in RegisterCommandInformation. This map is the only
        /// link from a clicked menu item back to its add-in command.
        /// </summary>
        private Dictionary<int, IExtensibilityCommand> availableCommandsDefinitions;

        Dictionary<string, IExtensibilityCommand> actualCommands = new Dictionary<string, IExtensibilityCommand>();

        /// <summary>
        /// A running count of commands registered by TraverseTree. It is never reset, so IDs keep
        /// rising across all groups.
        /// </summary>
        private int commandIdNumber;
        /// <summary>
        /// The base for command IDs. The first command gets 0x0900. A group with two commands and
        /// one subgroup holding one command gives 0x0900 and 0x0901, then 0x0902.
        /// </summary>
        private int addinComandSeed = 0x0900;

        /// <summary>
        /// One combined level is used both to fetch commands and as the ContextLevel passed to
        /// every command.
        /// </summary>
        private ContextLevels defaultLevel = ContextLevels.SelectedItem | ContextLevels.Project;

        public SolutionExplorerManager()
        {
            availableCommandsDefinitions = new Dictionary<int, IExtensibilityCommand>();
        }

        public void Initialize(IServiceContainer serviceContainer)
        {
            this.serviceContainer = serviceContainer;

            // Without the add-in service nothing is looked up or built, so no menu commands exist.
            this.addinService = this.serviceContainer.GetService(typeof(IAddinService)) as IAddinService;
            if (this.addinService == null)
            {
                return;
            }

            _appObj = this.serviceContainer.GetService(typeof(_DTE)) as _DTE;
            // A direct cast. A DTE object that is not a DTE2 throws here, while a null lookup
            // stays null.
            _appObj2 = (DTE2)_appObj;
            this.menuCommandService = this.serviceContainer.GetService(typeof(IMenuCommandService)) as OleMenuCommandService;

            BuildMenuTree(defaultLevel);
        }

        private void BuildMenuTree(ContextLevels level)
        {
            var groups = this.addinService.GetCommands(level);

            foreach (ICommandGroup commandGroup in groups)
            {
                TraverseTree(commandGroup);
            }
        }

        /// <summary>
        /// Depth-first: all commands of a group get IDs before any of its subgroups are visited.
        /// </summary>
        private void TraverseTree(ICommandGroup commands)
        {
            foreach (IExtensibilityCommand command in commands.Commands)
            {
                RegisterCommandInformation(command);

                // The counter moves only after registration, because RegisterCommandInformation
                // reads its current value as the offset.
                this.commandIdNumber++;
            }

            foreach (ICommandGroup subCommands in commands.Groups)
            {
                TraverseTree(subCommands);
            }
        }

        public void RegisterCommandInformation(IExtensibilityCommand commandToAdd)
        {
            // For example, with commandIdNumber at 3 the ID is 0x0900 + 3 = 0x0903.
            int addinCmdId = this.addinComandSeed + this.commandIdNumber;

            this.availableCommandsDefinitions.Add(addinCmdId, commandToAdd);

            // Every add-in command shares the same command set GUID, so only the numeric ID tells
            // them apart.
            CommandID addinCommandID = new CommandID(Constants.guidEntityDiagramsCommandSet, addinCmdId);
            OleMenuCommand addinCommand = new OleMenuCommand(new EventHandler(OnAddinCommandExecute), addinCommandID);
            addinCommand.BeforeQueryStatus += new EventHandler(OnAddinCommandQueryStatus);
            menuCommandService.AddCommand(addinCommand);
        }

        /// <summary>
        /// Parameters are built anew on each call, so they reflect the selection at the moment of
        /// the status query or execution.
        /// </summary>
        private ICommandParameters CreateCommandParameters(IExtensibilityCommand command)
        {
            return new SolutionExplorerManagerCommandParameters(command.CommandID, defaultLevel, GetSolutionFolderPath(), SelectedItemFullPath, SelectedItemPath, SelectedItemName, TextSelection, serviceContainer, SelectedItemObj);
        }

        /// <summary>
        /// Runs before the menu is shown. The add-in's QueryStatus sets the caption, visibility and
        /// enabled state. IDs not found in the map leave the menu item unchanged.
        /// </summary>
        private void OnAddinCommandQueryStatus(object sender, EventArgs e)
        {
            OleMenuCommand oleMenu = sender as OleMenuCommand;
            if (oleMenu != null)
            {
                int menuId = oleMenu.CommandID.ID;

                IExtensibilityCommand foundCommand = null;
                if (this.availableCommandsDefinitions.TryGetValue(menuId, out foundCommand))
                {
                    var addinParams = CreateCommandParameters(foundCommand);

                    var status = foundCommand.QueryStatus(addinParams);
                    oleMenu.Text = status.Caption;
                    oleMenu.Visible = status.Visible;
                    oleMenu.Enabled = status.Enabled;
                }
            }
        }

        private void OnAddinCommandExecute(object sender, EventArgs e)
        {
            OleMenuCommand oleMenu = sender as OleMenuCommand;
            if (oleMenu != null)
            {
                int menuId = oleMenu.CommandID.ID;

                IExtensibilityCommand foundCommand = null;
                if (this.availableCommandsDefinitions.TryGetValue(menuId, out foundCommand))
                {
                    // A command without an Execute delegate does nothing when clicked.
                    if (foundCommand.Execute == null)
                    {
                        return;
                    }

                    // Failures while building parameters or inside the add-in are caught and shown
                    // in a message box with the caption, ID and exception text. They are not
                    // rethrown.
                    try
                    {
                        var addinParams = CreateCommandParameters(foundCommand);
                        foundCommand.Execute(addinParams);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show(String.Format("Command with name '{0}' and id:{1} caused exception:\n {2}",
                                                        foundCommand.Caption,
                                                        menuId,
                                                        ex));
                    }
                }
            }
        }

        /// <summary>
        /// The automation object behind the selected node, such as a Solution, Project or
        /// ProjectItem. It is null when nothing is selected.
        /// </summary>
        private object SelectedItemObj
        {
            get
            {
                if (SelectedItem == null)
                {
                    return null;
                }

                return SelectedItem.Object;
            }
        }

        private Window ActiveWindow
        {
            get { if (_appObj2 == null)return null;return _appObj2.ActiveWindow; }
        }

        /// <summary>
        /// Returns null when there is no active window or when its selection is not a text
        /// selection.
        /// </summary>
        private string TextSelection
        {
            get
            {
                if (ActiveWindow == null)
                {
                    return null;
                }

                EnvDTE.TextSelection ts = ActiveWindow.Selection as EnvDTE.TextSelection;
                if (ts != null)
                {
                    return ts.Text;
                }

                return null;
            }
        }

        /// <summary>
        /// Only the first selected node counts. _appObj2 must be set, since it is used without a
        /// null check.
        /// </summary>
        private UIHierarchyItem SelectedItem
        {
            get
            {
                UIHierarchy solutionExplorer = _appObj2.ToolWindows.SolutionExplorer;
                if (solutionExplorer == null)
                {
                    return null;
                }

                // The selection is read as an object array. Any other shape, or an empty array, is
                // treated as no selection.
                object[] selectedItems = solutionExplorer.SelectedItems as object[];
                if (selectedItems == null || selectedItems.Length == 0)
                {
                    return null;
                }

                return selectedItems[0] as UIHierarchyItem;
            }
        }

        private string SelectedItemName
        {
            get
            {
                if (SelectedItem == null)
                {
                    return string.Empty;
                }

                return SelectedItem.Name;
            }
        }

        /// <summary>
        /// Returns the directory of the selection with a trailing backslash. The order of checks
        /// matters: a solution folder also yields a Project from GetProject, so it must be
        /// recognised before the project branch. A solution folder maps to the solution's
        /// directory.
        /// </summary>
        private string SelectedItemPath
        {
            get
            {
                Solution solution = SelectedItemObj as Solution;
                if (solution != null)
                {
                    return GetPath(solution.FullName);
                }

                if (IsSolutionFolder(SelectedItemObj))
                {
                    return GetSolutionFolderPath();
                }

                Project project = GetProject(SelectedItemObj);
                if (project != null)
                {
                    return GetPath(GetProjectFullName(project));
                }

                ProjectItem projectItem = SelectedItemObj as ProjectItem;
                if (projectItem != null)
                {
                    // EnvDTE's FileNames collection is 1-based, so index 1 is the item's first
                    // file.
                    return GetPath(projectItem.FileNames[1]);
                }

                return string.Empty;
            }
        }

        private string GetSolutionFolderPath()
        {
            return GetPath(_appObj2.Solution.FullName);
        }

        /// <summary>
        /// Uses the same cascade as SelectedItemPath but returns the full file path. A solution
        /// folder, which has no file, gives an empty string.
        /// </summary>
        private string SelectedItemFullPath
        {
            get
            {
                Solution solution = SelectedItemObj as Solution;
                if (solution != null)
                {
                    return solution.FullName;
                }

                if (IsSolutionFolder(SelectedItemObj))
                {
                    return string.Empty;
                }

                Project project = GetProject(SelectedItemObj);
                if (project != null)
                {
                    return GetProjectFullName(project);
                }

                ProjectItem projectItem = SelectedItemObj as ProjectItem;
                if (projectItem != null)
                {
                    return projectItem.FileNames[1];
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns only the file name of the solution, project or item file. A path without an
        /// extension gives an empty string.
        /// </summary>
        private string SelectedItemFileName
        {
            get
            {
                Solution solution = SelectedItemObj as Solution;
                if (solution != null)
                {
                    return GetFileName(solution.FullName);
                }

                if (IsSolutionFolder(SelectedItemObj))
                {
                    return string.Empty;
                }

                Project project = GetProject(SelectedItemObj);
                if (project != null)
                {
                    return GetFileName(GetProjectFullName(project));
                }

                ProjectItem projectItem = SelectedItemObj as ProjectItem;
                if (projectItem != null)
                {
                    return GetFileName(projectItem.FileNames[1]);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// A ProjectItem that wraps a project, as under a solution folder, is resolved through its
        /// SubProject. Other items give null.
        /// </summary>
        private Project GetProject(object selectedItemObject)
        {
            Project project = selectedItemObject as Project;
            if (project != null)
            {
                return project;
            }

            ProjectItem projectItemObj = selectedItemObject as ProjectItem;
            if (projectItemObj == null)
            {
                return null;
            }

            return projectItemObj.SubProject;
        }

        /// <summary>
        /// A project with an empty FileName is treated as a solution folder.
        /// </summary>
        private bool IsSolutionFolder(object selectedItemObject)
        {
            Project project = GetProject(selectedItemObject);
            //Solution folder have SubProject with null fileName
            if (project != null && string.IsNullOrEmpty(project.FileName))
            {
                return true;
            }

            return false;
        }

        private string GetProjectFullName(Project Project)
        {
            //  The extension of the project's FullName may differ from the one of its UniqueName;
            //  the UniqueName's extension is applied to the full name.
            string fullNameProject = Project.FullName;
            // With index > 0, a name with no dot, or whose only dot is the first character, counts
            // as having no extension.
            int index = fullNameProject.LastIndexOf('.');
            string sufixProject = index > 0 ? fullNameProject.Substring(index + 1) : "";

            index = Project.UniqueName.LastIndexOf('.');
            string sufixUnique = index > 0 ? Project.UniqueName.Substring(index + 1) : "";

            // Example: FullName "C:\src\App" and UniqueName "App\App.csproj" give "" and "csproj",
            // so the result is "C:\src\App.csproj". When both are non-empty, Replace swaps every
            // occurrence of the old suffix text in the path.
            if (sufixProject != sufixUnique)
            {
                if (sufixProject == "")
                {
                    fullNameProject = fullNameProject + "." + sufixUnique;
                }
                else
                {
                    fullNameProject = fullNameProject.Replace(sufixProject, sufixUnique);
                }
            }

            return fullNameProject;
        }

        /// <summary>
        /// Empty input gives empty output. A name with no extension is taken as a directory and
        /// gets a trailing backslash. Otherwise the last segment is cut from the normalized full
        /// path, so "C:\src\App.sln" becomes "C:\src\".
        /// </summary>
        private string GetPath(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return string.Empty;
            }

            DirectoryInfo info = new DirectoryInfo(filename);

            if (info.Extension.Equals(string.Empty))
            {
                return PathAddSlash(filename);
            }
            else
            {
                return PathAddSlash(info.FullName.Substring(0, info.FullName.Length - info.Name.Length));
            }
        }

        /// <summary>
        /// No null check here. A null path would fail inside DirectoryInfo.
        /// </summary>
        private string GetFileName(string fullpath)
        {
            DirectoryInfo info = new DirectoryInfo(fullpath);

            if (info.Extension.Length == 0)
            {
                return string.Empty;
            }

            return info.Name;
        }
        /// <summary>
        /// Only a backslash counts as a trailing separator.
        /// </summary>
        private string PathAddSlash(string path)
        {
            if (path.EndsWith("\\"))
            {
                return path;
            }
            else
            {
                return path + "\\";
            }
        }
    }

    /// <summary>
    /// A snapshot of the selection context handed to an add-in command. Every value is fixed at
    /// construction except the Parameters dictionary, which callers may fill.
    /// </summary>
    class SolutionExplorerManagerCommandParameters : ICommandParameters
    {
        private Dictionary<string, object> parameters;
        private string commandId;
        private ContextLevels contextLevel;

        private string solutionFolderPath;
        private string selectedItemFullPath;
        private string selectedItemPath;
        private string selectedItemName;
        private string textSelection;
        private IServiceContainer serviceContainer;
        private object selectedItemObj;

        public SolutionExplorerManagerCommandParameters(string commandId,
            ContextLevels contextLevel,
            string solutionFolderPath,
            string selectedItemFullPath,
            string selectedItemPath,
            string selectedItemName,
            string textSelection,
            IServiceContainer serviceContainer,
            object selectedItemObj)
        {
            this.commandId = commandId;
            this.contextLevel = contextLevel;
            this.solutionFolderPath = solutionFolderPath;
            this.selectedItemFullPath = selectedItemFullPath;
            this.selectedItemPath = selectedItemPath;
            this.selectedItemName = selectedItemName;
            this.textSelection = textSelection;
            this.serviceContainer = serviceContainer;
            this.selectedItemObj = selectedItemObj;
        }

        public string CommandID
        {
            get { return commandId; }
        }

        public ContextLevels ContextLevel
        {
            get { return contextLevel; }
        }

        public string SelectedItemPath
        {
            get { return selectedItemPath; }
        }

        public string SolutionFolderPath
        {
            get { return solutionFolderPath; }
        }
        public String SelectedItemFullPath
        {
            get { return selectedItemFullPath; }
        }
        public String SelectedItemName
        {
            get { return selectedItemName; }
        }
        public String TextSelection
        {
            get { return textSelection; }
        }
        public IServiceContainer ServiceContainer
        {
            get { return serviceContainer; }
        }
        public object SelectedItemObj
        {
            get { return selectedItemObj; }
        }

        /// <summary>
        /// Created on first read. The same dictionary is returned on each later read of this
        /// instance.
        /// </summary>
        public Dictionary<string, object> Parameters
        {
            get
            {
                if (parameters == null)
                {
                    parameters = new Dictionary<string, object>();
                }

                return parameters;
            }
        }
    }
}
