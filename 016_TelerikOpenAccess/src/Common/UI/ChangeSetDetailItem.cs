/*
 * A bindable node in a check-box tree of change-set differences, carrying database and model names
 * and values, a ChangeType operation and UI flags that raise PropertyChanged. Checking is
 * propagated by one static command shared by every item: when CheckedChangedCommand runs with an
 * item as its parameter, that item pushes its current IsChecked up through its Parent chain and
 * then down into its children, which only ChangeSetEntryItem overrides. A nested comparer orders
 * siblings and also supplies the display name returned by ToString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public class ChangeSetDetailItem : INotifyPropertyChanged
    {
        private ChangeType operation;
        private bool isExpanded;
        private bool isChecked;
        private bool isSelected;
        public ChangeSetDetailItem()
        {
            // Enabled by default; when disabled, SetIsChecked refuses to uncheck the item but
            // still allows checking it.
            IsCheckBoxEnabled = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ChangeSetEntryItem Parent { get; set; }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // Routed through SetIsChecked so the disabled-checkbox rule and change
                // notification also apply to bound writes.
                SetIsChecked(value);
            }
        }

        public ICommand CheckedChangedCommand
        {
            // One static instance serves every item, so the item being acted on must arrive as the
            // command parameter.
            get { return checkedChangedCommand; }
        }

        /// <summary>
        /// Orders siblings: plain detail items before entry items, then by Operation enum value,
        /// then by display name.
        /// </summary>
        protected class ChangeSetDetailItemComparer : IComparer<ChangeSetDetailItem>
        {
            #region IComparer<ChangeSetDetailItem> Members

            public int Compare(ChangeSetDetailItem x, ChangeSetDetailItem y)
            {
                bool xIsEntryItem = x is ChangeSetEntryItem;
                bool yIsEntryItem = y is ChangeSetEntryItem;
                // false.CompareTo(true) is negative, so a leaf x compared against an entry y gives
                // -1 and the leaf sorts first.
                if (xIsEntryItem != yIsEntryItem)
                {
                    return xIsEntryItem.CompareTo(yIsEntryItem);
                }

                int result = x.Operation.CompareTo(y.Operation);
                if (result == 0)
                {
                    string xName = GetName(x);
                    string yName = GetName(y);

                    // Culture-sensitive string comparison; a null name sorts before any non-null
                    // name.
                    result = String.Compare(xName, yName);
                }

                return result;
            }

            #endregion

            /// <summary>
            /// Prefers DatabaseItemName and falls back to ModelItemName when it is null or empty; a
            /// null item yields an empty string, and the fallback itself may be null.
            /// </summary>
            internal static string GetName(ChangeSetDetailItem detailItem)
            {
                if (detailItem != null)
                {
                    if (!String.IsNullOrEmpty(detailItem.DatabaseItemName))
                    {
                        return detailItem.DatabaseItemName;
                    }
                    else
                    {
                        return detailItem.ModelItemName;
                    }
                }
                
                return string.Empty;
            }
        }

        /// <summary>
        /// Parameters that are not detail items are ignored; the item's current IsChecked value is
        /// spread up first, then down.
        /// </summary>
        private static void CheckedCommandAction(object param)
        {
            var itemSelected = param as ChangeSetDetailItem;

            if (itemSelected != null)
            {
                bool isChecked = itemSelected.IsChecked;

                // update checked parents
                itemSelected.CheckParents(isChecked);
                
                // update checked children
                itemSelected.CheckChildren(isChecked);
            }
        }

        /// <summary>
        /// Leaf items have no children, so this does nothing; ChangeSetEntryItem overrides it.
        /// </summary>
        public virtual void CheckChildren(bool isChecked)
        {
        }

        /// <summary>
        /// Checking sets every ancestor up to the root. Unchecking stops at the first ancestor that
        /// still has a checked direct child. Example: parent A has checked children B and C;
        /// unchecking B leaves A checked because C is checked, and unchecking C afterwards unchecks
        /// A, then the same test runs on A's parent.
        /// </summary>
        internal void CheckParents(bool isChecked)
        {
            // if unchecked, first check if we have children that are checked
            // only if we don't have checked children can we uncheck the parent(s)
            if (isChecked == false && HasCheckedChildren(this.Parent))
            {
                return;
            }

            ChangeSetEntryItem currentParent = this.Parent;
            while (currentParent != null)
            {
                currentParent.SetIsChecked(isChecked);
                // The stop test runs on the next ancestor before it is changed, so an ancestor
                // with another checked child stays checked.
                currentParent = currentParent.Parent;

                // if unchecked, first check if we have children that are checked
                // only if we don't have checked children can we uncheck the parent(s)
                if (isChecked == false && HasCheckedChildren(currentParent))
                {
                    return;
                }
            }
        }
        
        /// <summary>
        /// Looks only at direct children, not deeper descendants; a null entry or an empty list
        /// counts as having none.
        /// </summary>
        private bool HasCheckedChildren(ChangeSetEntryItem entryItem)
        {
            if (entryItem == null || entryItem.Children.Count == 0)
            {
                return false;
            }

            foreach (var child in entryItem.Children)
            {
                if (child.IsChecked)
                {
                    return true;
                }
            }

            return false;
        }

        public void SetIsChecked(bool value)
        {
            // A disabled checkbox can never be cleared this way, including during propagation from
            // parents or children.
            if (value == false && IsCheckBoxEnabled == false)
            {
                return;
            }
            // Raises IsChecked only on a real change, so repeated propagation produces no extra
            // notifications.
            if (this.isChecked != value)
            {
                this.isChecked = value;
                this.OnPropertyChanged("IsChecked");
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public bool IsCheckBoxEnabled { get; set; }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        public string DatabaseItemName { get; set; }

        public string ModelItemName { get; set; }

        public string DatabaseValue { get; set; }

        public string ModelValue { get; set; }

        public ChangeType Operation
        {
            get { return operation; }
            set
            {
                if (this.operation != value)
                {
                    this.operation = value;
                    OnPropertyChanged("Operation");
                }
            }
        }

        internal ChangeSetItem ChangeSetItem { get; set; }
        
        public Uri IconUri { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so a handler removed between the null test and the call cannot
            // cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Static and shared by every instance; it wraps CheckedCommandAction, which receives the
        /// item as its parameter.
        /// </summary>
        private static ICommand checkedChangedCommand = new RelayCommand(CheckedCommandAction);
        

        /// <summary>
        /// Shows the same name that the comparer sorts by.
        /// </summary>
        public override string ToString()
        {
            return ChangeSetDetailItemComparer.GetName(this);
        }
    }
}
