/*
 * Appends timestamped trace messages to a log file in the project root when the trace switch level
 * is above Off. Initialize must run first: it opens the file and sets the shared initialized flag,
 * and until that succeeds TraceMessage and Uninitialize do nothing. An IOException while opening
 * is swallowed, which leaves tracing silently disabled. Uninitialize closes the writer and clears
 * the flag, so a later Initialize can open the file again.
 */
using System.Diagnostics;
using System.IO;
using EnvDTE;

namespace Telerik.VS.Data.Design
{
    public static class TraceUtils
    {
        #region Constants and Fields

        private static readonly string logFileName = "_OpenAccessModelWizard.log";

        private static bool initialized;

        private static StreamWriter logFileStreamWriter;

        /// <summary>
        /// The switch takes its level from configuration by this name; with no configured value its
        /// level is Off, so every method skips writing.
        /// </summary>
        private static TraceSwitch modelWizardTraceSwitch = new TraceSwitch("ModelWizardTraceSwitch", "General switch for OpenAccess Model Wizard");

        #endregion

        #region Public Properties

        public static bool TraceOn
        {
            get
            {
                return modelWizardTraceSwitch.Level > TraceLevel.Off;
            }
        }

        public static bool TraceVerbose
        {
            get
            {
                return modelWizardTraceSwitch.TraceVerbose;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Initializes the specified project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <exception cref="System.ArgumentNullException">
        /// project is null.
        /// </exception>
        public static void Initialize(Project project)
        {
            if (project == null)
            {
                throw new System.ArgumentNullException("project");
            }

            if (TraceOn)
            {
                DirectoryInfo projectRoot = OpenAccess.Common.UI.Utils.GetProjectRoot(project);
                try
                {
                    // FileMode.Append creates the file if it is missing and writes at its end, so
                    // logs from earlier runs are kept.
                    logFileStreamWriter = new StreamWriter(File.Open(projectRoot.FullName + @"\" + logFileName, FileMode.Append));
                    initialized = true;
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Uninitializes this instance.
        /// </summary>
        public static void Uninitialize()
        {
            // Checking initialized avoids closing a null writer when Initialize failed or was
            // never called.
            if (TraceOn && initialized)
            {
                initialized = false;
                logFileStreamWriter.Close();
                logFileStreamWriter = null;
            }
        }

        /// <summary>
        /// Traces the message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void TraceMessage(string message)
        {
            if (TraceOn == true && initialized)
            {
                // The timestamp uses the current culture's short date and time formats. The writer
                // is not flushed here, so text may stay buffered until Uninitialize closes it.
                logFileStreamWriter.Write(System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + ": ");
                logFileStreamWriter.WriteLine(message);
            }
        }

        #endregion
    }
}
