/*
 * Keeps one entry per opened database connection and counts the metrics and events that arrive
 * afterwards. AddNewSummaryEntry appends an entry and makes it current. NewEventAdded and
 * NewMetricAdded update only that current entry and do nothing before one exists. ToString renders
 * all entries in insertion order.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class ProfilerSummary
    {
        private IList<ProfilerSummaryEntry> summaryEntries = new List<ProfilerSummaryEntry>();
        /// <summary>
        /// The most recently added entry. Earlier entries stop changing once a newer one is added.
        /// </summary>
        private ProfilerSummaryEntry curentSummaryEntry;

        public void AddNewSummaryEntry(DateTime databaseOpened, string connectionString)
        {
            var summaryEntry = new ProfilerSummaryEntry();
            summaryEntry.DatabaseOpened = databaseOpened;
            summaryEntry.ConnectionString = connectionString;
            summaryEntries.Add(summaryEntry);
            curentSummaryEntry = summaryEntry;
        }

        public void NewEventAdded(DateTime eventTimestamp)
        {
            if (curentSummaryEntry == null)
            {
                return;
            }

            curentSummaryEntry.NumberOfEvents++;
            curentSummaryEntry.LastEventTimestamp = eventTimestamp;
        }

        public void NewMetricAdded()
        {
            if (curentSummaryEntry == null)
            {
                return;
            }

            curentSummaryEntry.NumberOfMetrics++;
        }

        public override string ToString()
        {
            if (curentSummaryEntry == null)
            {
                // With no entry yet, the result is the default object text, the type's full name.
                return base.ToString();                
            }

            var sb = new StringBuilder();

            foreach (var summaryEntry in summaryEntries)
            {
                sb.AppendLine(string.Format("Database opened: {0:dddd, MMMM dd, yyyy HH:mm:ss}", summaryEntry.DatabaseOpened));
                sb.AppendLine(string.Format("Connection id: {0}", summaryEntry.ConnectionString));
                sb.AppendLine(string.Format("Number of metrics: {0}", summaryEntry.NumberOfMetrics));
                sb.AppendLine(string.Format("Number of events: {0}", summaryEntry.NumberOfEvents));
                // An entry with no events has a null timestamp, which string.Format renders as
                // empty text after the colon.
                sb.AppendLine(string.Format("Last event in session: {0}", summaryEntry.LastEventTimestamp));
                sb.AppendLine();
                sb.AppendLine();
            }

            return sb.ToString();
        }

        private class ProfilerSummaryEntry
        {
            public DateTime? DatabaseOpened { get; set; }

            public string ConnectionString { get; set; }

            public int NumberOfMetrics { get; set; }

            public int NumberOfEvents { get; set; }

            public DateTime? LastEventTimestamp { get; set; }
        }
    }
}
