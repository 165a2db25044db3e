/*
 * Trace data view model contract with its view and title, navigation commands, stack trace frames,
 * a details view model and the selected item's timestamp.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Profiler
{
    public interface ITraceDataViewModel
    {
        IView View { get; }
        string Title { get; }

        /// <summary>
        /// Of the four commands, only this one can also be set.
        /// </summary>
        ICommand ShowEventOnChartCommand { get; set; }
        ICommand GoToSqlEventCommand { get; }
        ICommand GoToAnalyzedSqlEventCommand { get; }
        ICommand GoToLinqEventCommand { get; }

        IEnumerable<string> StackTraceFrames { get; }

        IDetailsViewModel DetailsViewModel { get; }

        DateTime GetSelectedTraceItemTimestamp();
    }
}
