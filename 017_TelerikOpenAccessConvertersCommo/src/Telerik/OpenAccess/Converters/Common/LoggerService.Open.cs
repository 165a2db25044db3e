/*
 * Restores the in-memory upgrade log from an XML file in four passes, for properties, events,
 * manual actions and errors. Each entry is replayed through the same Log methods used while
 * logging live, so the restored log is built the same way as a live one.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    using System;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Reading a log back: OpenLog replaces the log in memory with the one SaveLog wrote to the
    /// file; ClearLog empties it.
    /// </summary>
    public abstract partial class LoggerService
    {
        public void OpenLog(string fileName)
        {
            XElement root = XDocument.Load(fileName).Root;
            // Clearing comes after the file is loaded, so a file that can't be read or parsed
            // leaves the current log untouched.
            this.ClearLog();

            foreach (XElement p in root.Elements(PropertiesAttribute).Elements(PropertyAttribute))
            {
                this.LogProperty((string)p.Attribute(NameAttribute), (string)p.Attribute(ValueAttribute));
            }

            foreach (XElement e in root.Elements(EventsAttribute).Elements(EventAttribute))
            {
                // Enum.Parse throws for a missing attribute or a name not in EventType or
                // SourceType; entries read before that point remain in the new log.
                this.LogEvent(
                    (EventType)Enum.Parse(typeof(EventType), (string)e.Attribute(EventTypeAttribute)),
                    (SourceType)Enum.Parse(typeof(SourceType), (string)e.Attribute(SourceTypeAttribute)),
                    (string)e.Attribute(SourceItemAttribute),
                    (string)e.Attribute(MessageAttribute));
            }

            foreach (XElement m in root.Elements(ManualActionsAttribute).Elements(ManualActionAttribute))
            {
                this.LogManualAction((string)m.Attribute(MessageAttribute));
            }

            foreach (XElement error in root.Elements(ErrorsAttribute).Elements(ErrorAttribute))
            {
                // An error element holds several message children, and they become the lines of a
                // single LogError call.
                this.LogError(error.Elements(MessageAttribute).Select(l => l.Value).ToArray());
            }
        }

        public void ClearLog()
        {
            this.upgradeLog = new UpgradeLog();
        }
    }
}
