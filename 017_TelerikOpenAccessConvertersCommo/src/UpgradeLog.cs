/*
 * Collects conversion results in four lists: properties, log items, manual actions and errors.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Converters.Common
{
    public class UpgradeLog
    {
        /// <summary>
        /// Starts every list empty rather than null, so callers can add to them at once.
        /// </summary>
        public UpgradeLog()
        {
            LogItems = new List<LogItem>();
            Properties = new List<Property>();
            ManualActions = new List<ManualAction>();
            Errors = new List<Error>();
        }

        public List<Property> Properties { get; set; }

        public List<LogItem> LogItems { get; set; }

        public List<ManualAction> ManualActions { get; set; }

        public List<Error> Errors { get; set; }
    }
}
