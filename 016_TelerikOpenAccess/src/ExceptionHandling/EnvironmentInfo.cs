/*
 * Serializable snapshot of runtime and operating-system details: runtime and OS version strings,
 * the current and system directories, and a shutdown flag.
 */
using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    public class EnvironmentInfo
    {
        [DefaultValue(null)]
        public string CLRVersion { get; set; }
        [DefaultValue(null)]
        public string OSVersion { get; set; }
        [DefaultValue(null)]
        public string CurrentDirectory { get; set; }
        [DefaultValue(null)]
        public string SystemDirectory { get; set; }
        /// <summary>
        /// The declared default of false matches a run where no shutdown is under way.
        /// </summary>
        [DefaultValue(false)]
        public bool HasShutdownStarted { get; set; }
    }
}
