// Stands in for the data connection services of Microsoft.VSDesigner.dll: the project's settings
// connections (Microsoft.VSDesigner.VSDesignerPackage) and the design-time/run-time connection string
// converter (Microsoft.VSDesigner.Data.Local).
using System;
using EnvDTE;

namespace Microsoft.VSDesigner.VSDesignerPackage
{
    public enum ConnectionLocation
    {
        None,
        ProjectSettings,
        ProjectDataSourcesFolder
    }

    public class DataConnection
    {
        public DataConnection(string name, string providerName, string designTimeConnectionString, ConnectionLocation location)
        {
            this.Name = name;
            this.ProviderName = providerName;
            this.DesignTimeConnectionString = designTimeConnectionString;
            this.Location = location;
        }

        public string Name { get; private set; }

        public string ProviderName { get; private set; }

        public string DesignTimeConnectionString { get; private set; }

        public ConnectionLocation Location { get; private set; }
    }

    public interface IGlobalConnectionService
    {
        DataConnection[] GetConnections(IServiceProvider serviceProvider, Project project);
    }
}

namespace Microsoft.VSDesigner.Data.Local
{
    public interface IConnectionStringConverterService
    {
        string ToDesignTime(Project project, string runtimeConnectionString, string runtimeProviderName);

        string ToRunTime(Project project, string designTimeConnectionString, string designTimeProviderName);
    }

    public class ConnectionStringConverterServiceException : Exception
    {
        public ConnectionStringConverterServiceException(string message)
            : base(message)
        {
        }
    }
}
