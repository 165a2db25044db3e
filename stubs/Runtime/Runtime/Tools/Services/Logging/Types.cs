// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Tools.Services.Logging (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Tools.Services.Logging
{
    public enum ActionType
    {
        UPGRADE,
        ANALYZE,
    }

    public enum EventType
    {
        Created,
        Info,
        Converted,
        Skipped,
        Information,
        Warning,
        Error,
        Failure,
    }
}
