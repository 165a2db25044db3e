/*
 * A change-set tree node that owns child items, adding a Children list and a separately settable
 * HiddenChildren list to the detail item. It overrides child propagation to push a check state
 * through the whole subtree, sorts children with the shared comparer, and finds a child entry by
 * database name.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{		
    public class ChangeSetEntryItem : ChangeSetDetailItem
    {
        private List<ChangeSetDetailItem> children;
        public ChangeSetEntryItem()
        {
            // initialize the list of children
            this.children = new List<ChangeSetDetailItem>();
            this.HiddenChildren = new List<ChangeSetDetailItem>();
        }
        
        public IList<ChangeSetDetailItem> Children
        {
            get { return children; }
        }

        public IList<ChangeSetDetailItem> HiddenChildren { get; set; }

        /// <summary>
        /// Sets each child, then recurses into it. A disabled child that refuses to uncheck still
        /// passes the value on to its own children.
        /// </summary>
        public override void CheckChildren(bool isChecked)
        {
            if (this.Children == null)
            {
                return;
            }

            foreach (var childEntry in this.Children)
            {
                if (childEntry != null)
                {
                    childEntry.SetIsChecked(isChecked);
                    childEntry.CheckChildren(isChecked);
                }
            }
        }

        public void SortChildren()
        {
            SortChildren(true);
        }

        /// <summary>
        /// Uses the nested comparer, so leaves come before entries; HiddenChildren is never sorted.
        /// </summary>
        public void SortChildren(bool recursive)
        {
            this.children.Sort(new ChangeSetDetailItem.ChangeSetDetailItemComparer());
            if (recursive)
            {
                foreach (ChangeSetDetailItem item in this.children)
                {
                    ChangeSetEntryItem entryItem = item as ChangeSetEntryItem;
                    if (entryItem != null)
                    {
                        entryItem.SortChildren(true);
                    }
                }
            }
        }

        /// <summary>
        /// Scans from the end, so the last child with a matching name wins; it returns null for a
        /// null parent, for no match, or when the matching child is a leaf.
        /// </summary>
        internal static ChangeSetEntryItem GetEntryFromParent(ChangeSetEntryItem parentEntry, string databaseItemName)
        {
            if (parentEntry != null)
            {
                for (int i = parentEntry.Children.Count - 1; i >= 0; i--)
                {
                    ChangeSetDetailItem changeSetDetailItem = parentEntry.Children[i];
                    if (String.Equals(changeSetDetailItem.DatabaseItemName, databaseItemName))
                    {
                        return changeSetDetailItem as ChangeSetEntryItem;
                    }
                }
            }

            return null;
        }
    }
}
