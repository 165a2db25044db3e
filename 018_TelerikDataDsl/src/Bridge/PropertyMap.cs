/*
 * Holds one immutable rule that links two MetadataConstants keys to a delegate which updates a DSL
 * item from a meta item. The constructor's first key is exposed as RelationalKey and its second as
 * ConceptualKey.
 */
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.Bridge
{
    public class PropertyMap<TDslItem, TMetaItem>
    {
        MetadataConstants relationalKey;
        MetadataConstants conceptualKey;
        UpdateDslItemHandler<TDslItem, TMetaItem> updateDslItem;

        public PropertyMap(MetadataConstants dslDependency, MetadataConstants metaDependency, UpdateDslItemHandler<TDslItem, TMetaItem> updateAction)
        {
            this.relationalKey = dslDependency;
            this.conceptualKey = metaDependency;
            this.updateDslItem = updateAction;
        }

        public MetadataConstants RelationalKey
        {
            get { return relationalKey; }
        }

        public MetadataConstants ConceptualKey
        {
            get { return conceptualKey; }
        }

        public UpdateDslItemHandler<TDslItem, TMetaItem> UpdateDslItem
        {
            get { return updateDslItem; }
        }
    }
}
