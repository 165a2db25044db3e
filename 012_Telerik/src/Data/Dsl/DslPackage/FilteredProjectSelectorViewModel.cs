/*
 * Lets the user pick a C# or VB project, or a physical folder inside one, as an output target, and
 * can create new folders on the way. LoadElements builds the tree from the DTE solution through
 * LoadProject and LoadItems, keeping only projects and physical folders. Each selection change
 * runs ItemSelectedAction. It first commits a pending new folder to Visual Studio, then lets the
 * base class store the node, which calls UpdateIsValidState to record the chosen project or
 * folder. CalculatePaths must run after a valid selection: it turns that choice into OutputPath,
 * FolderPath and DeploymentProject.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using EnvDTE;
using EnvDTE80;
using si = System.IO;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.VS.Data.Design;
using VSLangProj;

namespace Telerik.Data.Dsl.DslPackage
{
    public partial class FilteredProjectSelectorViewModel : ProjectSelectorViewModel
    {
        #region Fields

        /// <summary>
        /// Kind GUIDs compared with string.Equals against Project.Kind and ProjectItem.Kind; the
        /// comparison is ordinal and case-sensitive, so a Kind string in a different letter case
        /// would not match.
        /// </summary>
        public const string CSharpProject = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        public const string VBNetProject = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";
        public const string PhysicalFolder = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";

        /// <summary>
        /// Set only by CalculatePaths; empty or null until it runs.
        /// </summary>
        private string folderPath;
        private Project selectedProject;
        private string outputPath;
        private string deploymentProject;
        /// <summary>
        /// Written by UpdateIsValidState and read by CalculatePaths to decide whether
        /// selectedProject or selectedSolutionFolder holds the target.
        /// </summary>
        private SelectedItemType selectedItemType;
        /// <summary>
        /// Holds a physical-folder ProjectItem, despite the field name; it is used only when
        /// selectedItemType is Folder.
        /// </summary>
        private ProjectItem selectedSolutionFolder;
        #endregion

        public FilteredProjectSelectorViewModel() : this(new ProjectSelectorView()) { }

        public FilteredProjectSelectorViewModel(IProjectSelectorView view)
            : base(view)
        {
        }

        #region Public Properties

        public string FolderPath
        {
            get { return folderPath; }
        }

        public string OutputPath
        {
            get { return outputPath; }
        }
        public string DeploymentProject
        {
            get { return deploymentProject; }
        }

        public SelectedItemType SelectionResultType
        {
            get { return selectedItemType; }
        }

        public Project SelectedProject
        {
            get { return selectedProject; }
        }

        public ProjectItem SelectedSolutionFolder
        {
            get { return selectedSolutionFolder; }
        }
        #endregion

        #region Internal Properteis

        /// <summary>
        /// Writable counterpart of SelectionResultType; both use the same field, so setting one
        /// changes what the other returns.
        /// </summary>
        internal SelectedItemType SelectedItemType
        {
            get { return selectedItemType; }
            set { selectedItemType = value; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Adds an uncommitted "NewFolder…" node under a project node or a physical-folder node;
        /// any other node, or null, is ignored. No Visual Studio folder is created here: the node
        /// has no VsItem until ItemSelectedAction commits it through CreateProjectItemForNewFolder,
        /// once selection leaves it.
        /// </summary>
        public void AddNewProjectFolder(ProjectSelectorHierarchyItem item)
        {
            if (item == null)
            {
                return;
            }

            // The unique name is checked against the DTE children of the parent, so it cannot
            // clash with an existing folder or file there.
            ProjectSelectorHierarchyItem newItem = null;
            if (item.VsItem is Project)
            {
                var project = item.VsItem as Project;
                string name = GenerateUniqueName(project.ProjectItems);
                newItem = new ProjectSelectorHierarchyItem(name);
                newItem.Parent = item;
            }
            else if (item.VsItem is ProjectItem)
            {
                var projectItem = item.VsItem as ProjectItem;
                if (string.Equals(PhysicalFolder, projectItem.Kind))
                {
                    string name = GenerateUniqueName(projectItem.ProjectItems);
                    newItem = new ProjectSelectorHierarchyItem(name);
                    newItem.Parent = item;
                }
            }

            if (newItem != null)
            {
                // Expanding the parent and selecting the new node makes it visible. IsReadOnly =
                // false leaves it editable so the user can rename it before it is committed.
                item.IsExpanded = true;
                newItem.IsSelected = true;
                newItem.IsReadOnly = false;
                // A folder icon is looked up under the shared "folder" cache key, so the empty
                // path is only used if no folder icon has been cached yet.
                newItem.Icon = GetImageIndex(string.Empty, true);
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Unlike the base version, it builds nodes only for nested projects and physical folders,
        /// so files and other items never show in the tree. It recurses into each folder's
        /// children.
        /// </summary>
        internal override void LoadItems(ProjectItems projectItems, ProjectSelectorHierarchyItem parent)
        {
            if (projectItems != null)
            {
                foreach (ProjectItem projectItem in projectItems)
                {
                    // A ProjectItem whose Object is a Project is a nested project, for example one
                    // inside a solution folder. It gets a full project node instead of an item
                    // node.
                    if (projectItem.Object is Project)
                    {
                        LoadProject((Project)projectItem.Object, parent);
                    }
                    else if (string.Equals(PhysicalFolder, projectItem.Kind))
                    {
                        // Parent is set before VsItem, icon and selection, matching the order used
                        // by the base class.
                        var item = new ProjectSelectorHierarchyItem(projectItem.Name);
                        item.Parent = parent;
                        SetIconIndexes(projectItem, item);
                        item.VsItem = projectItem;

                        //Load element
                        if (projectItem == OriginalSelection)
                        {
                            item.IsSelected = true;
                        }

                        IsValidTarget(item);
                        // The recursion runs after this node is configured, so children attach
                        // under a finished parent.
                        LoadItems(projectItem.ProjectItems, item);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the base LoadProject but leaves out the References subtree, because references
        /// are not valid output targets here.
        /// </summary>
        internal override void LoadProject(Project project, ProjectSelectorHierarchyItem parent)
        {
            var projectItem = new ProjectSelectorHierarchyItem(project.Name);
            projectItem.Parent = parent;
            projectItem.Icon = GetImageIndex(project.UniqueName, false);
            // For a solution folder, VsItem holds the SolutionFolder object, not the Project.
            // UpdateIsValidState therefore sees neither a Project nor a ProjectItem and marks it
            // invalid.
            if (project.Object is EnvDTE80.SolutionFolder)
            {
                //The foldr is already physical in nature and attaching the VSProject is too much 
                projectItem.VsItem = project.Object;
            }
            else
            {
                projectItem.VsItem = project;
            }

            // Reference comparison with the value passed to SetSelectorData; a match preselects
            // this node.
            if (projectItem.VsItem == OriginalSelection)
            {
                projectItem.IsSelected = true;
            }

            IsValidTarget(projectItem);
            // Children are loaded through the overridden LoadItems, so the folder-only filter
            // applies all the way down.
            LoadItems(project.ProjectItems, projectItem);
        }

        /// <summary>
        /// Rebuilds the whole tree from scratch. Clearing first means calling it again does not
        /// duplicate nodes. Any failure, such as a missing solution "Name" property, is shown in a
        /// message box and leaves whatever part of the tree was built.
        /// </summary>
        internal override void LoadElements()
        {
            try
            {
                //Create SolutionItem
                SolutionHierarchy.Clear();

                //Add item
                var solutionName = Dte.Solution.Properties.Item("Name").Value.ToString();
                // The solution node is the single root; every project node becomes its descendant.
                var solutionItem = new ProjectSelectorHierarchyItem(solutionName);
                solutionItem.Icon = GetImageIndex(Dte.Solution.FullName, false);
                solutionItem.VsItem = Dte.Solution;

                SolutionHierarchy.Add(solutionItem);
                IsValidTarget(solutionItem);

                var solExtension = Path.GetExtension(Dte.Solution.FileName);

                // In Default mode only CurrentSelectedProject is shown, which requires
                // SetSelectorData to have supplied it. Other modes list the top-level C# and VB
                // projects.
                if (this.Mode == ProjectSelectorMode.Default)
                {
                    LoadProject(CurrentSelectedProject, solutionItem);
                }
                else
                {
                    // Only direct members of Solution.Projects are checked. A project nested
                    // inside a solution folder appears here as a solution-folder entry with a
                    // different Kind, so it is not loaded.
                    foreach (Project project in Dte.Solution.Projects)
                    {
                        //Filter by default just C# or VB
                        if (string.Equals(CSharpProject, project.Kind) || string.Equals(VBNetProject, project.Kind))
                        {
                            LoadProject(project, solutionItem);
                        }
                    }
                }

                // Expanding the root after loading shows the first level of projects at once.
                solutionItem.IsExpanded = true;
            }
            catch (Exception exception)
            {
                ShowError(exception);
            }
        }

        /// <summary>
        /// Turns the current selection into paths. For a project, both OutputPath and the base of
        /// FolderPath are the project's directory. For a folder, OutputPath is the folder's first
        /// file name and the base is the containing project's directory. If neither type is
        /// selected, both paths become the result for empty strings and DeploymentProject keeps its
        /// old value.
        /// </summary>
        internal void CalculatePaths()
        {
            string relativePath = string.Empty;
            string finalOutputPath = string.Empty;

            if (SelectedItemType.Project == SelectionResultType)
            {
                var projectPath = SelectedProject.FullName;
                // Cuts the path at its last backslash to drop the project file name, e.g.
                // "C:\src\App\App.csproj" gives "C:\src\App". A FullName with no backslash gives
                // index -1, and Remove throws ArgumentOutOfRangeException.
                finalOutputPath = projectPath.Remove(projectPath.LastIndexOf("\\"));
                relativePath = finalOutputPath;
                deploymentProject = SelectedProject.Name;

            }
            else if (SelectedItemType.Folder == SelectionResultType)
            {
                // FileNames is 1-based in DTE for many item types; index 0 is passed as written.
                finalOutputPath = SelectedSolutionFolder.FileNames[0];
                var projectPath = SelectedSolutionFolder.ContainingProject.FullName;
                relativePath = projectPath.Remove(projectPath.LastIndexOf("\\"));
                deploymentProject = SelectedSolutionFolder.ContainingProject.Name;
            }

            // Both path fields are written together here, so FolderPath and OutputPath always come
            // from the same selection.
            this.outputPath = finalOutputPath;
            // Both arguments are the same directory in the project case. In the folder case they
            // run from the project directory to the folder path.
            this.folderPath = PathHelper.RelativePathTo(relativePath, finalOutputPath);
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Runs after each selection change. It accepts a Project node or a physical-folder
        /// ProjectItem node, and records which one it is for CalculatePaths.
        /// </summary>
        protected override void UpdateIsValidState()
        {
            if (SelectedItem == null) { return; }

            var item = SelectedItem.VsItem;
            // Solution and SolutionFolder nodes reach the else branch and are rejected, because
            // they are neither Project nor ProjectItem.
            if (item is Project)
            {
                IsItemValid = true;
                this.selectedProject = item as Project;
                this.SelectedItemType = SelectedItemType.Project;
            }
            else if (item is ProjectItem)
            {
                var projectItem = item as ProjectItem;
                // A ProjectItem that is not a physical folder leaves IsItemValid and the stored
                // target as they were.
                if (string.Equals(PhysicalFolder, projectItem.Kind))
                {
                    IsItemValid = true;
                    this.selectedSolutionFolder = item as ProjectItem;
                    this.SelectedItemType = SelectedItemType.Folder;
                }
            }
            else
            {
                IsItemValid = false;
            }
        }

        /// <summary>
        /// Runs when the tree selection changes, while SelectedItem still points at the node being
        /// left. Committing the edited new folder first is what gives that node its VsItem before
        /// the base class replaces SelectedItem.
        /// </summary>
        protected override void ItemSelectedAction(object newSelectedItem)
        {
            // Marking the node read-only before creating the folder stops further renames after
            // the name has been used.
            if (SelectedItem != null && SelectedItem.IsEditable)
            {
                SelectedItem.IsReadOnly = true;
                CreateProjectItemForNewFolder(SelectedItem);
            }

            base.ItemSelectedAction(newSelectedItem);
        }

        /// <summary>
        /// Creates the real Visual Studio folder for a node added by AddNewProjectFolder, under its
        /// parent's Project or ProjectItem. A root node, with no parent, is skipped.
        /// </summary>
        private void CreateProjectItemForNewFolder(ProjectSelectorHierarchyItem item)
        {
            // Returns early for the solution root; only nodes with a parent can host a folder.
            if (item.Parent == null)
            {
                return;
            }

            ProjectItem added = null;
            string name = item.Name;

            try
            {
                // The parent is anything that is not a Project is cast to ProjectItem;
                // AddNewProjectFolder only attaches new nodes under projects and physical folders.
                object parent = item.Parent.VsItem;
                if (parent is Project)
                {
                    var project = parent as Project;
                    // The node's current Name is used, so a rename the user made before leaving
                    // the node becomes the folder name.
                    added = project.ProjectItems.AddFolder(name, PhysicalFolder);
                }
                else
                {
                    var parentItem = parent as ProjectItem;
                    added = parentItem.ProjectItems.AddFolder(name, PhysicalFolder);
                }
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                ShowError(exception);
            }
            // After a COMException, added is null: VsItem becomes null and SetIconIndexes returns
            // at once on the null item.
            item.VsItem = added;
            SetIconIndexes(added, item);
        }

        /// <summary>
        /// Starts from "NewFolder" and, on each name clash, appends the counter and rescans from
        /// the first item. For example, if "NewFolder" exists but "NewFolder1" does not, the result
        /// is "NewFolder1". With no children the loop does not run and "NewFolder" is returned.
        /// </summary>
        private string GenerateUniqueName(ProjectItems items)
        {
            string folderName = "NewFolder";
            int count = 1;
            // DTE ProjectItems is 1-based, so the loop runs from 1 to Count inclusive.
            for (int i = 1; i <= items.Count; i++)
            {
                var item = items.Item(i);
                if (item.Name.Equals(folderName))
                {
                    if (folderName.EndsWith(count.ToString()))
                    {
                        count++;
                        folderName += count;
                    }
                    else
                    {
                        folderName += count.ToString();
                        count++;
                    }
                    // Setting i to 0 makes the loop's i++ restart at 1, so the changed name is
                    // checked against every item again.
                    i = 0;
                }
            }
            return folderName;
        }
        #endregion


    }
}
