// Stands in for the data-access runtime, namespace Telerik.OpenAccess.SourceGeneration (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.SourceGeneration
{
    /// <summary>The engine a workbench project starts.</summary>
    public interface OpenAccessPMFInternal : TeldaTor.storagemanager.OpenAccessPersistenceManagerFactory
    {
    }
}
