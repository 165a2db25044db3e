using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping;

namespace Telerik.OpenAccess.EFConverter.Engine
{
	public class ConversionSettings : ConversionSettingsBase
	{
		public ConversionSettings()
		{
			// Empty rather than null so the values can be used before BuildConversionSettings
			// fills them.
			ConnectionStringName = string.Empty;
			InitialCatalog = string.Empty;
		}

		// The metadata workspace that will be converted.
		public System.Data.Metadata.Edm.MetadataWorkspace MetadataWorkspace { get; set; }

		// The C-S mappings of the model.
		public CSMappingCatalog CSMappingCatalog { get; set; }

		// The connection string.
		public string ConnectionString { get; set; }

		// The connection string name.
		public string ConnectionStringName { get; set; }

        // The original connection string name.
        public string OriginalConnectionStringName { get; set; }

		// The initial catalog.
		public string InitialCatalog { get; set; }

		// The provider class name.
		public string Provider { get; set; }
	}
}
