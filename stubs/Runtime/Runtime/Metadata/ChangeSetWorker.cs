// Stands in for the data-access runtime's schema comparison: builds the change set between two
// containers (or two tables), walks it with visitors, prunes it, and applies it to a container.
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public interface IChangeSetEntryVisitor
    {
        void StartTraverse();

        void EndTraverse();

        void Visit(ChangeSetEntry changeSetEntry);

        bool CanProcessChildChangeEntry(ChangeSetEntry childEntry);
    }

    public class MetaItemComparer : IComparer<MetaItem>
    {
        public static readonly MetaItemComparer Instance = new MetaItemComparer();

        public int Compare(MetaItem x, MetaItem y)
        {
            return string.Compare(Key(x), Key(y), StringComparison.OrdinalIgnoreCase);
        }

        internal static string Key(MetaItem item)
        {
            MetaSchemaItem schemaItem = item as MetaSchemaItem;
            MetaType type = item as MetaType;
            return schemaItem != null ? schemaItem.FullName : type != null ? type.FullName : item == null ? null : item.Name;
        }
    }

    public class MetaTableComparer : IComparer<MetaTable>, IEqualityComparer<MetaTable>
    {
        public int Compare(MetaTable x, MetaTable y)
        {
            return MetaItemComparer.Instance.Compare(x, y);
        }

        public bool Equals(MetaTable x, MetaTable y)
        {
            return this.Compare(x, y) == 0;
        }

        public int GetHashCode(MetaTable obj)
        {
            return (obj.FullName ?? string.Empty).ToUpperInvariant().GetHashCode();
        }
    }

    public class MetaConstraintComparer : IComparer<MetaConstraint>
    {
        public int Compare(MetaConstraint x, MetaConstraint y)
        {
            return MetaItemComparer.Instance.Compare(x, y);
        }
    }

    public class MetaIndexComparer : IComparer<MetaIndex>
    {
        public int Compare(MetaIndex x, MetaIndex y)
        {
            return MetaItemComparer.Instance.Compare(x, y);
        }
    }

    public class MetaStoredProcedureComparer : IComparer<MetaStoredProcedure>, IEqualityComparer<MetaStoredProcedure>
    {
        public int Compare(MetaStoredProcedure x, MetaStoredProcedure y)
        {
            return MetaItemComparer.Instance.Compare(x, y);
        }

        public bool Equals(MetaStoredProcedure x, MetaStoredProcedure y)
        {
            return this.Compare(x, y) == 0;
        }

        public int GetHashCode(MetaStoredProcedure obj)
        {
            return (MetaItemComparer.Key(obj) ?? string.Empty).ToUpperInvariant().GetHashCode();
        }
    }

    public class MetaPersistentTypeComparer : IComparer<MetaPersistentType>
    {
        public int Compare(MetaPersistentType x, MetaPersistentType y)
        {
            return MetaItemComparer.Instance.Compare(x, y);
        }
    }

    public partial class ChangeSetWorker
    {
        /// <summary>
        /// The changes that turn <paramref name="from"/> into <paramref name="to"/> (two containers or two tables):
        /// a tree of entries, one folder entry per kind of child item, each child Added, Deleted or Updated. An
        /// entry's ToItem is <paramref name="from"/>'s item, the one the changes go to, and its FromItem
        /// <paramref name="to"/>'s, the one they come from; an item on one side only is both.
        /// </summary>
        public ChangeSetEntry Create(MetaItem from, MetaItem to)
        {
            ChangeSetEntry root = new ChangeSetEntry(new MetaItemAttribute(KeyOf(to ?? from), to, MetaAttributeKind.MetaItem), from, to, ChangeType.Updated);
            MetadataContainer fromContainer = from as MetadataContainer;
            MetadataContainer toContainer = to as MetadataContainer;
            if (fromContainer != null && toContainer != null)
            {
                CompareFolder(root, MetadataConstants.Table, fromContainer.Tables.Concat(fromContainer.Views).ToList(), toContainer.Tables.Concat(toContainer.Views).ToList(), CompareTables);
                CompareFolder(root, MetadataConstants.Procedure, fromContainer.StoredProcedures, toContainer.StoredProcedures, CompareProcedures);
            }
            else
            {
                CompareTables(root, (MetaTable)from, (MetaTable)to);
            }
            return root;
        }

        /// <summary>Applies the entry's changes to the container: added items are copied in, deleted ones removed, updated ones brought in line.</summary>
        public void Apply(ChangeSetEntry entry, MetadataContainer container)
        {
            MetadataWorker worker = MetadataWorker.With(container);
            MetaTable fromTable = entry.ToItem as MetaTable;
            if (fromTable != null && !(entry.FromItem is MetadataContainer))
            {
                MetaTable target = MetadataWorker.FindTableByName(container, fromTable.Name, fromTable.SchemaName) ?? fromTable;
                ApplyTable(entry, target);
                return;
            }
            foreach (ChangeSetEntry child in FolderChildren(entry, MetadataConstants.Table))
            {
                MetaTable to = child.FromItem as MetaTable;
                MetaTable from = child.ToItem as MetaTable;
                if (child.ChangeType == ChangeType.Added)
                {
                    worker.AddTable(MetadataWorker.CloneMetaTable(to, container));
                }
                else if (child.ChangeType == ChangeType.Deleted)
                {
                    worker.RemoveTable(MetadataWorker.FindTableByName(container, from.Name, from.SchemaName));
                }
                else
                {
                    MetaTable target = MetadataWorker.FindTableByName(container, from.Name, from.SchemaName);
                    if (target != null)
                    {
                        // Its full name follows its name and schema (a model read back names it explicitly).
                        MetadataWorker.SetNameForTable(target, to.Name);
                        // Its schema changes where the change set lists that change (see CompareTables).
                        if (child.Changes.Any(d => d.Attribute.Key == MetadataConstants.SchemaName))
                        {
                            target.SchemaName = to.SchemaName;
                        }
                        ApplyTable(child, target);
                    }
                }
            }
            foreach (ChangeSetEntry child in FolderChildren(entry, MetadataConstants.Procedure))
            {
                if (child.ChangeType == ChangeType.Added)
                {
                    worker.AddStoredProcedure(MetadataWorker.CloneMetaStoredProcedure((MetaStoredProcedure)child.FromItem));
                }
                else
                {
                    MetaStoredProcedure from = (MetaStoredProcedure)child.ToItem;
                    MetaStoredProcedure target = container.StoredProcedures.FirstOrDefault(p => MetaItemComparer.Instance.Compare(p, from) == 0);
                    if (target != null)
                    {
                        worker.RemoveStoredProcedure(target);
                        if (child.ChangeType != ChangeType.Deleted)
                        {
                            worker.AddStoredProcedure(MetadataWorker.CloneMetaStoredProcedure((MetaStoredProcedure)child.FromItem));
                        }
                    }
                }
            }
        }

        /// <summary>Visits the entry, then every child the visitor accepts, depth first, between StartTraverse and EndTraverse.</summary>
        public static void TraverseChangeSetEntry(ChangeSetEntry entry, IChangeSetEntryVisitor visitor)
        {
            visitor.StartTraverse();
            Traverse(entry, visitor);
            visitor.EndTraverse();
        }

        private static void Traverse(ChangeSetEntry entry, IChangeSetEntryVisitor visitor)
        {
            visitor.Visit(entry);
            // The visitor is asked about all the children right after their parent's visit (it may
            // take the item it made last as their parent), then they are traversed.
            foreach (ChangeSetEntry child in entry.ChildrenChanges.Where(visitor.CanProcessChildChangeEntry).ToList())
            {
                Traverse(child, visitor);
            }
        }

        public static ChangeSetEntry FindChangeEntryByAttributeKey(ChangeSetEntry parent, MetadataConstants key)
        {
            return parent.ChildrenChanges.FirstOrDefault(c => c.Attribute != null && c.Attribute.Key == key);
        }

        public static void RemoveChangeSetEntry(ChangeSetEntry parent, MetadataConstants key)
        {
            foreach (ChangeSetEntry child in parent.ChildrenChanges.Where(c => c.Attribute != null && c.Attribute.Key == key).ToList())
            {
                parent.ChildrenChanges.Remove(child);
            }
        }

        /// <summary>Removes from the folder of that key the entries of the given change whose item is in <paramref name="items"/>; an emptied folder goes too.</summary>
        public static void RemoveChangeSetEntry<T>(IEnumerable<T> items, ChangeSetEntry parent, IComparer<T> comparer, ChangeType changeType, MetadataConstants key) where T : MetaItem
        {
            ChangeSetEntry folder = FindChangeEntryByAttributeKey(parent, key);
            if (folder == null)
            {
                return;
            }
            foreach (ChangeSetEntry child in folder.ChildrenChanges.ToList())
            {
                T item = child.FromItem as T;
                if (child.ChangeType == changeType && item != null && items.Any(i => comparer.Compare(i, item) == 0))
                {
                    folder.ChildrenChanges.Remove(child);
                }
            }
            RemoveIfEmpty(parent, folder);
        }

        /// <summary>Hands every entry of the folder of that key to <paramref name="process"/>; the folder is removed once empty.</summary>
        public static void RemoveChangeSetEntries(ChangeSetEntry parent, MetadataConstants key, Action<ChangeSetEntry> process)
        {
            ChangeSetEntry folder = FindChangeEntryByAttributeKey(parent, key);
            if (folder == null)
            {
                return;
            }
            foreach (ChangeSetEntry child in folder.ChildrenChanges.ToList())
            {
                process(child);
            }
            RemoveIfEmpty(parent, folder);
        }

        public static void RemoveDetailEntry(ChangeSetEntry entry, MetadataConstants key)
        {
            foreach (ChangeSetDetail detail in entry.Changes.Where(d => d.Attribute != null && d.Attribute.Key == key).ToList())
            {
                entry.Changes.Remove(detail);
            }
            RemoveChangeSetEntry(entry, key);
        }

        public static void RemoveConstraintDifferences(ChangeSetEntry entry)
        {
            RemoveChangeSetEntry(entry, MetadataConstants.Constraint);
            foreach (ChangeSetEntry child in entry.ChildrenChanges)
            {
                RemoveConstraintDifferences(child);
            }
        }

        public static void RemoveInterfaces(ChangeSetEntry entry)
        {
            RemoveChangeSetEntry(entry, MetadataConstants.Interfaces);
        }

        public static void RemoveConceptualItemChanges(ChangeSetEntry entry)
        {
            RemoveChangeSetEntry(entry, MetadataConstants.PersistentTypes);
            RemoveChangeSetEntry(entry, MetadataConstants.Interfaces);
            RemoveChangeSetEntry(entry, MetadataConstants.Associations);
        }

        /// <summary>Drops the changes of the container item itself (its settings), keeping those of its children.</summary>
        public static void RemoveMetadataContainerChanges(ChangeSetEntry entry)
        {
            entry.Changes.Clear();
        }

        public static void RemoveSettingChanges(ChangeSetEntry entry)
        {
            RemoveMetadataContainerChanges(entry);
        }

        /// <summary>Keeps only the table and procedure entries whose item is in the selected container.</summary>
        public static void RemoveNotSelectedRelationalItemChanges(ChangeSetEntry entry, MetadataContainer selected)
        {
            List<MetaItem> selectedItems = selected.Tables.Cast<MetaItem>().Concat(selected.Views).Concat(selected.StoredProcedures).ToList();
            foreach (MetadataConstants key in new[] { MetadataConstants.Table, MetadataConstants.Procedure })
            {
                ChangeSetEntry folder = FindChangeEntryByAttributeKey(entry, key);
                if (folder == null)
                {
                    continue;
                }
                foreach (ChangeSetEntry child in folder.ChildrenChanges.ToList())
                {
                    MetaItem item = child.FromItem;
                    if (!selectedItems.Any(i => MetaItemComparer.Instance.Compare(i, item) == 0))
                    {
                        folder.ChildrenChanges.Remove(child);
                    }
                }
                RemoveIfEmpty(entry, folder);
            }
        }

        public static IEnumerable<T> GetSelectedItems<T>(ChangeSetEntry entry, MetadataConstants folderKey) where T : MetaItem
        {
            return FolderChildren(entry, folderKey).Select(c => c.FromItem as T).Where(i => i != null).ToList();
        }

        private static IEnumerable<ChangeSetEntry> FolderChildren(ChangeSetEntry entry, MetadataConstants key)
        {
            ChangeSetEntry folder = FindChangeEntryByAttributeKey(entry, key);
            return folder == null ? Enumerable.Empty<ChangeSetEntry>() : folder.ChildrenChanges.ToList();
        }

        private static void RemoveIfEmpty(ChangeSetEntry parent, ChangeSetEntry folder)
        {
            if (folder.ChildrenChanges.Count == 0 && folder.Changes.Count == 0)
            {
                parent.ChildrenChanges.Remove(folder);
            }
        }

        private static MetadataConstants KeyOf(MetaItem item)
        {
            return item is MetaView ? MetadataConstants.MetaView
                : item is MetaTable ? MetadataConstants.MetaTable
                : MetadataConstants.NoConstant;
        }

        private static void CompareFolder<T>(ChangeSetEntry parent, MetadataConstants key, IList<T> from, IList<T> to, Action<ChangeSetEntry, T, T> compareItems) where T : MetaItem
        {
            ChangeSetEntry folder = new ChangeSetEntry(new MetaItemAttribute(key, null, MetaAttributeKind.Collection), parent.ToItem, parent.FromItem, ChangeType.Updated);
            foreach (T toItem in to)
            {
                T fromItem = Match(from, toItem);
                // An item's entry has no attribute: it is known by its items, under its folder's attribute.
                ChangeSetEntry entry = new ChangeSetEntry(null, fromItem ?? toItem, toItem, fromItem == null ? ChangeType.Added : ChangeType.Updated);
                if (fromItem != null)
                {
                    compareItems(entry, fromItem, toItem);
                }
                if (fromItem == null || entry.Changes.Count > 0 || entry.ChildrenChanges.Count > 0)
                {
                    folder.AddChild(entry);
                }
            }
            foreach (T fromItem in from.Where(f => Match(to, f) == null))
            {
                folder.AddChild(new ChangeSetEntry(null, fromItem, fromItem, ChangeType.Deleted));
            }
            if (folder.ChildrenChanges.Count > 0)
            {
                parent.AddChild(folder);
            }
        }

        /// <summary>The item of <paramref name="items"/> that is <paramref name="item"/>: the same id (a working copy
        /// keeps its original's id, so a renamed item stays one item), else the same name, else, where one of the two
        /// names no schema, the same name in the other's schema (on MySQL a table named without schema is the connection's
        /// database's, the schema the database's items are read in).</summary>
        private static T Match<T>(IList<T> items, T item) where T : MetaItem
        {
            return items.FirstOrDefault(i => i.Id == item.Id) ?? items.FirstOrDefault(i => MetaItemComparer.Instance.Compare(i, item) == 0)
                ?? items.FirstOrDefault(i => i is MetaSchemaItem && (string.IsNullOrEmpty((i as MetaSchemaItem).SchemaName) || string.IsNullOrEmpty((item as MetaSchemaItem).SchemaName))
                    && string.Equals(i.Name, item.Name, StringComparison.OrdinalIgnoreCase));
        }

        private static void CompareTables(ChangeSetEntry entry, MetaTable from, MetaTable to)
        {
            AddDetail(entry, MetadataConstants.SqlName, from.Name, to.Name);
            // One table (a working copy keeps its original's id) changes schema as given, no schema being none;
            // of two tables, one named without schema is in the other's (see Match): no change of schema.
            if (from.Id == to.Id || (!string.IsNullOrEmpty(from.SchemaName) && !string.IsNullOrEmpty(to.SchemaName)))
            {
                AddDetail(entry, MetadataConstants.SchemaName, from.SchemaName ?? string.Empty, to.SchemaName ?? string.Empty);
            }
            CompareFolder(entry, MetadataConstants.RelationalColumns, from.Columns, to.Columns, CompareColumns);
            CompareFolder(entry, MetadataConstants.Constraint, from.Constraints, to.Constraints, (e, f, t) => { });
            CompareFolder(entry, MetadataConstants.Index, from.Indexes, to.Indexes, (e, f, t) => { });
        }

        private static void CompareProcedures(ChangeSetEntry entry, MetaStoredProcedure from, MetaStoredProcedure to)
        {
            string fromParameters = string.Join(",", from.Parameters.Select(p => p.Name + " " + p.SqlType + " " + p.Mode));
            string toParameters = string.Join(",", to.Parameters.Select(p => p.Name + " " + p.SqlType + " " + p.Mode));
            AddDetail(entry, MetadataConstants.Procedure, fromParameters, toParameters);
        }

        private static void CompareColumns(ChangeSetEntry entry, MetaColumn from, MetaColumn to)
        {
            AddDetail(entry, MetadataConstants.SqlType, from.SqlType, to.SqlType);
            AddDetail(entry, MetadataConstants.IsNullable, from.IsNullable, to.IsNullable);
            AddDetail(entry, MetadataConstants.Length, from.Length, to.Length);
            AddDetail(entry, MetadataConstants.Scale, from.Scale, to.Scale);
            AddDetail(entry, MetadataConstants.IsPrimaryKey, from.IsPrimaryKey, to.IsPrimaryKey);
        }

        private static void AddDetail(ChangeSetEntry entry, MetadataConstants key, object from, object to)
        {
            if (!object.Equals(from, to))
            {
                entry.Changes.Add(new ChangeSetDetail(new MetaItemAttribute(key, to, MetaAttributeKind.Simple), new MetaItemAttribute(key, from, MetaAttributeKind.Simple), ChangeType.Updated));
            }
        }

        private static void ApplyTable(ChangeSetEntry entry, MetaTable target)
        {
            foreach (ChangeSetEntry child in FolderChildren(entry, MetadataConstants.RelationalColumns))
            {
                MetaColumn to = child.FromItem as MetaColumn;
                MetaColumn existing = target.Columns.FirstOrDefault(c => c.Name == child.ToItem.Name);
                if (child.ChangeType == ChangeType.Deleted)
                {
                    if (existing != null)
                    {
                        existing.Table = null;
                    }
                    continue;
                }
                if (existing == null)
                {
                    existing = new MetaColumn(to.Name, target);
                }
                existing.Name = to.Name;
                existing.SqlType = to.SqlType;
                existing.IsNullable = to.IsNullable;
                existing.Length = to.Length;
                existing.Scale = to.Scale;
                existing.IsPrimaryKey = to.IsPrimaryKey;
                existing.AdoType = to.AdoType;
            }
        }
    }
}

