/*
 * Builds the adapter that supplies trace events: with a directory it reads files with the log
 * extension, otherwise it polls the online source at the events poll interval. The running
 * callback mirrors the loader state into information.EventLoaderRunning.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter.Adapter
{
    using System;
    using System.IO;
    using Telerik.OpenAccess.Diagnostics;

    public abstract partial class DataAdapter<T>
    {
        public static DataAdapter<ITraceEvent> CreateLogEventAdapter(DirectoryInfo directory, OnlineSourceConfiguration sourceInfo, ILogDataConfiguration configuration, ProfilerInformation information)
        {
            Action<bool> running = value => information.EventLoaderRunning = value;
            if (directory != null)
            {
                return new FileDataAdapter<ITraceEvent>(directory, LogFileExtension, running, configuration, information);
            }

            return new OnlineDataAdapter<ITraceEvent>(sourceInfo, LogFileExtension, running, configuration.EventsPollInterval, (client, last) =>
            {
                var events = new System.Collections.Generic.List<ITraceEvent>();
                // Events are requested from the id after the last one read, e.g. a last EventId of
                // 41 gives 42, and from 0 before any was read.
                foreach (ITraceEvent traceEvent in (System.Collections.IEnumerable)client.GetEvents(sourceInfo.DatabaseName, last == null ? 0 : last.EventId + 1))
                {
                    events.Add(traceEvent);
                }
                return events;
            }, configuration, information);
        }
    }
}
