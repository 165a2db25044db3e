namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text.RegularExpressions;
    using Telerik.OpenAccess.Diagnostics;

    /// <summary>
    /// One executed SQL statement, with its parameters and the LINQ event that caused it.
    /// </summary>
    [Serializable]
    public class SqlEventEntry : QueryEventEntry
    {
        private LinqEventEntry linqEvent;
        private AnalyzedSqlEventEntry analyzedSqlEventEntry;

        public string ShortSql { get; set; }

        public ObservableCollection<SQLParameterInfo> Parameters { get; set; }

        public IList<SQLBatchingInfo> BatchParameters { get; set; }

        public int BatchParameterCount { get; set; }

        public bool IsBatched
        {
            get { return BatchParameters != null; }
        }

        public LinqEventEntry GetLinqEvent()
        {
            return this.linqEvent;
        }

        public void SetLinqEvent(LinqEventEntry value)
        {
            this.linqEvent = value;
        }

        public AnalyzedSqlEventEntry GetAnalyzedSqlEventEntry()
        {
            return this.analyzedSqlEventEntry;
        }

        public void SetAnalyzedSqlEventEntry(AnalyzedSqlEventEntry value)
        {
            this.analyzedSqlEventEntry = value;
        }

        /// <summary>
        /// The statement on one line, with the column list of a SELECT shown as "...".
        /// </summary>
        public static string CalculateShortSql(ITraceEvent traceEvent)
        {
            if (traceEvent == null || string.IsNullOrEmpty(traceEvent.Information))
            {
                return null;
            }

            string sql = Regex.Replace(traceEvent.Information.Trim(), "\\s+", " ");
            return Regex.Replace(sql, "^SELECT (.+?) FROM ", "SELECT ... FROM ", RegexOptions.IgnoreCase);
        }
    }
}
