// Stands in for the data-access runtime's metadata visitors: a depth-first walker over a
// container, monikers that name items by their place in the model, and the visitors built on them.
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Visitor;

namespace Telerik.OpenAccess.Metadata.Visitor
{
    public interface IMetadataVisitor
    {
        void Visit(MetaItem item);
    }
}

namespace Telerik.OpenAccess.Metadata
{
    /// <summary>Walks a container depth first: the container, its types with their members, associations,
    /// tables and views with their columns, constraints and indexes, procedures with their parameters.</summary>
    public class DepthFirstMetadataWalker
    {
        public void Traverse(MetadataContainer container, IMetadataVisitor visitor)
        {
            visitor.Visit(container);
            foreach (MetaPersistentType type in container.PersistentTypes)
            {
                visitor.Visit(type);
                type.Members.ToList().ForEach(visitor.Visit);
            }
            foreach (MetaInterface metaInterface in container.Interfaces)
            {
                visitor.Visit(metaInterface);
                metaInterface.Members.ToList().ForEach(visitor.Visit);
            }
            container.Associations.ToList().ForEach(visitor.Visit);
            foreach (MetaTable table in container.Tables.Concat(container.Views))
            {
                visitor.Visit(table);
                table.Columns.ToList().ForEach(visitor.Visit);
                table.Constraints.ToList().ForEach(visitor.Visit);
                table.Indexes.ToList().ForEach(visitor.Visit);
            }
            foreach (MetaStoredProcedure procedure in container.StoredProcedures)
            {
                visitor.Visit(procedure);
                procedure.Parameters.ToList().ForEach(visitor.Visit);
            }
        }
    }

    /// <summary>Names an item by its kind and full name, under its owner's moniker, so that the same item of two copies of a model gets the same moniker.</summary>
    public class MonikerFactory
    {
        public string GetMoniker(MetaItem item)
        {
            if (item == null)
            {
                return string.Empty;
            }
            string own = item.GetType().Name + ":" + (MetaItemComparer.Key(item) ?? string.Empty);
            MetaItem owner = item.GetParent();
            MetaColumn column = item as MetaColumn;
            MetaConstraint constraint = item as MetaConstraint;
            MetaIndex index = item as MetaIndex;
            owner = owner ?? (column != null ? column.Table : constraint != null ? constraint.SourceTable : index != null ? (MetaItem)index.Table : null);
            return owner == null ? own : this.GetMoniker(owner) + "/" + own;
        }
    }

    /// <summary>Flattens a model into a map from each item's moniker to the item.</summary>
    public class DeflateMetaItemVisitor : IMetadataVisitor
    {
        private readonly MonikerFactory monikerFactory;
        private readonly Dictionary<string, MetaItem> results = new Dictionary<string, MetaItem>();

        public DeflateMetaItemVisitor(MonikerFactory monikerFactory)
        {
            this.monikerFactory = monikerFactory;
        }

        public IDictionary<string, MetaItem> Results
        {
            get { return this.results; }
        }

        public void Visit(MetaItem item)
        {
            this.results[this.monikerFactory.GetMoniker(item)] = item;
        }
    }

    public static class ApplyChangeSetEntryVisitor
    {
        public static string GetMetaItemKey(MetaItem item, MonikerFactory monikerFactory)
        {
            return monikerFactory.GetMoniker(item);
        }
    }

    /// <summary>A source of a model (a fluent mapping, a model file, ...).</summary>
    public abstract class MetadataSource
    {
        public MetadataContainer GetModel()
        {
            return this.CreateModel();
        }

        protected abstract MetadataContainer CreateModel();
    }

    /// <summary>A model put together from several sources: the items of the later ones are added to the first.</summary>
    public class AggregateMetadataSource : MetadataSource
    {
        private readonly MetadataContainer[] containers;

        public AggregateMetadataSource(params MetadataContainer[] containers)
        {
            this.containers = containers;
        }

        protected override MetadataContainer CreateModel()
        {
            MetadataContainer result = MetadataWorker.CloneMetadataContainer(this.containers[0]);
            MetadataWorker worker = MetadataWorker.With(result);
            foreach (MetadataContainer other in this.containers.Skip(1))
            {
                foreach (MetaTable table in other.Tables.Concat(other.Views).Where(t => MetadataWorker.FindTableByName(result, t.Name, t.SchemaName) == null))
                {
                    worker.AddTable(MetadataWorker.CloneMetaTable(table, other));
                }
                foreach (MetaStoredProcedure procedure in other.StoredProcedures.Where(p => !result.StoredProcedures.Any(r => MetaItemComparer.Instance.Compare(r, p) == 0)))
                {
                    worker.AddStoredProcedure(MetadataWorker.CloneMetaStoredProcedure(procedure));
                }
                foreach (MetaPersistentType type in other.PersistentTypes.Where(t => MetadataWorker.FindMetaPersistentTypeByFullName(result, t.FullName) == null))
                {
                    worker.AddPersistentType(MetadataWorker.CloneMetaPersistentType(type, result));
                }
            }
            return result;
        }
    }
}

namespace Telerik.OpenAccess.Metadata
{
    /// <summary>A model read from a mapping XML; the kinds of source are told apart by their type only.</summary>
    public abstract class XmlMetadataSourceBase : MetadataSource
    {
    }

    /// <summary>A model read from the mapping attributes of the classes; told apart by its type only.</summary>
    public abstract class AttributesMetadataSource : MetadataSource
    {
    }
}
