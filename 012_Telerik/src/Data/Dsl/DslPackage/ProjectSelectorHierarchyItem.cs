using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Which part of the solution the project selector shows: the whole solution or the current project only.
    /// </summary>
    public enum ProjectSelectorMode
    {
        Default,
        CurrentProject
    }

    /// <summary>
    /// What the user picked in the filtered project selector.
    /// </summary>
    public enum SelectedItemType
    {
        None,
        Project,
        Folder
    }

    /// <summary>
    /// A node of the project selector's tree: the solution, a project, a folder or a file. Setting
    /// Parent puts the node under its parent; a node that is not read-only is a new folder the
    /// user is naming.
    /// </summary>
    public class ProjectSelectorHierarchyItem : INotifyPropertyChanged
    {
        private readonly ObservableCollection<ProjectSelectorHierarchyItem> items = new ObservableCollection<ProjectSelectorHierarchyItem>();
        private ProjectSelectorHierarchyItem parent;
        private string name;
        private bool isSelected;
        private bool isExpanded;
        private bool isReadOnly = true;

        public ProjectSelectorHierarchyItem(string name)
        {
            this.name = name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; this.OnPropertyChanged("Name"); }
        }

        public object VsItem { get; set; }

        public ImageSource Icon { get; set; }

        public ObservableCollection<ProjectSelectorHierarchyItem> Items
        {
            get { return this.items; }
        }

        public ProjectSelectorHierarchyItem Parent
        {
            get { return this.parent; }
            set
            {
                if (this.parent != null)
                {
                    this.parent.items.Remove(this);
                }
                this.parent = value;
                if (value != null)
                {
                    value.items.Add(this);
                }
            }
        }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set { this.isSelected = value; this.OnPropertyChanged("IsSelected"); }
        }

        public bool IsExpanded
        {
            get { return this.isExpanded; }
            set { this.isExpanded = value; this.OnPropertyChanged("IsExpanded"); }
        }

        public bool IsReadOnly
        {
            get { return this.isReadOnly; }
            set { this.isReadOnly = value; this.OnPropertyChanged("IsReadOnly"); this.OnPropertyChanged("IsEditable"); }
        }

        public bool IsEditable
        {
            get { return !this.isReadOnly; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
