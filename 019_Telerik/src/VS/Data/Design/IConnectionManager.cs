using System.Collections.Generic;
using EnvDTE;
using Telerik.OpenAccess.Config.Sql;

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