namespace Telerik.OpenAccess.Metadata
{
    /// <summary>Walks a change set and tells whether a hint must be shown: when creating a database, for any
    /// existing item that changes or goes; when migrating, for any item or column that is deleted.</summary>
    public class ShowHintChangeSetEntryVisitor : IChangeSetEntryVisitor
    {
        private bool createDatabase;

        public bool ShouldShowHint { get; set; }

        public void SetupCreateDatabaseRules()
        {
            this.createDatabase = true;
        }

        public void SetupMigrateDatabaseRules()
        {
            this.createDatabase = false;
        }

        public void StartTraverse()
        {
        }

        public void EndTraverse()
        {
        }

        public void Visit(ChangeSetEntry changeSetEntry)
        {
            if (changeSetEntry.Attribute != null && changeSetEntry.Attribute.Kind != MetaAttributeKind.MetaItem)
            {
                return;
            }
            if (changeSetEntry.ChangeType == ChangeType.Deleted || (this.createDatabase && changeSetEntry.FromItem != null && changeSetEntry.ChangeType == ChangeType.Updated))
            {
                this.ShouldShowHint = true;
            }
        }

        public bool CanProcessChildChangeEntry(ChangeSetEntry childEntry)
        {
            return !this.ShouldShowHint;
        }
    }
}

namespace Telerik.OpenAccess.Metadata.Relational
{
    public class MetaViewComparer : IComparer<MetaTable>, IEqualityComparer<MetaTable>
    {
        public int Compare(MetaTable x, MetaTable y)
        {
            return MetaItemComparer.Instance.Compare(x, y);
        }

        public bool Equals(MetaTable x, MetaTable y)
        {
            return this.Compare(x, y) == 0;
        }

        public int GetHashCode(MetaTable obj)
        {
            return (obj.FullName ?? string.Empty).ToUpperInvariant().GetHashCode();
        }
    }

    public class MetaColumnComparer : IComparer<MetaColumn>
    {
        public int Compare(MetaColumn x, MetaColumn y)
        {
            return string.Compare(x == null ? null : x.Name, y == null ? null : y.Name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
