// Stands in for the data-access tools' upgrade logger (namespace
// Telerik.OpenAccess.Tools.Services.Logging): keeps the items an upgrade analysis or run logs.
using System.Collections.Generic;
using Telerik.OpenAccess.Tools.Interfaces;

namespace Telerik.OpenAccess.Tools.Services.Logging
{
    public class LogItem
    {
        public ActionType ActionType { get; set; }
        public EventType EventType { get; set; }
        public string ItemName { get; set; }
        public string SourceItem { get; set; }
        public string Message { get; set; }
    }

    public class UpgradeToolLoggerService : ILoggerService
    {
        private readonly List<LogItem> items = new List<LogItem>();

        public IList<LogItem> GetLogItems
        {
            get { return this.items; }
        }

        public void Log(ActionType action, EventType eventType, string itemName, string sourceItem, string message)
        {
            this.items.Add(new LogItem { ActionType = action, EventType = eventType, ItemName = itemName, SourceItem = sourceItem, Message = message });
        }
    }
}
