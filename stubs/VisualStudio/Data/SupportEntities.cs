// Stands in for Microsoft.VisualStudio.Data.Services.SupportEntities.IVsDataConnectionProperties
// (Microsoft.VisualStudio.Data.Services.dll): the parsed keys and values of a connection string.
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Data.Services.SupportEntities
{
    public interface IVsDataConnectionProperties : IDictionary<string, object>
    {
        void Parse(string connectionString);
    }
}
