/*
 * Keeps the installer log in memory: each Add call builds one line from the level, the sender's
 * type name and the message, and appends it both to the buffer of its kind and to the combined
 * buffer. The Get methods return the text gathered so far. One lock on the combined buffer covers
 * both appends, so lines from different threads stay whole and appear in the same order in both
 * buffers.
 */
using System;
using System.Text;

namespace Telerik.OpenAccess.AddinInstaller
{
    /// <summary>
    /// The installer's log: every step adds its errors, warnings and infos here; the setup writes
    /// the whole text to its log and the check form shows it filtered by kind.
    /// </summary>
    internal static class Logger
    {
        private static readonly StringBuilder all = new StringBuilder();
        private static readonly StringBuilder errors = new StringBuilder();
        private static readonly StringBuilder warnings = new StringBuilder();
        private static readonly StringBuilder infos = new StringBuilder();

        public static void AddError(object sender, string message)
        {
            Add(errors, "Error", sender, message);
        }

        public static void AddWarning(object sender, string message)
        {
            Add(warnings, "Warning", sender, message);
        }

        public static void AddInfo(object sender, string message)
        {
            Add(infos, "Info", sender, message);
        }

        public static string GetAll() { return all.ToString(); }

        public static string GetErrors() { return errors.ToString(); }

        public static string GetWarnings() { return warnings.ToString(); }

        public static string GetInfos() { return infos.ToString(); }

        private static void Add(StringBuilder kind, string level, object sender, string message)
        {
            // A Type sender is used as it is, so static code can pass typeof(...). Any other
            // object gives its runtime type, and null leaves the brackets empty.
            Type type = sender as Type ?? (sender == null ? null : sender.GetType());
            // For example, AddWarning(typeof(InstallationPaths), "x") gives "Warning
            // [InstallationPaths]: x" followed by a newline.
            string line = level + " [" + (type == null ? "" : type.Name) + "]: " + message + Environment.NewLine;
            lock (all)
            {
                kind.Append(line);
                all.Append(line);
            }
        }
    }
}
