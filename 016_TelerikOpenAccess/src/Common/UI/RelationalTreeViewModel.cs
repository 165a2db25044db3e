/*
 * A view model for the relational tree. It holds a MetadataContainer, the selected database items,
 * the filter flags and the loading-status flags, and raises property changes only when a value
 * really changes. A SchemaTreeViewBuilder turns the metadata into root nodes. These are grouped
 * either by schema (sorted by name, with the default schema moved first) or by role.
 * CreateSchemaHierarchy rebuilds them when grouping changes or when the filter command copies the
 * Show flags into the builder. Search, expand-all and collapse-all then walk the resulting
 * MetaItemTreeNode trees. A comparer at the end orders nodes by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.Windows;
using System.Windows.Input;

using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public class RelationalTreeViewModel : ViewModelBase<IRelationalTreeView> 
    {
        /// <summary>
        /// The parameterless form creates a new RelationalTreeView to act as its view.
        /// </summary>
        public RelationalTreeViewModel()
            : this(new RelationalTreeView())
        {
        }

        public RelationalTreeViewModel(IRelationalTreeView view) : base(view)
        {
            // The builder is created once here and is never replaced by this class; the filter
            // flags reach it only through FilterAction and ResetState.
            this.schemaTreeViewBuilder = new SchemaTreeViewBuilder(false, false);            
        }


		/// <summary>
		/// The metadata for the tree view's UI. Required. 
		/// </summary>
		/// <value>The metadata.</value>
        public MetadataContainer Metadata
		{
			get
			{
				return this.metadata;
			}
			set
			{
                // Assigning metadata does not rebuild the tree; the roots change only when
                // CreateSchemaHierarchy runs later.
                if (this.metadata != value)
                {
                    this.metadata = value;
                    this.OnPropertyChanged("Metadata");
                }
			}
        }

		/// <summary>
		/// A reference to the UI elements that have been selected for generation 
		/// </summary>
        public MetadataContainer SelectedDatabaseItems
        {
            get { return this.selectedDatabaseItems; }
            // This property raises no change notification. The value is handed to the builder as
            // SelectedRelationalData on each rebuild.
            set { this.selectedDatabaseItems = value; }
        }

		/// <summary>
		/// Contains the roots for the tree view of the UI - grouped either by schemas 
		/// or by roles. These nodes serve as the roots for the element tree that shows 
		/// tables/views/stored procedures
		/// </summary>
		/// <value>The relational item roots.</value>
        public ObservableCollection<MetaItemTreeNode> RelationalItemRoots
        {
            get { return this.relationalItemRoots; }
            set
            {
                if (this.relationalItemRoots != value)
                {
                    this.relationalItemRoots = value;
                    this.OnPropertyChanged("RelationalItemRoots");
                }
            }
        }

        public const string ShouldGroupBySchemasPropertyName = "ShouldGroupBySchemas";

		/// <summary>
		/// A boolean that signifies where we will be showing the hierarchical tree view, 
        /// grouped by schemas or roles
		/// </summary>
		public bool ShouldGroupBySchemas
        {
			get
			{
				return this.shouldGroupbySchemas; 
			}
			set
			{
                // Setting the same value does nothing. A real change notifies first, then rebuilds
                // the roots with the new grouping.
                if (this.shouldGroupbySchemas != value)
				{
                    this.shouldGroupbySchemas = value;
                    this.OnPropertyChanged(ShouldGroupBySchemasPropertyName);
                    CreateSchemaHierarchy();
				}
			}
        }

        /// <summary>
        /// Used for text searching 
        /// </summary>
        public string SearchText
        {
            get
            {
                return this.searchText;
            }
            set
            {
                // The search runs against the current roots before the change is announced.
                if (this.searchText != value)
                {
                    this.searchText = value;
                    DepthFirstSearch();
                    this.OnPropertyChanged("SearchText");
                }
            }
        }

        public const string ShowTablesPropertyName = "ShowTables";

        public bool ShowTables 
        {
            get
            {
                return this.showTables;
            }
            set
            {
                if (this.showTables != value)
                {
                    // This only stores the flag; the builder sees it when FilterAction or
                    // ResetState copies it across. The same holds for ShowViews and
                    // ShowStoredProcedures.
                    this.showTables = value;
                    this.OnPropertyChanged(ShowTablesPropertyName);
                }
            }
        }

        public const string ShowViewsPropertyName = "ShowViews";
        public bool ShowViews
        {
            get
            {
                return this.showViews;
            }
            set
            {
                if (this.showViews != value)
                {
                    this.showViews = value;
                    this.OnPropertyChanged(ShowViewsPropertyName);
                }
            }
        }

        public const string ShowStoredProceduresPropertyName = "ShowStoredProcedures";
        public bool ShowStoredProcedures
        {
            get
            {
                return this.showStoredProcedures;
            }
            set
            {
                if (this.showStoredProcedures != value)
                {
                    this.showStoredProcedures = value;
                    this.OnPropertyChanged(ShowStoredProceduresPropertyName);
                }
            }
        }

        public bool IsShowStoredProceduresVisible
        {
            get
            {
                return this.isShowStoredProceduresVisible;
            }
            set
            {
                if (this.isShowStoredProceduresVisible != value)
                {
                    this.isShowStoredProceduresVisible = value;
                    this.OnPropertyChanged("IsShowStoredProceduresVisible");
                }
            }
        }

        public bool IsTreeLoadingMessageVisible 
        {
            get
            {
                return this.isTreeLoadingMessageVisible;
            }
            set
            {
                if (this.isTreeLoadingMessageVisible != value)
                {
                    this.isTreeLoadingMessageVisible = value;
                    this.OnPropertyChanged("IsTreeLoadingMessageVisible");
                }
            }
        }

        public Visibility TreeVisibility 
        {
            get
            {
                return this.treeVisibility;
            }
            set
            {
                if (this.treeVisibility != value)
                {
                    this.treeVisibility = value;
                    this.OnPropertyChanged("TreeVisibility");
                }
            }
        }

        public string TreeLoadingMessage 
        {
            get
            {
                return this.treeLoadingMessage;
            }
            set
            {
                if (this.treeLoadingMessage != value)
                {
                    this.treeLoadingMessage = value;
                    this.OnPropertyChanged("TreeLoadingMessage");
                }
            }
        }

        public bool AreItemsLoaded
        {
            get
            {
                return this.areItemsLoaded;
            }
            set
            {
                if (this.areItemsLoaded != value)
                {
                    this.areItemsLoaded = value;
                    this.OnPropertyChanged("AreItemsLoaded");
                }
            }
        }

        public bool IsTreeOnFocus
        {
            get
            {
                return this.isTreeOnFocus;
            }
            set
            {
                if (this.isTreeOnFocus != value)
                {
                    this.isTreeOnFocus = value;
                    this.OnPropertyChanged("IsTreeOnFocus");
                }
            }
        }

        internal SchemaTreeViewBuilder SchemaTreeViewBuilder
        {
            get
            {
                return this.schemaTreeViewBuilder;
            }
        }

        public ICommand FilterCommand
        {
            get
            {
                // The command is created on first access and reused afterwards; it ignores its
                // parameter.
                if (this.filterCommand == null)
                {
                    this.filterCommand = new RelayCommand(o => this.FilterAction());
                }
                return this.filterCommand;
            }
        }

        internal void FilterAction() 
        {
            if (this.schemaTreeViewBuilder == null) 
            {
                return; 
            }

            // The builder must receive all three flags before the rebuild, because
            // CreateSchemaHierarchy builds from the builder's own settings.
            this.schemaTreeViewBuilder.ShowTables = this.ShowTables;
            this.schemaTreeViewBuilder.ShowViews = this.ShowViews;
            this.schemaTreeViewBuilder.ShowStoredProcedures = this.ShowStoredProcedures;            

            this.CreateSchemaHierarchy();
        }

        public ICommand ExpandAllCommand
        {
            get
            {
                if (this.expandAllCommand == null)
                {
                    this.expandAllCommand = new RelayCommand(o => this.ExpandAllAction());
                }
                return this.expandAllCommand;
            }
        }

        public ICommand CollapseAllCommand
        {
            get
            {
                if (this.collapseAllCommand == null)
                {
                    this.collapseAllCommand = new RelayCommand(o => this.CollapseAllAction());
                }
                return this.collapseAllCommand;
            }
        }

        public string ResourceAssemblyName { get; set; }

        public Uri ExpandAllImageUri
        {
            get
            {
                // The URI is rebuilt on every read from the current ResourceAssemblyName.
                return UIHelper.GetUriForAssemblyResource(ResourceAssemblyName, "ModelExplorer_ExpandAll.bmp");
            }
        }

        public Uri CollapseAllImageUri
        {
            get
            {
                return UIHelper.GetUriForAssemblyResource(ResourceAssemblyName, "ModelExplorer_CollapseAll.bmp");
            }
        }

        public void ClearMetadata()
        {
            // With Metadata null, CreateSchemaHierarchy does nothing until new metadata is set.
            this.Metadata = null;
            if (this.RelationalItemRoots != null)
            {
                // The existing collection is emptied in place, so anything bound to it sees the
                // items removed.
                this.RelationalItemRoots.Clear();
            }
        }

        public void RemoveSchemaElements(IEnumerable<string> schemasToRemove)
        {
            if (this.schemaTreeViewBuilder == null || schemasToRemove == null)
            {
                return;
            }

            // The names are copied into a list before being passed, along with the current roots.
            this.schemaTreeViewBuilder.RemoveSchemaElements(schemasToRemove.ToList(), this.RelationalItemRoots);
        }

        /// <summary>
        /// Hides the tree and shows the given message. AreItemsLoaded is cleared;
        /// HideSchemaReadingStatus reverses each of these and also flags the tree for focus.
        /// </summary>
        internal void ShowSchemaReadingStatus(string message)
        {
            this.TreeVisibility = Visibility.Collapsed;
            this.IsTreeLoadingMessageVisible = true;
            this.TreeLoadingMessage = message; 
            this.AreItemsLoaded = false;
        }

        internal void HideSchemaReadingStatus()
        {
            this.TreeVisibility = Visibility.Visible;
            this.IsTreeLoadingMessageVisible = false;
            this.TreeLoadingMessage = string.Empty;
            this.AreItemsLoaded = true;
            this.IsTreeOnFocus = true;
        }

        internal void ExpandAllAction() 
        {
            this.BreadthFirstExpand(true);
        }

        internal void CollapseAllAction() 
        {
            this.BreadthFirstExpand(false);
        }

        internal void CreateSchemaHierarchy()
        {
            // Without metadata there is nothing to build, and the existing roots are left
            // untouched.
            if (this.Metadata == null)
            {
                return;
            }
            if (this.schemaTreeViewBuilder != null)
            {
                // The current selection is handed over before each build, so the new nodes can
                // reflect it.
                this.schemaTreeViewBuilder.SelectedRelationalData = this.SelectedDatabaseItems;

                if (this.ShouldGroupBySchemas)
                {
                    ObservableCollection<MetaItemTreeNode> relationalItems =
                        this.schemaTreeViewBuilder.BuildSchemaNodes(null, this.Metadata, false);
                    // Schema roots are sorted by name, and the node named DefaultSchemaNodeName is
                    // moved to the front.
                    this.RelationalItemRoots = this.GetSortedTreeItems(relationalItems, DefaultSchemaNodeName);
                    // In schema grouping, the selection check runs on each schema's children
                    // rather than on the schema roots themselves.
                    foreach (MetaItemTreeNode root in this.RelationalItemRoots)
                    {
                        foreach (MetaItemTreeNode element in root.Items) 
                        {
                            element.VerifyChildrenSelection(); 
                        }
                    }
                }
                else
                {
                    // In role grouping, the selection check runs on the root nodes directly.
                    this.RelationalItemRoots = this.schemaTreeViewBuilder.BuildRoleNodes(null, this.Metadata);
                    foreach (MetaItemTreeNode node in this.RelationalItemRoots)
                    {
                        node.VerifyChildrenSelection();
                    }
                }
            }         
        }

        /// <summary>
        /// Walks the tree depth-first in preorder. The first node whose name starts with
        /// SearchText, compared after lower-casing both, is selected and its ancestors are
        /// expanded, then the walk stops. An empty or null SearchText matches nothing, and nodes
        /// selected earlier are not deselected here. Example: for roots [dbo with children
        /// Customers and Orders] and the search "ord", the visit order is dbo, Customers, Orders;
        /// Orders is selected and dbo is expanded.
        /// </summary>
        internal void DepthFirstSearch()
        {
            if (this.RelationalItemRoots == null)
            {
                return;
            }

            Stack<MetaItemTreeNode> stack = new Stack<MetaItemTreeNode>();
            this.AddItemsToStack(this.RelationalItemRoots, stack);

            while (stack.Count > 0)
            {
                MetaItemTreeNode item = stack.Pop();
                string name = item.Name;

                var match = !String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(this.SearchText) && name.ToLower().StartsWith(this.SearchText.ToLower());
                if (match)
                {
                    item.IsSelected = true;
                    this.ExpandAncestors(item);
                    break;
                }
                // A popped node's children go on top of the stack, so they are visited before the
                // siblings still waiting; this is what makes the order preorder.
                AddItemsToStack(item.Items, stack);
            }
        }

        private void AddItemsToStack(IList<MetaItemTreeNode> nodeList, Stack<MetaItemTreeNode> stack)
        {
            if (nodeList == null)
            {
                return;
            }

            int total = nodeList.Count;

            // Pushing in reverse means index 0 is popped first. For example, [A, B, C] is pushed
            // as C, B, A, and A comes off first.
            for (int i = total - 1; i > -1; i--)
            {
                stack.Push(nodeList[i]);
            }
        }

        /// <summary>
        /// Sets IsExpanded level by level on every root and on every descendant that has children
        /// of its own. Leaf nodes below the roots are never enqueued, so their state is left as it
        /// was.
        /// </summary>
        internal void BreadthFirstExpand(bool isExpanded) 
        {
            if (this.RelationalItemRoots == null) 
            {
                return; 
            }

            Queue<MetaItemTreeNode> queue = new Queue<MetaItemTreeNode>(); 
            foreach (MetaItemTreeNode node in this.RelationalItemRoots)
            {                
                queue.Enqueue(node);
            }

            while (queue.Count > 0) 
            {
                MetaItemTreeNode current = queue.Dequeue(); 
                current.IsExpanded = isExpanded;

                foreach (MetaItemTreeNode child in current.Items) 
                {
                    if (child.Items.Count > 0) 
                    {
                        queue.Enqueue(child);
                    }
                }
            }
        }               

        internal virtual void ResetState() 
        {
            // Metadata is cleared first, so the grouping change below finds no metadata and does
            // not rebuild.
            this.Metadata = null;
            this.SelectedDatabaseItems = null;
            // A new empty collection replaces the old one. The later SearchText reset therefore
            // searches nothing.
            this.RelationalItemRoots = new ObservableCollection<MetaItemTreeNode>();
            this.ShouldGroupBySchemas = false;
            this.ShowTables = true;
            this.ShowStoredProcedures = true;
            this.IsShowStoredProceduresVisible = true;
            this.ShowViews = true;
            this.AreItemsLoaded = false;
            this.SearchText = string.Empty;
            // The reset leaves the view in its loading state with an empty message.
            this.ShowSchemaReadingStatus(string.Empty);
            this.IsTreeOnFocus = false;

            if (this.schemaTreeViewBuilder != null)
            {
                // The builder's flags are synced with the reset values (all true) so that the next
                // build shows every kind of item.
                this.schemaTreeViewBuilder.ShowTables = this.ShowTables;
                this.schemaTreeViewBuilder.ShowViews = this.ShowViews;
                this.schemaTreeViewBuilder.ShowStoredProcedures = this.ShowStoredProcedures;
            }
        }

        internal void ExpandAncestors(MetaItemTreeNode node)
        {
            if (node == null)
            {
                return;
            }
            // Starting at the node, each step expands the current node's parent and then moves up.
            // The node itself is not expanded; only its ancestors are.
            for (MetaItemTreeNode parent = node; parent.HasParent; parent = parent.Parent)
            {
                parent.Parent.IsExpanded = true;
            }
        }

        /// <summary>
        /// Returns a new collection, or null for null input. The items are sorted with
        /// MetaItemTreeNodeComparer, and the first node named defaultSchemaName is swapped into
        /// position 0. Example: sorted [Alpha, Beta, Default, Zeta] becomes [Default, Beta, Alpha,
        /// Zeta].
        /// </summary>
        internal ObservableCollection<MetaItemTreeNode> GetSortedTreeItems(ObservableCollection<MetaItemTreeNode> treeItems, string defaultSchemaName)
        {
            if (treeItems == null) 
            {
                return null; 
            }

            MetaItemTreeNode[] arrayTreeItems = treeItems.ToArray(); 
            MetaItemTreeNodeComparer comparer = new MetaItemTreeNodeComparer();

            Array.Sort(arrayTreeItems, comparer); 
            int defaultIndex = -1; 
            for (int index = 0; index < arrayTreeItems.Length; index++)
            {
                if (arrayTreeItems[index].Name == defaultSchemaName)
                {
                    defaultIndex = index; 
                    break;
                }
            }
            // An index of 0 means the default schema is already first; -1 means it was not found.
            // In both cases the sorted order is kept.
            if (defaultIndex > 0)
            {
                this.Swap(arrayTreeItems, 0, defaultIndex);
            }

            return new ObservableCollection<MetaItemTreeNode>(arrayTreeItems);
        }

        internal void Swap<T> (T[] array, int firstIndex, int secondIndex)
        {
            // Any null array or out-of-range index makes the swap a no-op.
            if (array == null || firstIndex < 0 || firstIndex >= array.Length || secondIndex < 0 || secondIndex >= array.Length) 
            {
                return;
            }

            T temp = array[firstIndex];
            array[firstIndex] = array[secondIndex];
            array[secondIndex] = temp;
        }

        public const string DefaultSchemaNodeName = "Default";

        private SchemaTreeViewBuilder schemaTreeViewBuilder;        
        private MetadataContainer metadata;
        private MetadataContainer selectedDatabaseItems;
        private ObservableCollection<MetaItemTreeNode> relationalItemRoots;        
        private bool shouldGroupbySchemas;
        private bool showTables = true;
        private bool showViews = true;
        private bool showStoredProcedures = true;
        private bool isShowStoredProceduresVisible = true;        
        private string searchText;
        private bool isTreeLoadingMessageVisible;
        /// <summary>
        /// Starts as Visible, the default value of the Visibility enum.
        /// </summary>
        private Visibility treeVisibility;
        private string treeLoadingMessage;
        private bool areItemsLoaded;
        private bool isTreeOnFocus;
		private ICommand filterCommand;
        private ICommand expandAllCommand;
        private ICommand collapseAllCommand;
    }

    /// <summary>
    /// Orders nodes by Name using string.Compare, which is culture-sensitive. Null nodes sort after
    /// non-null ones, and two nulls compare equal.
    /// </summary>
    internal class MetaItemTreeNodeComparer : IComparer<MetaItemTreeNode> 
    {
        public int Compare(MetaItemTreeNode firstItem, MetaItemTreeNode secondItem)
        {
            if (firstItem != null && secondItem != null)
            {
                return string.Compare(firstItem.Name, secondItem.Name);
            }
            else if (firstItem == null && secondItem != null)
            {
                return 1;
            }
            else if (firstItem != null && secondItem == null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}
