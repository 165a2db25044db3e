/*
 * Carries the application facts of an error report as plain strings. [Serializable] allows the
 * whole object to be serialized, and DefaultValue(null) lets serializers that honour it, such as
 * XmlSerializer, skip properties never set.
 */
using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// The application part of an error report.
    /// </summary>
    [Serializable]
    public class ApplicationInfo
    {
        [DefaultValue(null)]
        public string CommonAppDataPath { get; set; }

        [DefaultValue(null)]
        public string CompanyName { get; set; }

        [DefaultValue(null)]
        public string CurrentCulture { get; set; }

        [DefaultValue(null)]
        public string ExecutablePath { get; set; }

        [DefaultValue(null)]
        public string ProductName { get; set; }

        /// <summary>
        /// Kept as a string rather than a Version, so any text form is stored exactly as given.
        /// </summary>
        [DefaultValue(null)]
        public string ProductVersion { get; set; }

        [DefaultValue(null)]
        public string StartupPath { get; set; }
    }
}
