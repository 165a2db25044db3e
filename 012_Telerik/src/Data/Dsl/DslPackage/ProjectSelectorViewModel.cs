/*
 * Builds a tree of ProjectSelectorHierarchyItem nodes from the Visual Studio solution and tracks
 * which node the user picks. SetSelectorData must be called first. It stores the project and mode,
 * takes the DTE object from the service locator, remembers the value to preselect and calls
 * LoadElements. LoadElements goes from the solution to LoadProject for each project, and then
 * recursively through LoadItems. Any node whose VsItem is the same reference as the original value
 * is marked selected. Selection comes in through ItemSelectedCommand, which stores the node and
 * calls the UpdateIsValidState hook that subclasses override.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Linq;
using System.Windows.Input;
using EnvDTE;
using si = System.IO;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.Data.Dsl.DslPackage
{
    using Properties = EnvDTE.Properties;
    public partial class ProjectSelectorViewModel : ViewModelBase<IProjectSelectorView>
    {
        #region Private fields

        private DTE dte;
        private EnvDTE.Project currentSelectedProject;
        private ProjectSelectorMode mode;
        private object originalSelection;
        private bool isItemValid;
        private Type valueType;
        private ProjectSelectorHierarchyItem selectedItem;
        private List<ProjectSelectorHierarchyItem> solutionHierarchy;
        private ICommand itemSelectedCommand;
        /// <summary>
        /// Icon cache keyed by file extension, or by "folder" for every folder, so each kind is
        /// fetched from the system once.
        /// </summary>
        private Dictionary<string, ImageSource> imageSources;

        #endregion

        public ProjectSelectorViewModel() : this(new ProjectSelectorView()) { }

        /// <summary>
        /// The dictionary and the hierarchy list are created here, because LoadElements clears the
        /// list and GetImageIndex reads the cache without checking for null.
        /// </summary>
        public ProjectSelectorViewModel(IProjectSelectorView view)
            : base(view)
        {
            imageSources = new Dictionary<string, ImageSource>();
            SolutionHierarchy = new List<ProjectSelectorHierarchyItem>();
        }

        /// <summary>
        /// This call provides a way to get data from this dialog
        /// 
        /// Call this method before showing the dialog
        /// </summary>
        /// <param name="currentValue">This is a way to specify the default selection</param>
        /// <param name="valueType">Not currently used</param>
        /// <param name="currentSelectedProject"></param>
        /// <param name="mode"></param>
        public void SetSelectorData(object currentValue, Type valueType, EnvDTE.Project currentSelectedProject, ProjectSelectorMode mode)
        {
            this.currentSelectedProject = currentSelectedProject;
            this.Mode = mode;
            Initialize(currentValue, valueType);
        }

        /// <summary>
        /// Dte must be set before LoadElements, which reads the solution from it.
        /// </summary>
        private void Initialize(object currentValue, Type valueType)
        {
            Dte = VS.Data.Design.ServiceLocator.DTEObject;
            this.valueType = valueType;

            originalSelection = currentValue;

            LoadElements();
        }

        internal void IsValidTarget(ProjectSelectorHierarchyItem hierarchyItem)
        {
            var isValid = false;
            try
            {
                isValid = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clears and refills the tree. Every project in Solution.Projects is loaded without
        /// filtering. Any exception is shown in a message box instead of being thrown further.
        /// </summary>
        internal virtual void LoadElements()
        {
            try
            {
                solutionHierarchy.Clear();

                var solutionName = Dte.Solution.Properties.Item("Name").Value.ToString();
                var solutionItem = new ProjectSelectorHierarchyItem(solutionName);
                solutionItem.Icon = GetImageIndex(Dte.Solution.FullName, false);
                solutionItem.VsItem = Dte.Solution;

                solutionHierarchy.Add(solutionItem);
                IsValidTarget(solutionItem);

                foreach (Project project in Dte.Solution.Projects)
                {
                    LoadProject(project, solutionItem);
                }
            }
            catch (Exception exception)
            {
                ShowError(exception);
            }
        }

        /// <summary>
        /// A null exception is ignored, so callers can pass one unconditionally.
        /// </summary>
        protected void ShowError(Exception exception)
        {
            if (exception == null)
            {
                return;
            }

            MessageBox.Show(exception.Message, "An error has occured", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Unlike the filtered subclass, every ProjectItem becomes a node, files included. Nested
        /// projects are routed to LoadProject, and each item's children are loaded recursively.
        /// </summary>
        internal virtual void LoadItems(ProjectItems projectItems, ProjectSelectorHierarchyItem parent)
        {
            if (projectItems != null)
            {
                foreach (ProjectItem projectItem in projectItems)
                {
                    if (projectItem.Object is Project)
                    {
                        LoadProject((Project)projectItem.Object, parent);
                    }
                    else
                    {
                        var item = new ProjectSelectorHierarchyItem(projectItem.Name);
                        item.Parent = parent;
                        item.VsItem = projectItem;
                        SetIconIndexes(projectItem, item);

                        // The comparison is by reference, because originalSelection is typed
                        // object: only the same instance counts as a match.
                        if (projectItem == originalSelection)
                        {
                            item.IsSelected = true;
                        }

                        IsValidTarget(item);
                        LoadItems(projectItem.ProjectItems, item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns without a change when either argument is null. The icon comes from the item's
        /// first file name, with folders detected by comparing Kind with the physical-folder GUID.
        /// </summary>
        internal void SetIconIndexes(ProjectItem projectItem, ProjectSelectorHierarchyItem item)
        {
            if (projectItem == null || item == null)
            {
                return;
            }
            const string physicalFolder = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";
            var isFolder = projectItem.Kind.ToString().Equals(physicalFolder);
            item.Icon = GetImageIndex(projectItem.FileNames[0], isFolder);
        }

        /// <summary>
        /// Adds a project node and, for VSLangProj projects, a "ReferencesNode" child holding one
        /// node per reference, before loading the project's items.
        /// </summary>
        internal virtual void LoadProject(Project project, ProjectSelectorHierarchyItem parent)
        {
            var projectItem = new ProjectSelectorHierarchyItem(project.Name);
            projectItem.Parent = parent;
            projectItem.Icon = GetImageIndex(project.UniqueName, false);
            if (project.Object is EnvDTE80.SolutionFolder)
            {
                //The foldr is already physical in nature and attaching the VSProject is too much 
                projectItem.VsItem = project.Object;
            }
            else
            {
                projectItem.VsItem = project;
            }

            if (projectItem.VsItem == originalSelection)
            {
                projectItem.IsSelected = true;
            }

            IsValidTarget(projectItem);

            if (project.Object is VSLangProj.VSProject)
            {
                var reference = new ProjectSelectorHierarchyItem("ReferencesNode");
                reference.Parent = projectItem;
                IsValidTarget(reference);

                foreach (VSLangProj.Reference projectRef in ((VSLangProj.VSProject)project.Object).References)
                {
                    var itemRef = new ProjectSelectorHierarchyItem(projectRef.Name);
                    itemRef.Parent = reference;
                    itemRef.VsItem = projectRef;
                    IsValidTarget(itemRef);
                }
            }

            LoadItems(project.ProjectItems, projectItem);
        }

        public object SelectedTarget
        {
            get
            {
                if (SelectedItem != null)
                {
                    return SelectedItem.VsItem;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// For example, a path "App.csproj" gives the key ".csproj", and every folder shares
        /// "folder". Only non-null images are cached, so a failed lookup is tried again on the next
        /// call, and null is returned meanwhile.
        /// </summary>
        internal ImageSource GetImageIndex(string path, bool isFolder)
        {
            var key = isFolder ? "folder" : si.Path.GetExtension(path);

            if (imageSources.Keys.Contains(key))
            {
                return imageSources[key];
            }

            var icon = isFolder ? Telerik.VS.Data.Design.GuiUtil.GetSystemFolderIcon(path) : Telerik.VS.Data.Design.GuiUtil.GetSystemFileIcon(path);
            var img = icon.GetImageSourceFromIcon();
            if (img != null)
            {
                imageSources[key] = img;
                return img;
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the property exists and its value is non-null and not an empty
        /// string.
        /// </summary>
        public static bool HasProperty(Properties properties, string name)
        {
            try
            {
                return (properties.Item(name) != null && properties.Item(name).Value != null && !string.IsNullOrEmpty(properties.Item(name).Value.ToString()));

            }
            catch
            {
                // the properties may throw exceptions on get.
                // interpret an exception as not having the property being queried for.
                return false;
            }
        }

        protected virtual void UpdateIsValidState()
        {
        }

        /// <summary>
        /// Stores the node first, so UpdateIsValidState reads the new SelectedItem. An argument
        /// that is not a hierarchy item clears the selection.
        /// </summary>
        protected virtual void ItemSelectedAction(object selectedItem)
        {
            SelectedItem = selectedItem as ProjectSelectorHierarchyItem;
            UpdateIsValidState();
        }

        internal ProjectSelectorMode Mode
        {
            get
            {
                return mode;
            }

            set
            {
                mode = value;
            }
        }

        public DTE Dte
        {
            get
            {
                return dte;
            }

            set
            {
                dte = value;
            }
        }

        public object OriginalSelection
        {
            get
            {
                return originalSelection;
            }
        }

        public Project CurrentSelectedProject
        {
            get
            {
                return currentSelectedProject;
            }
        }

        /// <summary>
        /// PropertyChanged is raised only when a different node is assigned.
        /// </summary>
        public ProjectSelectorHierarchyItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        public List<ProjectSelectorHierarchyItem> SolutionHierarchy
        {
            get { return solutionHierarchy; }
            set
            {
                if (solutionHierarchy != value)
                {
                    solutionHierarchy = value;
                    OnPropertyChanged("SolutionHierarchy");
                }
            }
        }

        public bool IsItemValid
        {
            get { return isItemValid; }
            set
            {
                if (isItemValid != value)
                {
                    isItemValid = value;
                    OnPropertyChanged("IsItemValid");
                }
            }
        }

        /// <summary>
        /// Created on first access; the command parameter is passed on unchanged as the newly
        /// selected item.
        /// </summary>
        public ICommand ItemSelectedCommand
        {
            get
            {
                if (itemSelectedCommand == null)
                {
                    itemSelectedCommand = new RelayCommand(o => ItemSelectedAction(o));
                }
                return itemSelectedCommand;
            }
        }
    }
}
