/*
 * Collects, during a change-set traversal, the item-level entries whose item is of type T and that
 * sit directly under a collection attribute change. It sorts them into added and changed lists.
 * The base handler's GetSortedChanges runs it through ChangeSetWorker.TraverseChangeSetEntry, and
 * UpdateDslItems then reads ChangedItems first and AddedItems second.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.Bridge
{
    internal class FindChangesForTypeVisitor<T> : ISortedChanges, IChangeSetEntryVisitor
        where T : MetaItem
    {
        private List<ChangeSetEntry> addedItems = new List<ChangeSetEntry>();

        private List<ChangeSetEntry> changedItems = new List<ChangeSetEntry>();

        public List<ChangeSetEntry> AddedItems
        {
            get { return this.addedItems; }
        }

        public List<ChangeSetEntry> ChangedItems
        {
            get { return this.changedItems; }
        }

        #region IChangeSetEntryVisitor Members

        /// <summary>
        /// Entries that carry an Attribute describe attribute changes, not items, so they are
        /// skipped. An item entry counts only if its parent is a collection attribute change.
        /// </summary>
        public void Visit(ChangeSetEntry changeSetEntry)
        {
            // visit only the attributes with the specific types
            if (changeSetEntry.Attribute != null)
            {
                return;
            }

            // process the changed collections if any
            ChangeSetEntry mainChange = changeSetEntry.Parent;
            if (mainChange == null || mainChange.Attribute == null || mainChange.Attribute.Kind != MetaAttributeKind.Collection)
            {
                return;
            }

            // ToItem is preferred, with FromItem as the fallback when an entry has no ToItem.
            MetaItem currentItem = changeSetEntry.ToItem ?? changeSetEntry.FromItem;
            if (currentItem == null || !(currentItem is T))
            {
                return;
            }

            // Change types other than Added, Changed and ChangedAndMoved match no case and are
            // dropped.
            switch (changeSetEntry.ChangeType)
            {
                case ChangeType.Added:
                    this.addedItems.Add(changeSetEntry);
                    break;

                case ChangeType.Changed:
                case ChangeType.ChangedAndMoved:
                    this.changedItems.Add(changeSetEntry);
                    break;
            }
        }

        /// <summary>
        /// Returning true lets the traversal descend into every child, so items inside nested
        /// collections are reached too.
        /// </summary>
        public bool CanProcessChildChangeEntry(ChangeSetEntry childEntry)
        {
            return true;
        }

        public void StartTraverse()
        {
        }

        public void EndTraverse()
        {
        }

        #endregion
    }
}
