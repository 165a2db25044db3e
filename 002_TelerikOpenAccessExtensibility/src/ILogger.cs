using System;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Defines the error logger that writes messages to a log file.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Occurs after a message has been written; gives the log file written to.
        /// </summary>
        event EventHandler<LogSavedEventArgs> LogSaved;

        void Write(object sender, string message, params object[] parameters);

        void Write(object sender, LoggerSettings settings, string message, params object[] parameters);
    }
}
