using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Event that occurs on Error Reporting.
    /// </summary>
    public class SendErrorReportEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SendErrorReportEventArgs"/> class.
        /// </summary>
        public SendErrorReportEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SendErrorReportEventArgs"/> class.
        /// </summary>
        /// <param name="report">The report.</param>
        public SendErrorReportEventArgs(ErrorReport report)
        {
            // The report is kept as given; null is accepted and only a derived class can replace
            // it later.
            this.Report = report;
        }

        /// <summary>
        /// Gets the error report.
        /// </summary>
        /// <value>The error report.</value>
        public ErrorReport Report
        {
            get;
            // The setter is protected so handlers receiving the args cannot swap the report, while
            // subclasses still can.
            protected set;
        }
    }
}
