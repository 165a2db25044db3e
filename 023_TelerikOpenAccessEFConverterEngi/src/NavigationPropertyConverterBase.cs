namespace Telerik.OpenAccess.EFConverter.Engine
{
    using System;
    using System.Data.Metadata.Edm;
    using Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping;
    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// Base class for classes that implement navigation property converting from EF to OA.
    /// </summary>
    public abstract class NavigationPropertyConverterBase
    {
        /// <summary>
        /// Initializes a new instance of <see cref="NavigationPropertyConverterBase"/> class.
        /// </summary>
        /// <param name="efMetaModel">EF Data Services' meta model.</param>
        /// <param name="oaMetaModel">OpenAccess' meta model.</param>
        /// <param name="csMappingCatalog">CS mapping catalog.</param>
        protected NavigationPropertyConverterBase(MetadataWorkspace efMetaModel, MetadataContainer oaMetaModel, CSMappingCatalog csMappingCatalog)
        {
            // All three collaborators are required up front, so derived converters can use the
            // properties without their own null checks.
            if (efMetaModel == null)
            {
                throw new ArgumentNullException("efMetaModel", "Value cannot be null.");
            }

            if (oaMetaModel == null)
            {
                throw new ArgumentNullException("oaMetaModel", "Value cannot be null.");
            }

            if (csMappingCatalog == null)
            {
                throw new ArgumentNullException("csMappingCatalog", "Value cannot be null.");
            }

            // The properties have protected setters, so a derived converter may swap a model after
            // construction; nothing here re-validates that.
            this.EfMetaModel = efMetaModel;
            this.OaMetaModel = oaMetaModel;
            this.CsMappingCatalog = csMappingCatalog;
        }

        /// <summary>
        /// Gets or sets the EF meta model.
        /// </summary>
        /// <value>The EF meta model.</value>
        protected MetadataWorkspace EfMetaModel { get; set; }

        /// <summary>
        /// Gets or sets the OpenAccess meta model.
        /// </summary>
        /// <value>The OpenAccess meta model.</value>
        protected MetadataContainer OaMetaModel { get; set; }

        /// <summary>
        /// Gets or sets the CS mapping catalog.
        /// </summary>
        /// <value>The CS mapping catalog</value>
        protected CSMappingCatalog CsMappingCatalog { get; set; }

        /// <summary>
        /// Populates OpenAccess navigation members over already created OpenAccess types.
        /// </summary>
        /// <param name="oaType">CLR OpenAccess type.</param>
        /// <param name="navigationProperty">EF <see cref="NavigationProperty"/>.</param>
        public abstract void PopulateNavigationTypeMembers(MetaPersistentType oaType, NavigationProperty navigationProperty);
    }
}
