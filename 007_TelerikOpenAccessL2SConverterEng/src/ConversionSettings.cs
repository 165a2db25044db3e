using System.Collections.ObjectModel;
using System.Data.Linq.Mapping;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.L2SConverter.Engine.Dbml;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
    /// <summary>
    /// Contains project and conversion specific settings that direct the conversion.
    /// </summary>
    public class ConversionSettings : ConversionSettingsBase
    {
        /// <summary>
        /// Initializes a new instance of the ConversionSettings class.
        /// </summary>
        public ConversionSettings()
            : base()
        {
            // Starts empty rather than null so the builder can append views without a check; a
            // caller that assigns null through the setter undoes this.
            this.Views = new Collection<string>();
        }

        /// <summary>
        /// Holds a reference to an instance of MetaModel that describes the L2S database schema.
        /// </summary>
        public MetaModel MetaModel { get; set; }

        /// <summary>
        /// Represents a wrapper around the MetaModel type.
        /// </summary>
        public DbmlMetadataWorker MetadataWorker { get; set; }

        /// <summary>
        /// Contains the names of the selected db views to be handled.
        /// </summary>
        public Collection<string> Views { get; set; }
    }
}
