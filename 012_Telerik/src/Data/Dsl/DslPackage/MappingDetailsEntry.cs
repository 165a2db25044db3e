/*
 * Holds an ORM metadata container and a DSL domain model together with one item from each, typed
 * by the element and metadata item kinds. All four values are plain settable properties with no
 * checks, so callers can replace or clear any of them after construction.
 */
using Microsoft.VisualStudio.Modeling;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
    internal class MappingDetailsEntry<TModelElement, TMetaItem>
        where TModelElement : ModelElement
        where TMetaItem : MetaItem
    {
        private MetadataContainer ormMetaModel;
        private DomainModel dslMetaModel;
        private TMetaItem ormMetaModelItem = default(TMetaItem);
        private TModelElement dslMetaModelItem = default(TModelElement);

        /// <summary>
        /// Both item slots start at the default value of their type.
        /// </summary>
        public MappingDetailsEntry(MetadataContainer ormMetaModel, DomainModel dslMetaModel)
            : this(ormMetaModel, dslMetaModel, default(TMetaItem), default(TModelElement))
        {
 
        }

        /// <summary>
        /// The parameter order is metadata item first, then model element, and subclasses must
        /// follow it when chaining.
        /// </summary>
        public MappingDetailsEntry(MetadataContainer ormMetaModel, DomainModel dslMetaModel, TMetaItem ormMetaModelItem, TModelElement dslMetaModelItem)
        {
            this.ormMetaModel = ormMetaModel;
            this.dslMetaModel = dslMetaModel;
            this.dslMetaModelItem = dslMetaModelItem;
            this.ormMetaModelItem = ormMetaModelItem;
        }

        public TMetaItem OrmMetaModelItem
        {
            get { return this.ormMetaModelItem; }
            set { this.ormMetaModelItem = value; }
        }

        public TModelElement DslMetaModelItem
        {
            get { return this.dslMetaModelItem; }
            set { this.dslMetaModelItem = value; }
        }

        public MetadataContainer OrmMetaModel
        {
            get { return this.ormMetaModel; }
            set { this.ormMetaModel = value; }
        }

        public DomainModel DslMetaModel
        {
            get { return this.dslMetaModel; }
            set { this.dslMetaModel = value; }
        }
    }
}
