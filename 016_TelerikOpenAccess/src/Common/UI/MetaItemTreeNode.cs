/*
 * Wraps a MetaItem as a node of a bindable tree and raises PropertyChanged when its expansion,
 * selection, icon or check state changes. AddChild links nodes by setting the child's Parent and
 * appending it to Items. Setting IsChecked pushes the new value down through every descendant,
 * then asks the parent to recompute its own state from its children, which can climb further up
 * the tree. The displayed icon follows the check state once SetIconUri or SetIconUris has supplied
 * URIs.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Common.UI
{
    public abstract class MetaItemTreeNode : INotifyPropertyChanged
    {
        public MetaItem MetaItem { get; set; }

        private Uri checkedItemIconUri;
        private Uri uncheckedItemIconUri;

        public MetaItemTreeNode()
        {
        }

        /// <summary>
        /// Tables that use default mapping get a suffix on their display name; for example, an item
        /// named "Orders" becomes "Orders (Default Mapped)".
        /// </summary>
        protected MetaItemTreeNode(MetaItem item)
        {
            MetaItem = item;
            if ((item is MetaTable) && item.UseDefaultMapping)
            {
                this.Name = item.Name + " (Default Mapped)";
            }
            else
            {
               this.Name = item.Name;
            }
        }

        /// <summary>
        /// Empty hooks for derived nodes to override; nothing in this class calls them.
        /// </summary>
        public virtual void Select()
        {
        }

        public virtual void Deselect()
        {
        }

        private string name = null;
        public string Name
        {
            get
            {
                // Falls back to the item's name when no name was set, or when it was set to null
                // or empty, and caches that fallback in the field.
                if (string.IsNullOrEmpty(name) && MetaItem != null)
                {
                    name = this.MetaItem.Name;
                }
                return name;
            }
            set
            {
                name = value;
            }
        }

        bool isChecked = false;

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // The public setter updates in both directions: descendants receive the value and
                // the parent re-verifies.
                UpdateCheckStatus(value, true, true);
            }
        }

        MetaItemTreeNode parent = null;

        public MetaItemTreeNode Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }

        public bool HasParent
        {
            get
            {
                return !(this.Parent == null);
            }
        }

        ObservableCollection<MetaItemTreeNode> items = null;
        public ObservableCollection<MetaItemTreeNode> Items
        {
            get
            {
                // Created on first read, so Items is not null unless a caller assigns null through
                // the setter.
                if (items == null)
                {
                    items = new ObservableCollection<MetaItemTreeNode>();
                }
                return items;
            }
            set
            {
                items = value;
            }
        }

        bool isExpanded = false;
        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        bool isSelected = false;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        Uri imageUri;
        public Uri ImageUri
        {
            get
            {
                return imageUri;
            }
            set
            {
                if (imageUri != value)
                {
                    imageUri = value;
                    OnPropertyChanged("ImageUri");
                }
            }
        }

        /// <summary>
        /// Null children are ignored. Parent is set before the Add, so CollectionChanged handlers
        /// on Items already see a linked child.
        /// </summary>
        public void AddChild(MetaItemTreeNode child)
        {
            if (child != null)
            {
                child.Parent = this;
                this.Items.Add(child);
            }
        }

        /// <summary>
        /// A node counts as checked when at least one child is checked; for example, unchecking its
        /// last checked child unchecks it. Children are not pushed to here, so siblings keep their
        /// own states.
        /// </summary>
        public void VerifyChildrenSelection()
        {
            bool hasCheckedChild = false;
            foreach (MetaItemTreeNode child in Items)
            {
                if (child.IsChecked)
                {
                    hasCheckedChild = true;
                    break;
                }
            }

            if (hasCheckedChild && Items.Count > 0)
            {
                UpdateCheckStatus(true, true, false);
            }
            else
            {
                if (isChecked)
                {
                    UpdateCheckStatus(false, true, false);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The early return on an unchanged value stops the recursion. Descendants are updated with
        /// shouldUpdateParent false, so they do not re-verify this node in the middle of the loop.
        /// VerifyChildrenSelection passes shouldUpdateChildren false, so the upward walk never
        /// comes back down. The IsChecked event fires last, after descendants and ancestors have
        /// settled.
        /// </summary>
        private void UpdateCheckStatus(bool isCurrentSelected, bool shouldUpdateParent, bool shouldUpdateChildren)
        {
            if (this.IsChecked == isCurrentSelected)
            {
                return;
            }
            this.isChecked = isCurrentSelected;
            this.UpdateCurrentIcon();

            if (shouldUpdateChildren)
            {
                foreach (MetaItemTreeNode node in Items)
                {
                    node.UpdateCheckStatus(isCurrentSelected, false, true);
                }
            }

            if (shouldUpdateParent && HasParent)
            {
                this.Parent.VerifyChildrenSelection();
            }

            OnPropertyChanged("IsChecked");
        }

        /// <summary>
        /// Uses the same icon for both the checked and unchecked states.
        /// </summary>
        internal void SetIconUri(Uri iconUri)
        {
            SetIconUris(iconUri, iconUri);
        }

        internal void SetIconUris(Uri checkedIconUri, Uri uncheckedIconUri)
        {
            this.checkedItemIconUri = checkedIconUri;
            this.uncheckedItemIconUri = uncheckedIconUri;
        }

        /// <summary>
        /// A null URI for the current state leaves ImageUri as it was rather than clearing it.
        /// </summary>
        private void UpdateCurrentIcon()
        {
            if (isChecked)
            {
                if (this.checkedItemIconUri != null)
                {
                    this.ImageUri = checkedItemIconUri;
                }
            }
            else
            {
                if (this.uncheckedItemIconUri != null)
                {
                    this.ImageUri = uncheckedItemIconUri;
                }
            }
        }

        /// <summary>
        /// Lets the node display by its Name wherever a control falls back to ToString.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
