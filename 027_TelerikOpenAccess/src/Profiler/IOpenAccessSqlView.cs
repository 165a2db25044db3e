/*
 * SQL view contract exposing optional start and end times, a method name and an update event.
 */
using System;

using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Profiler
{
    public interface IOpenAccessSqlView : IView
    {
        DateTime? StartTime { get; }
        DateTime? EndTime { get; }
        string MethodName { get; }
        event EventHandler UpdateDisplay;
    }
}
