/*
 * Provides the view-model side of a model explorer tree. ModelTreeNodeBase is the base for nodes
 * that wrap an item and carry name, image, check, selection and expansion state with change
 * notifications. It also holds a lazily created command list and a key built from the node's type
 * and full name. ModelTreeViewModel fills its root collection from an IModelTreeViewBuilder and
 * forwards selection and command requests to services taken from the session store. TreeViewState
 * records which nodes are expanded or selected by key and reapplies that to a rebuilt tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Telerik.OpenAccess.Util;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Infrastructure.Utilities;
using System.Collections;


namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Generic tree node over an item of type TItem; children live in Nodes and the parent in
    /// Owner, and both are exposed again as Children and Parent for the keyed walks in
    /// TreeViewState.
    /// </summary>
    public abstract class ModelTreeNodeBase<TItem> : IModelTreeNode
    {
        private string name;
        private bool isSelected;
        private bool isExpanded;
        private bool? isChecked;
        private bool isCheckAllowed;
        private TItem item;
        private Uri imageUri;
        private IModelTreeNode owner;
        private List<IModelTreeNode> nodes;
        private IList<ICommand> commands;

        /// <summary>
        /// GetImageUri is a virtual call made from this constructor, so a subclass override runs
        /// before the subclass's own constructor body and can rely only on what is set by then,
        /// such as Item and Name.
        /// </summary>
        public ModelTreeNodeBase(TItem item, string name)
        {
            this.item = item;
            this.Name = name;
            this.ImageUri = GetImageUri();
            this.nodes = new List<IModelTreeNode>();
        }

        protected abstract Uri GetImageUri();

        /// <summary>
        /// Returning null is allowed, but Commands then calls this again on every read because its
        /// cache stays null.
        /// </summary>
        protected virtual IList<ICommand> CreateCommands()
        {
            return null;
        }

        public virtual void OnDoubleClick()
        {
        }

        public TItem Item
        {
            get { return item; }
        }

        object IModelTreeNode.Item
        {
            get { return Item; }
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }

        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }
            set
            {
                if (this.isExpanded != value)
                {
                    this.isExpanded = value;
                    this.OnPropertyChanged("IsExpanded");
                }
            }
        }

        /// <summary>
        /// Nullable so an indeterminate third check state can be held alongside checked and
        /// unchecked.
        /// </summary>
        public bool? IsChecked
        {
            get { return this.isChecked; }
            set
            {
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }

        public bool IsCheckAllowed
        {
            get { return this.isCheckAllowed; }
            set
            {
                if (this.isCheckAllowed != value)
                {
                    this.isCheckAllowed = value;
                    this.OnPropertyChanged("IsCheckAllowed");
                }
            }
        }

        public Uri ImageUri
        {
            get { return this.imageUri; }
            set
            {
                if (this.imageUri != value)
                {
                    this.imageUri = value;
                    this.OnPropertyChanged("ImageUri");
                }
            }
        }

        public IModelTreeNode Owner
        {
            get { return owner; }
            set
            {
                if (owner != value)
                {
                    owner = value;
                    OnPropertyChanged("Owner");
                }
            }
        }
        public List<IModelTreeNode> Nodes
        {
            get
            {
                return nodes;
            }
        }

        public IList<ICommand> Commands
        {
            get
            {
                if( commands == null)
                    commands = CreateCommands();
                return commands;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local so a handler removed on another thread between the
            // null check and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #region ITreeNodeWithKey implementation
        public System.Collections.IEnumerable Children
        {
            get { return Nodes; }
        }

        public ITreeNodeWithKey Parent
        {
            get { return Owner; }
        }

        /// <summary>
        /// The key pairs the node's runtime type with its full name, so nodes of different classes
        /// with the same name stay distinct. A null or empty name gives no key, and TreeViewState
        /// then skips the node when saving or restoring.
        /// </summary>
        public TreeNodeKey GetKey()
        {
            Type nodeType = GetType();
            string itemName = GetFullName();
            if (nodeType == null || string.IsNullOrEmpty(itemName))
            {
                return null;
            }
            return new TreeNodeKey(nodeType, itemName);
        }
        #endregion

        /// <summary>
        /// Defaults to the display name; a subclass can return a more qualified name so that keys
        /// of same-named nodes differ.
        /// </summary>
        protected virtual string GetFullName()
        {
            return Name;
        }
                
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Root view model of the tree; the selection service and command provider it exposes come from
    /// the session in Initialize, so they are null until then.
    /// </summary>
    public class ModelTreeViewModel : ViewModelBase<IModelTreeView>, ISelectionServiceProvider, ICommandProvider
    {
        private ICommandProvider commandProvider;
        private ISelectionService selectionService;
        public ModelTreeViewModel()
            : this(new ModelTreeView())
        {
        }
        private ObservableCollection<IModelTreeNode> nodes = new ObservableCollection<IModelTreeNode>(); 

        public ModelTreeViewModel(IModelTreeView view)
            : base(view)
        {
        }

        /// <summary>
        /// Rebuilds the roots: the list is cleared first, the services are read under the keys
        /// SelectionService and CommandProvider, and only non-null nodes from the builder are
        /// added. The observable collection raises a change event for the clear and for each add,
        /// so a bound view updates step by step.
        /// </summary>
        public void Initialize(IModelTreeViewBuilder builder, IStoreDataContainer session)
        {
            if (builder == null)
                throw new ArgumentNullException("builder");
            
            this.nodes.Clear();
            this.selectionService = session.GetData<ISelectionService>("SelectionService");
            this.commandProvider = session.GetData<ICommandProvider>("CommandProvider");
            var root = builder.CreateTree(session);

            foreach (var node in root)
            {
                if (node != null)
                    this.nodes.Add(node);
            }
        }


        /// <summary>
        /// Assembly whose resources supply the toolbar images; each image property below builds a
        /// fresh URI from it on every read, so changing it affects later reads.
        /// </summary>
        public string ResourceAssemblyName { get; set; }

        public Uri SearchImageUri
        {
            get
            {
                return UIHelper.GetUriForAssemblyResource(this.ResourceAssemblyName, "ModelExplorer_Search.bmp");
            }
        }
        public Uri ExpandAllImageUri
        {
            get
            {
                return UIHelper.GetUriForAssemblyResource(this.ResourceAssemblyName, "ModelExplorer_ExpandAll.bmp");
            }
        }
        public Uri CollapseAllImageUri
        {
            get
            {
                return UIHelper.GetUriForAssemblyResource(this.ResourceAssemblyName, "ModelExplorer_CollapseAll.bmp");
            }
        }
        public ObservableCollection<IModelTreeNode> Nodes
        {
            get
            {
                return this.nodes;
            }
        }

        /// <summary>
        /// Passes the notification straight on to the view.
        /// </summary>
        internal void OnDocumentWindowChanged()
        {
            this.View.OnDocumentWindowChanged();
        }

        #region ISelectionServiceProvider implementation
        public ISelectionService SelectionService
        {
            get { return this.selectionService;}
        }
        #endregion

        #region ICommandProvider implementation
        /// <summary>
        /// Every member in this region forwards to the session's command provider; without one,
        /// getters return null and setters are ignored.
        /// </summary>
        public IList<ICommand> GetDefaultCommands()
        {
            if (this.commandProvider == null)
                return null;
            return this.commandProvider.GetDefaultCommands();
        }

        public IList<ICommand> GetCommandsForSelection()
        {
            if (this.commandProvider == null)
                return null;
            return this.commandProvider.GetCommandsForSelection();
        }

        public Action BeginEditAction
        {
            get
            {
                if (this.commandProvider == null)
                    return null;
                return this.commandProvider.BeginEditAction;
            }
            set
            {
                if (this.commandProvider != null)
                    this.commandProvider.BeginEditAction = value;
            }
        }

        public Action BringIntoViewAction
        {
            get
            {
                if (this.commandProvider == null)
                    return null;
                return this.commandProvider.BringIntoViewAction;
            }
            set
            {
                if (this.commandProvider != null)
                    this.commandProvider.BringIntoViewAction = value;
            }
        }

        public IEnumerable<object> SelectedItems
        {
            get
            {
                if (this.commandProvider == null)
                    return null;
                return this.commandProvider.SelectedItems;
            }
            set
            {
                if (this.commandProvider != null)
                    this.commandProvider.SelectedItems = value;
            }
        }

        public ICommandWithResult<DeletionResult> DeleteCommand
        {
            get
            {
                if (this.commandProvider == null)
                    return null;
                return this.commandProvider.DeleteCommand;
            }
        }
        #endregion
    }
    #region TreeView state management
    /// <summary>
    /// Saves and restores tree expansion and selection across a rebuild, matching new node objects
    /// to the old ones through TreeNodeKey instead of by reference.
    /// </summary>
    class TreeViewState
    {
        /// <summary>
        /// Walks the whole tree breadth-first, including children of collapsed nodes, and records
        /// only nodes that are expanded or selected and have a key. When two nodes give equal keys,
        /// the one visited later overwrites the earlier entry. A null collection yields an empty
        /// state.
        /// </summary>
        public static TreeViewState GetState(IEnumerable nodes)
        {
            var result = new TreeViewState();
            if (nodes != null)
            {
                var nodesToProcess = new Queue<ITreeNodeWithKey>();
                // OfType skips items that are not ITreeNodeWithKey instead of throwing on the
                // cast.
                foreach (ITreeNodeWithKey node in nodes.OfType<ITreeNodeWithKey>())
                {
                    nodesToProcess.Enqueue(node);
                }
                while (nodesToProcess.Count > 0)
                {
                    ITreeNodeWithKey node = nodesToProcess.Dequeue();
                    if (node.IsExpanded || node.IsSelected)
                    {
                        TreeNodeState nodeState = new TreeNodeState(node.IsExpanded, node.IsSelected);
                        TreeNodeKey key = node.GetKey();
                        if (key != null)
                        {
                            result.stateIndex[key] = nodeState;
                        }
                    }
                    // Enqueue children of current node
                    if (node.Children != null)
                    {
                        foreach (ITreeNodeWithKey child in node.Children.OfType<ITreeNodeWithKey>())
                        {
                            nodesToProcess.Enqueue(child);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Does nothing when there is nothing to apply. Each matching entry is removed as it is
        /// applied, so the state is used up and the walk stops once it is empty. For example, with
        /// two saved entries found at the first and third nodes visited, the loop ends after the
        /// third node. Nodes without an entry are left untouched, and nothing is ever collapsed or
        /// deselected.
        /// </summary>
        public static void SetState(IEnumerable nodes, TreeViewState state)
        {
            if (nodes != null && state != null && state.stateIndex.Keys.Count > 0)
            {
                var nodesToProcess = new Queue<ITreeNodeWithKey>();
                foreach (ITreeNodeWithKey node in nodes.OfType<ITreeNodeWithKey>())
                {
                    nodesToProcess.Enqueue(node);
                }
                while (nodesToProcess.Count > 0 && state.stateIndex.Count > 0)
                {
                    ITreeNodeWithKey node = nodesToProcess.Dequeue();
                    TreeNodeState nodeState = null;
                    TreeNodeKey key = node.GetKey();
                    if (key != null && state.stateIndex.TryGetValue(key, out nodeState))
                    {
                        // Expanding the ancestors too keeps a restored node reachable even when
                        // its parent was not saved as expanded.
                        if (nodeState.Expanded)
                        {
                            ExpandWholePath(node);
                        }
                        if (nodeState.Selected)
                        {
                            node.IsSelected = true;
                        }
                        state.stateIndex.Remove(key);
                    }
                    if (node.Children != null)
                    {
                        foreach (ITreeNodeWithKey child in node.Children.OfType<ITreeNodeWithKey>())
                        {
                            nodesToProcess.Enqueue(child);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets IsExpanded on the node itself and on every ancestor, following Parent until it is
        /// null.
        /// </summary>
        private static void ExpandWholePath(ITreeNodeWithKey node)
        {
            for (; node != null; node = node.Parent)
            {
                node.IsExpanded = true;
            }
        }

        /// <summary>
        /// Holds entries only for nodes that were expanded or selected; SetState removes each entry
        /// it applies.
        /// </summary>
        Dictionary<TreeNodeKey, TreeNodeState> stateIndex = new Dictionary<TreeNodeKey, TreeNodeState>();
    }

    /// <summary>
    /// Expansion and selection flags recorded for one node.
    /// </summary>
    class TreeNodeState
    {
        public TreeNodeState(bool expanded, bool selected)
        {
            this.Expanded = expanded;
            this.Selected = selected;
        }
        public bool Expanded { get; set; }
        public bool Selected { get; set; }
    }
    #endregion
}
