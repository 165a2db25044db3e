/*
 * Contract for adding and deleting named connection strings in a configuration file whose full
 * path it exposes, with deletion reporting its outcome as a bool.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    public interface IUpdateConfigFileService
    {
        string ConfigFileFullPath { get; }
        void AddNewConnectionString(string connectionString, string connectionStringName, string providerName);
        bool DeleteConnectionString(string connectionStringName);

    }
}
