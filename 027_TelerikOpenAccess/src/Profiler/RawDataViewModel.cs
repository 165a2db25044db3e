/*
 * Loads trace events from a log directory into a bindable list and shows the selected event's
 * public properties as text. LoadDataFromDirectory runs a log event adapter to completion on the
 * calling thread and copies its queue into TraceEvents. It then reports the first id, last id,
 * count and number of id gaps in a message box. Setting SelectedTraceEvent rebuilds
 * SelectedTraceEventInfo by reflection, and a null selection clears that text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;

using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Diagnostics;
using Telerik.OpenAccess.ProfilerDataAdapter;
using Telerik.OpenAccess.ProfilerDataAdapter.Adapter;
using Telerik.Windows.Data;

namespace Telerik.OpenAccess.Profiler
{
    public class RawDataViewModel : ViewModelBase<IRawDataView>, IDetailsViewModel
    {
        public RawDataViewModel()
            : this(new RawDataView())
        { }

        public RawDataViewModel(IRawDataView view) : base(view)
        { }

        public void LoadDataFromDirectory(DirectoryInfo directory) {
            if (directory == null) {
                return;
            }

            // The intervals are fixed here for this load rather than read from
            // ProfilerSettingsManager.
            LogFileDataConfiguration logFileDataConfig = new LogFileDataConfiguration
            {
                EventsPollInterval = 100,
                MetricsPollInterval = 3000,
                RetryInterval = 1000,
            };

            ProfilerInformation profilerInformation = new ProfilerInformation();

            DataAdapter<ITraceEvent> logEventAdapter =
                DataAdapter<ITraceEvent>.CreateLogEventAdapter(
                directory, null, logFileDataConfig, profilerInformation);

            // Blocks the caller until the adapter reports Done, checking every 500 ms.
            logEventAdapter.Start();
            while (!logEventAdapter.Done) {
                Thread.Sleep(500);
            }

            TraceEvents = new RadObservableCollection<ITraceEvent>();
            // The copy is taken while holding the monitor of the queue object, so other code that
            // locks the same object cannot change the queue during the copy.
            lock (logEventAdapter.Queue) {
                TraceEvents.AddRange(logEventAdapter.Queue);
            }

            // A log without events leaves the list empty, with no ids to count.
            if (TraceEvents.Count == 0) {
                return;
            }

            // Counts gaps in the id sequence: each event whose id is not the previous id plus one
            // adds one hole. Example: ids 5, 6, 9, 10 give start 4 and one hole.
            int oldId = 0;
            int counter=0;
            // Seeding oldId with the first id minus one makes the first event match oldId + 1, so
            // it never counts as a hole. For example, ids 3, 4, 5 give start 2 and zero holes.
            int start = oldId = TraceEvents.First().EventId-1;
            foreach (ITraceEvent info in TraceEvents) {
                if(info.EventId!=oldId+1) {
                    counter++;
                }
                oldId = info.EventId;
            }
            string msg = "Start id: " + start + " Last id: " 
                + TraceEvents.Last().EventId + " #: " + TraceEvents.Count + " Holes: " + counter;
            MessageBox.Show(msg);
        }

        #region RawDataView members

        private RadObservableCollection<ITraceEvent> traceEvents;
        public RadObservableCollection<ITraceEvent> TraceEvents {
            get {
                return traceEvents;
            }
            set {
                // The notification fires only when a different collection reference is assigned.
                // Adding items to the existing collection does not pass through this setter.
                if (traceEvents != value) {
                    traceEvents = value;
                    OnPropertyChanged("TraceEvents");
                }
            }
        }

        private ITraceEvent selectedTraceEvent;
        public ITraceEvent SelectedTraceEvent {
            get {
                return selectedTraceEvent;
            }
            set {
                if (selectedTraceEvent != value) {
                    selectedTraceEvent = value;
                    OnPropertyChanged("SelectedTraceEvent");
                    // Runs after the change notification, so SelectedTraceEventInfo is rebuilt for
                    // every new selection, including null.
                    SetTraceEventStringRepresentation(selectedTraceEvent);
                }
            }
        }

        private string selectedTraceEventInfo;
        public string SelectedTraceEventInfo {
            get {
                return selectedTraceEventInfo;
            }
            set {
                if (selectedTraceEventInfo != value) {
                    selectedTraceEventInfo = value;
                    OnPropertyChanged("SelectedTraceEventInfo");
                }
            }
        }

        private void SetTraceEventStringRepresentation(ITraceEvent traceEvent) {
            if (traceEvent == null) {
                SelectedTraceEventInfo = string.Empty;
                return;
            }

            StringBuilder eventInfo = new StringBuilder();

            var type = traceEvent.GetType();
            eventInfo.AppendFormat("Trace event type: {0}", type.Name);
            eventInfo.AppendLine();

            // Reads every public property of the event's runtime type, not only those declared on
            // ITraceEvent. Array values print one element per line, with a tab before every
            // element after the first. For example, an Ids array {1, 2} gives "Ids: 1" and then a
            // tab followed by "2". A null value prints as "null".
            foreach (var property in type.GetProperties()) {
                var propName = property.Name;
                var value = property.GetValue(traceEvent, null);

                if (value != null && typeof(Array).IsAssignableFrom(value.GetType())) {
                    eventInfo.AppendFormat("{0}: ", propName);

                    var array = value as Array;
                    for (int i = 0; i < array.Length; i++) {
                        if (i > 0) {
                            eventInfo.Append("\t");
                        }
                        eventInfo.AppendLine(array.GetValue(i).ToString());
                    }
                }
                else {
                    eventInfo.AppendFormat("{0}: {1}", propName, value != null ? value : "null");
                    eventInfo.AppendLine();
                }
            }

            SelectedTraceEventInfo = eventInfo.ToString();
        }

        #endregion

        #region IDetailsViewModel Members

        public string Title {
            get { return "Raw Data"; }
        }

        /// <summary>
        /// Exposes the base View through the IDetailsViewModel interface.
        /// </summary>
        IView IDetailsViewModel.View {
            get { return View; }
        }

        #endregion
    }
}
