// Stands in for the data-access runtime's default mapper: maps the container's unmapped tables
// to persistent types with one member per column, then their constraints and join tables to associations.
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public interface IDefaultMapper
    {
        void Map();
    }

    public class PlainDefaultMapper : IDefaultMapper
    {
        private readonly MetadataWorker worker;

        public PlainDefaultMapper(MetadataWorker worker)
        {
            this.worker = worker;
        }

        public void Map()
        {
            List<MetaTable> mapped = new List<MetaTable>();
            List<MetaTable> unmapped = new List<MetaTable>();
            this.worker.PopulateMappedAndUnmappedTablesCollections(mapped, unmapped);
            MetadataWorker.SetIsJoinTableValueForTables(this.worker.Container);
            List<MetaPersistentType> types = new List<MetaPersistentType>();
            foreach (MetaTable table in unmapped.Where(t => !t.IsJoinTable))
            {
                MetaPersistentType type = this.worker.MapTableToPersistentType(table);
                this.worker.AddPersistentType(type);
                foreach (MetaColumn column in table.Columns)
                {
                    MetaPrimitiveMember member = this.worker.MapPrimitiveMember(column);
                    if (!type.Members.Contains(member))
                    {
                        type.Members.Add(member);
                    }
                }
                this.worker.SetKeyGeneratorMemberAutomatic(type);
                types.Add(type);
            }
            foreach (MetaPersistentType type in types)
            {
                foreach (MetaConstraint constraint in type.Table.Constraints)
                {
                    MetaPersistentType target = this.worker.FindMetaPersistentTypeForTable(constraint.DestinationTable);
                    if (target != null)
                    {
                        this.worker.AddAssociationFromConstraint(type, target, constraint);
                    }
                }
            }
            foreach (MetaTable table in unmapped.Where(t => t.IsJoinTable))
            {
                this.worker.AddAssociationFromJoinTable(table);
            }
        }
    }
}
