// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Design.Wizard (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Design.Wizard
{
    public interface ITaskSpawner
    {
        IDictionary<string, object> Parameters { get; }
    }

    public enum WizardTaskStatus
    {
        WTS_Completed,
        WTS_CancelledByUser,
        WTS_CancelledByError,
    }
}
