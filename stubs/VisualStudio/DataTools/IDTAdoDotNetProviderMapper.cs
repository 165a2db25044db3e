// Stands in for the ADO.NET provider mapping service of Microsoft.VisualStudio.DataTools.Interop.dll
// (IDTAdoDotNetProviderMapper, IDTAdoDotNetProviderMapper2): invariant names to data providers and back.
using System;

namespace Microsoft.VisualStudio.DataTools.Interop
{
    public interface IDTAdoDotNetProviderMapper
    {
        Guid MapInvariantNameToGuid(string invariantName, string connectionString, bool encrypted);
    }

    public interface IDTAdoDotNetProviderMapper2 : IDTAdoDotNetProviderMapper
    {
        string MapInvariantToRuntimeInvariantName(string invariantName, string connectionString, bool encrypted);

        string MapRuntimeInvariantToInvariantName(string runtimeInvariantName, string connectionString, bool encrypted);
    }
}
