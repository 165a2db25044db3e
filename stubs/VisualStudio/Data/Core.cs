// Stands in for the provider registry of the VS data designer extensibility
// (Microsoft.VisualStudio.Data.Core in Microsoft.VisualStudio.Data.Core.dll).
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Data.Core
{
    public interface IVsDataProvider
    {
        object GetProperty(string name);

        Guid DeriveSource(string connectionString);

        T TryCreateObject<T>(Guid source);
    }

    public interface IVsDataProviderManager
    {
        IDictionary<Guid, IVsDataProvider> Providers { get; }
    }
}
