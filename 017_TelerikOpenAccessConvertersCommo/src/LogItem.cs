/*
 * Defines the record and event argument types used for reporting during a conversion. LogItem
 * pairs an event type and a source type with the item's name and a message. StringEventArgs
 * carries one string to event handlers.
 */
using System;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Event arguments that carry one text value, Info, to a handler.
    /// </summary>
    public class StringEventArgs : EventArgs
    {
        public StringEventArgs(string info)
        {
            this.Info = info;
        }
        public string Info { get; set; }
    }
    
    /// <summary>
    /// One log entry: what kind of event, where it came from, which item, and the message text.
    /// </summary>
    public class LogItem
    {
        public LogItem(EventType eventType, SourceType sourceType, string sourceItem, string message)
        {
            this.EventType = eventType;
            this.SourceType = sourceType;
            this.SourceItem = sourceItem;
            this.Message  = message;
        }

        public EventType EventType { get; set; }

        public SourceType SourceType { get; set; }

        public string SourceItem { get; set; }

        public string Message { get; set; }
    }
}
