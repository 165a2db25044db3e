/*
 * Specialises the mapping entry to a domain class paired with a persistent type.
 */
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
    internal class MetaClassMappingDetailsEntry : MappingDetailsEntry<DomainClass, MetaPersistentType>
    {
        public MetaClassMappingDetailsEntry(MetadataContainer ormMetaModel, DomainModel dslMetaModel)
            : base(ormMetaModel, dslMetaModel)
        {
        }

        /// <summary>
        /// This constructor takes the model element before the metadata item, the reverse of the
        /// base, and reorders them when chaining.
        /// </summary>
        public MetaClassMappingDetailsEntry(MetadataContainer ormMetaModel, DomainModel dslMetaModel, DomainClass dslMetaModelItem, MetaPersistentType ormMetaModelItem)
            : base(ormMetaModel, dslMetaModel, ormMetaModelItem, dslMetaModelItem)
        {
        }
    }
}
