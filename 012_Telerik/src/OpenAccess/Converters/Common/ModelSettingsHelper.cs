/*
 * Copies the connection and provider values of a converter model settings object into a new DSL
 * ModelSettings instance.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    using Telerik.Data.Dsl;

    #region Helper classes
    public sealed class ModelSettingsHelper
    {
        private ModelSettingsHelper()
        {
        }

        public static Telerik.Data.Dsl.ModelSettings ConvertToDslModelSettings(ModelSettings modelSettings)
        {
            // Nested initializers write into the BackendConfiguration the new object already holds
            // rather than creating one, and saving to app config is always switched on, whatever
            // the input says.
            var result = new Telerik.Data.Dsl.ModelSettings
            {
                AppConfigConnectionPropertyName = modelSettings.AppConfigConnectionPropertyName,
                AppConfigConnectionString = modelSettings.AppConfigConnectionString,
                InitialCatalog = modelSettings.InitialCatalog,
                SaveConnectionStringInAppConfig = true,
                BackendConfigurationSettings =
                {
                    BackendConfiguration =
                    {
                        ProviderName = modelSettings.ProviderName
                    }
                }
            };

            return result;
        }
    }
    #endregion
}
