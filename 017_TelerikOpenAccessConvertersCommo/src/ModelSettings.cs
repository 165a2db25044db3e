/*
 * Settings bag describing a model to generate: its name and namespace, the provider, the initial
 * catalog, and the connection strings, plus whether the app config should store the connection.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    public class ModelSettings
    {
        public string AppConfigConnectionPropertyName { get; set; }

        public string DesignTimeConnectionString { get; set; }

        public string AppConfigConnectionString { get; set; }

        public string InitialCatalog { get; set; }

        public string ModelName { get; set; }

        public string ModelNamespace { get; set; }

        /// <summary>
        /// When true, the connection string is meant to be written under
        /// AppConfigConnectionPropertyName.
        /// </summary>
        public bool SaveConnectionStringInAppConfig { get; set; }

        public string ProviderName { get; set; }
    }
}
