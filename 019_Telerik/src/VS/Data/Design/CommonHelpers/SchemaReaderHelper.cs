/*
 * Builds a schema reader for a project's database. The first overload returns null when the
 * project, the settings or the app-config connection string is missing. Otherwise it takes
 * backend, provider name and driver from the settings' backend configuration and passes them to
 * the second overload. The second overload translates the connection string for the project,
 * assembles one settings string, and asks MappingHandler for the reader.
 */
namespace Telerik.VS.Data.Design.CommonHelpers
{
	using EnvDTE;

	using Telerik.Data.Dsl;
	using Telerik.OpenAccess;
	using Telerik.OpenAccess.SPI;

    internal class SchemaReaderHelper
    {
        public static ISchemaReader GetReaderFromModelSettings(Project project, ModelSettings settings)
        {
            if (settings == null || project == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(settings.AppConfigConnectionString))
            {
                return null;
            }
            BackendConfiguration backendConfiguration = settings.BackendConfigurationSettings.BackendConfiguration;
            string backend = backendConfiguration.Backend;
            string providerName = backendConfiguration.ProviderName;
            string connectionString = settings.AppConfigConnectionString;
            string driver = backendConfiguration.Driver;
            return SchemaReaderHelper.GetReaderFromModelSettings(project, backend, providerName, connectionString, driver);
        }

        public static ISchemaReader GetReaderFromModelSettings(Project project, string backend, string providerName, string connectionString, string driver)
        {
            string translatedConnectionString = connectionString;
            // If translation throws, the error is swallowed and the raw connection string is used
            // as given.
            try
            {
                translatedConnectionString = Utils.TranslateConnectionString(project, providerName, connectionString, false);
            }
            catch
            {
            }
            if (!string.IsNullOrEmpty(driver))
            {
                // The driver is prefixed so that it becomes its own key; an empty or null driver
                // adds nothing.
                driver = string.Format(";Driver={0}", driver);
            }
            // For backend "b1", driver "d1" and connection "Data Source=." this gives
            // "Backend=b1;Driver=d1;connectionstring=Data Source=.".
            string settingsString = string.Format("Backend={0}{1};connectionstring={2}", backend, driver, translatedConnectionString);
            return TeldaTor.Relational.MappingHandler.GetSchemaReader(settingsString, providerName);
        }
    }
}
