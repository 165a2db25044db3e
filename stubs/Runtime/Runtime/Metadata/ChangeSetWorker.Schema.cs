// Stands in for the data-access runtime's schema comparison: the pruning that the update-database
// wizard asks before it lists the changes (the runtime's own tables, the keys of views).
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public partial class ChangeSetWorker
    {
        /// <summary>The tables that the runtime keeps for itself (the key generator's), never dropped with the model's.</summary>
        private static readonly string[] ReservedTables = { "voa_keygen" };

        /// <summary>Removes the drops of the container's reserved tables.</summary>
        public static void RemoveReservedTablesFromChangeEntry(MetadataContainer container, ChangeSetEntry changeSet)
        {
            RemoveChangeSetEntry(container.Tables.Where(t => ReservedTables.Contains(t.Name, System.StringComparer.OrdinalIgnoreCase)), changeSet, new MetaTableComparer(), ChangeType.Deleted, MetadataConstants.Table);
        }

        /// <summary>A view has no keys in the database: its primary key flags and constraints are no change; a view left unchanged goes.</summary>
        public static void RemoveViewPrimaryAndForeignKeyColumnChanges(ChangeSetEntry changeSet)
        {
            ChangeSetEntry folder = FindChangeEntryByAttributeKey(changeSet, MetadataConstants.Table);
            if (folder == null)
            {
                return;
            }
            foreach (ChangeSetEntry view in folder.ChildrenChanges.Where(c => (c.ToItem ?? c.FromItem) is MetaView && c.ChangeType == ChangeType.Updated).ToList())
            {
                RemoveChangeSetEntry(view, MetadataConstants.Constraint);
                foreach (ChangeSetEntry column in FolderChildren(view, MetadataConstants.RelationalColumns).Where(c => c.ChangeType == ChangeType.Updated))
                {
                    RemoveDetailEntry(column, MetadataConstants.IsPrimaryKey);
                    if (column.Changes.Count == 0)
                    {
                        column.Parent.ChildrenChanges.Remove(column);
                    }
                }
                ChangeSetEntry columns = FindChangeEntryByAttributeKey(view, MetadataConstants.RelationalColumns);
                if (columns != null)
                {
                    RemoveIfEmpty(view, columns);
                }
                RemoveIfEmpty(folder, view);
            }
            RemoveIfEmpty(changeSet, folder);
        }
    }
}
