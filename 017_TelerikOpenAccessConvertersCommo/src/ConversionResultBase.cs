using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// The conversion result produced by converting an original data model. This data 
    /// is mapped to a OpenAccess-based data model and can be stored inside the OpenAccess repository.
    /// It can be serialized to a RLINQ file containing the OpenAccess-based data model in an XML-based format.
    /// </summary>
    public abstract class ConversionResultBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConversionResultBase" /> class.
        /// </summary>
        /// <param name="oaModel">The OA model.</param>
        /// <param name="modelSettings">The model settings.</param>
        /// <param name="conversionSettings">The conversion settings.</param>
        protected ConversionResultBase(MetadataContainer oaModel, ModelSettings modelSettings, ConversionSettingsBase conversionSettings)
        {
            // Nothing is checked for null here; each value is stored as passed in by the derived
            // result type.
            this.OAMetaModel = oaModel;
            this.ModelSettings = modelSettings;
            this.ConversionSettings = conversionSettings;
        }

        /// <summary>
        /// Gets or sets the settings used to create the conversion result.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public ModelSettings ModelSettings { get; set; }

        /// <summary>
        /// These are the settings the engine was run with in ConvertToOA, kept with the result so
        /// later steps can read the namespace and project language.
        /// </summary>
        public ConversionSettingsBase ConversionSettings { get; set; }

        /// <summary>
        /// Gets the result of the conversion. It is the model mapped to OpenAccess types.
        /// </summary>
        public MetadataContainer OAMetaModel { get; protected set; }
    }
}
