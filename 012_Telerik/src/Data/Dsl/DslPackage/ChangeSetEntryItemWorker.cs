using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Walks the change set tree of the update-database pages: checks, expands and searches its
    /// items, carries the user's choices over to a rebuilt tree and turns the checked part back
    /// into a change set.
    /// </summary>
    internal static class ChangeSetEntryItemWorker
    {
        /// <summary>
        /// Sets every item whose box can change; the root and the entries are queued, details are
        /// set where they are.
        /// </summary>
        internal static void BreadthFirstSetChecked(ChangeSetEntryItem root, bool isChecked)
        {
            foreach (ChangeSetDetailItem item in BreadthFirst(root))
            {
                if (item.IsCheckBoxEnabled)
                {
                    item.SetIsChecked(isChecked);
                }
            }
        }

        internal static void BreadthFirstExpand(ChangeSetEntryItem root, bool isExpanded)
        {
            foreach (ChangeSetEntryItem entry in BreadthFirst(root).OfType<ChangeSetEntryItem>())
            {
                entry.IsExpanded = isExpanded;
            }
        }

        internal static void DepthFirstSearch(ChangeSetEntryItem root, string searchText)
        {
            DepthFirstSearch(root == null ? null : new List<ChangeSetEntryItem> { root }, searchText);
        }

        /// <summary>
        /// Selects the first item, in pre-order, whose database or model name starts with the text
        /// (case-insensitive) and expands its ancestors; an empty text selects nothing.
        /// </summary>
        internal static void DepthFirstSearch(IList<ChangeSetEntryItem> roots, string searchText)
        {
            if (roots == null || String.IsNullOrEmpty(searchText))
            {
                return;
            }

            Stack<ChangeSetDetailItem> stack = new Stack<ChangeSetDetailItem>(roots.Reverse());
            while (stack.Count > 0)
            {
                ChangeSetDetailItem item = stack.Pop();
                if (StartsWith(item.DatabaseItemName, searchText) || StartsWith(item.ModelItemName, searchText))
                {
                    item.IsSelected = true;
                    for (ChangeSetEntryItem parent = item.Parent; parent != null; parent = parent.Parent)
                    {
                        parent.IsExpanded = true;
                    }
                    return;
                }
                ChangeSetEntryItem entry = item as ChangeSetEntryItem;
                if (entry != null)
                {
                    for (int i = entry.Children.Count - 1; i > -1; i--)
                    {
                        stack.Push(entry.Children[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Copies check and expand state from the old tree to the new one, matching items by
        /// their path of database and model names.
        /// </summary>
        internal static void RestoreUserState(ChangeSetEntryItem oldRoot, ChangeSetEntryItem newRoot)
        {
            if (oldRoot == null || newRoot == null)
            {
                return;
            }

            Dictionary<string, ChangeSetDetailItem> oldItems = new Dictionary<string, ChangeSetDetailItem>();
            foreach (ChangeSetDetailItem item in BreadthFirst(oldRoot))
            {
                oldItems[GetPath(item)] = item;
            }
            foreach (ChangeSetDetailItem item in BreadthFirst(newRoot))
            {
                ChangeSetDetailItem old;
                if (oldItems.TryGetValue(GetPath(item), out old))
                {
                    item.SetIsChecked(old.IsChecked);
                    item.IsExpanded = old.IsExpanded;
                }
            }
        }

        /// <summary>
        /// Copies the checked part of the tree (visible and hidden children); null when the root
        /// is not checked.
        /// </summary>
        internal static ChangeSetEntryItem GetSelectedChangeSetModel(ChangeSetEntryItem entry)
        {
            if (entry == null || !entry.IsChecked)
            {
                return null;
            }

            ChangeSetEntryItem copy = (ChangeSetEntryItem)Copy(entry);
            CopyChecked(entry.Children, copy, copy.Children);
            CopyChecked(entry.HiddenChildren, copy, copy.HiddenChildren);
            return copy;
        }

        /// <summary>
        /// Builds a change set entry tree from the entries and details of the (checked) model;
        /// the root stands for the whole change set when it carries no change of its own.
        /// </summary>
        internal static ChangeSetItem CreateChangeSetFromModel(ChangeSetEntryItem entryItem)
        {
            ChangeSetEntry source = entryItem.ChangeSetItem as ChangeSetEntry;
            ChangeSetEntry entry = source == null
                ? new ChangeSetEntry(null, null, null, entryItem.Operation)
                : new ChangeSetEntry(source.Attribute, source.ToItem, source.FromItem, source.ChangeType);
            foreach (ChangeSetDetailItem child in entryItem.Children.Concat(entryItem.HiddenChildren))
            {
                ChangeSetEntryItem childEntry = child as ChangeSetEntryItem;
                if (childEntry != null)
                {
                    entry.AddChild((ChangeSetEntry)CreateChangeSetFromModel(childEntry));
                }
                else if (child.ChangeSetItem is ChangeSetDetail)
                {
                    entry.Changes.Add((ChangeSetDetail)child.ChangeSetItem);
                }
            }
            return entry;
        }

        private static void CopyChecked(IEnumerable<ChangeSetDetailItem> children, ChangeSetEntryItem parent, IList<ChangeSetDetailItem> target)
        {
            foreach (ChangeSetDetailItem child in children)
            {
                if (child == null || !child.IsChecked)
                {
                    continue;
                }
                ChangeSetEntryItem childEntry = child as ChangeSetEntryItem;
                ChangeSetDetailItem copy = childEntry != null ? GetSelectedChangeSetModel(childEntry) : Copy(child);
                copy.Parent = parent;
                target.Add(copy);
            }
        }

        private static ChangeSetDetailItem Copy(ChangeSetDetailItem item)
        {
            ChangeSetDetailItem copy = item is ChangeSetEntryItem ? new ChangeSetEntryItem() : new ChangeSetDetailItem();
            copy.DatabaseItemName = item.DatabaseItemName;
            copy.ModelItemName = item.ModelItemName;
            copy.DatabaseValue = item.DatabaseValue;
            copy.ModelValue = item.ModelValue;
            copy.IsCheckBoxEnabled = item.IsCheckBoxEnabled;
            copy.IsChecked = item.IsChecked;
            copy.IsExpanded = item.IsExpanded;
            copy.ChangeSetItem = item.ChangeSetItem;
            copy.Operation = item.Operation;
            copy.IconUri = item.IconUri;
            return copy;
        }

        private static IEnumerable<ChangeSetDetailItem> BreadthFirst(ChangeSetEntryItem root)
        {
            Queue<ChangeSetDetailItem> queue = new Queue<ChangeSetDetailItem>();
            if (root != null)
            {
                queue.Enqueue(root);
            }
            while (queue.Count > 0)
            {
                ChangeSetDetailItem item = queue.Dequeue();
                yield return item;
                ChangeSetEntryItem entry = item as ChangeSetEntryItem;
                if (entry != null)
                {
                    foreach (ChangeSetDetailItem child in entry.Children)
                    {
                        queue.Enqueue(child);
                    }
                }
            }
        }

        private static string GetPath(ChangeSetDetailItem item)
        {
            string path = item.DatabaseItemName + "|" + item.ModelItemName;
            return item.Parent == null ? path : GetPath(item.Parent) + "/" + path;
        }

        private static bool StartsWith(string name, string text)
        {
            return !String.IsNullOrEmpty(name) && name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
