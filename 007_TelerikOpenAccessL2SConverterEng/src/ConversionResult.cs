using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
    /// <summary>
    /// Contains information about the result of the conversion.
    /// </summary>
    public class ConversionResult : ConversionResultBase
    {
        /// <summary>
        /// Initializes a new instance of the ConversionResult class.
        /// </summary>
        /// <param name="oaModel">Represents the newly converted ORM mapping.</param>
        /// <param name="modelSettings">The settings of the converted model.</param>
        /// <param name="mapping">The mapping between the L2S data source model and the newly converted ORM mapping.</param>
        /// <param name="conversionSettings">The settings that directed the conversion.</param>
        public ConversionResult(MetadataContainer oaModel, ModelSettings modelSettings, L2StoOAMapping mapping, ConversionSettingsBase conversionSettings)
            : base(oaModel, modelSettings, conversionSettings)
        {
            // Only the mapping is kept here; the model, model settings and conversion settings are
            // stored by the base constructor.
            this.Mapping = mapping;
        }

        /// <summary>
        /// Gets or sets the mapping between the L2S data source model and the newly converted ORM mapping.
        /// </summary>
        public L2StoOAMapping Mapping { get; protected set; }
    }
}
