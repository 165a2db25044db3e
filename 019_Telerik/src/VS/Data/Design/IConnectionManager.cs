using System.Collections.Generic;
using EnvDTE;
using ConnectionString = Telerik.OpenAccess.Sdk.Design.Wizards.ConnectionString;

namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// The connection strings of the solution's projects, read from their configuration files.
    /// </summary>
    public interface IConnectionManager
    {
        Dictionary<Project, Dictionary<string, ConnectionString>> ConnStringsByProject { get; }

        void ExtractConnStringsIntoHash(Project project, bool createConfig);
    }
}
