// Stands in for the add-in design library's configuration namespace (Telerik.OpenAccess.Sdk.Design.Config),
// whose config manager is the runtime's, so the wizards' "Config.ConfigManager" reaches it from
// inside Telerik.OpenAccess.Sdk.Design.
namespace Telerik.OpenAccess.Sdk.Design.Config
{
    public class ConfigManager : Telerik.OpenAccess.Config.ConfigManager
    {
        public ConfigManager(string configFileName, bool includeReferences, System.Reflection.Assembly assembly, object assemblyProvider, string connectionId)
            : base(configFileName, includeReferences, assembly, assemblyProvider, connectionId)
        {
        }
    }
}
