namespace Telerik.OpenAccess.EFConverter.Engine
{
    using System;
    using System.Data.Metadata.Edm;
    using System.Linq;
    using Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Metadata.Relational;

    /// <summary>
    /// Defines factory for converters which are implementing EF to OA navigation property conversions.
    /// </summary>
    public class NavigationPropertyConverterFactory
    {
        /// <summary>
        /// Initializes a new instance of <see cref="NavigationPropertyConverterFactory"/> class.
        /// </summary>
        /// <param name="efMetaModel">EF Data Services' meta model.</param>
        /// <param name="oaMetaModel">OpenAccess' meta model.</param>
        /// <param name="csMappingCatalog">CS mapping catalog.</param>
        public NavigationPropertyConverterFactory(
            MetadataWorkspace efMetaModel,
            MetadataContainer oaMetaModel, 
            CSMappingCatalog csMappingCatalog)
        {
            // One instance per relationship kind is created and shared, so every converter works
            // on the same EF model, OpenAccess model and catalog.
            this.OneToManyConverter = new OneToManyConverter(efMetaModel, oaMetaModel, csMappingCatalog);
            this.ManyToManyConverter = new ManyToManyConverter(efMetaModel, oaMetaModel, csMappingCatalog);
            this.OneToOneConverter = new OneToOneConverter(efMetaModel, oaMetaModel, csMappingCatalog);
        }

        /// <summary>
        /// Gets factory property for one-to-many converter.
        /// </summary>
        /// <value>The OneToMany converter.</value>
        public NavigationPropertyConverterBase OneToManyConverter { get; private set; }

        /// <summary>
        /// Gets factory property for many-to-many converter.
        /// </summary>
        /// <value>The ManyToMany converter.</value>
        public NavigationPropertyConverterBase ManyToManyConverter { get; private set; }

        /// <summary>
        /// Gets factory property for one-to-one converter.
        /// </summary>
        /// <value>The OneToOne converter.</value>
        public NavigationPropertyConverterBase OneToOneConverter { get; private set; }

        /// <summary>
        /// Gets converter that implements conversion from EF to OA for given navigation property.
        /// </summary>
        /// <param name="navigationProperty">EF <see cref="NavigationProperty"/>.</param>
        /// <returns><see cref="NavigationPropertyConverterBase"/> instance.</returns>
        public virtual NavigationPropertyConverterBase GetConverter(NavigationProperty navigationProperty)
        {
            if (navigationProperty == null)
            {
                throw new ArgumentNullException("navigationProperty", "Cannot be null.");
            }

            // Both ends Many is the only case that needs a join table.
            if (navigationProperty.FromEndMember.RelationshipMultiplicity == RelationshipMultiplicity.Many
                && navigationProperty.ToEndMember.RelationshipMultiplicity == RelationshipMultiplicity.Many)
            {
                return this.ManyToManyConverter;
            }

            // One-to-one only when both ends are One or ZeroOrOne.
            if (navigationProperty.FromEndMember.RelationshipMultiplicity == RelationshipMultiplicity.One
                || navigationProperty.FromEndMember.RelationshipMultiplicity == RelationshipMultiplicity.ZeroOrOne)
            {
                if (navigationProperty.ToEndMember.RelationshipMultiplicity == RelationshipMultiplicity.One
                    || navigationProperty.ToEndMember.RelationshipMultiplicity == RelationshipMultiplicity.ZeroOrOne)
                {
                    return this.OneToOneConverter;
                }
            }

            // Every remaining mix of ends, one side Many and the other single, is treated as
            // one-to-many.
            return this.OneToManyConverter;
        }

        /// <summary>
        /// Gets converer that implements conversion from EF to OA for given OA entitiy (<paramref name="oaTable"/>).
        /// For EF2OA conversion CLR entity and EFEntitySet are suppressed and only entity metadata is converted.
        /// </summary>
        /// <param name="oaTable">OA entity expresed as <see cref="MetaTable"/>.</param>
        /// <returns><see cref="NavigationPropertyConverterBase"/> instance.</returns>
        public NavigationPropertyConverterBase GetConverter(MetaTable oaTable)
        {
            if (oaTable == null)
            {
                throw new ArgumentNullException("oaTable", "Cannot be null.");
            }

            // For table-driven lookup the join-table flag alone picks the converter; every other
            // table goes to one-to-many, one-to-one is never returned.
            if (!oaTable.IsJoinTable)
            {
                return this.OneToManyConverter;
            }

            return this.ManyToManyConverter;
        }
    }
}
