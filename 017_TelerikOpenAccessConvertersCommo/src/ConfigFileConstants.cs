/*
 * String names of the connectionStrings element and of the add entry's name, providerName and
 * connectionString attributes in a .NET configuration file.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    internal class ConfigFileConstants
    {
        public const string ConnectionStringsNode = "connectionStrings";
        public const string AddAttribute = "add";
        public const string ProviderNameAttribute = "providerName";
        public const string ConnectionStringNameAttribute = "name";
        public const string ConnectionStringAttribute = "connectionString";
    }
}
