/*
 * One executed SQL statement with its parameters and batch data, linked to the LINQ event that
 * caused it and to its analysis entry. The links are reached only through the Get/Set methods, not
 * as properties.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// One executed SQL statement, with its parameters and the LINQ event that caused it.
    /// </summary>
    [Serializable]
    public partial class SqlEventEntry : QueryEventEntry
    {
        private LinqEventEntry linqEvent;
        private AnalyzedSqlEventEntry analyzedSqlEventEntry;

        public string ShortSql { get; set; }

        public ObservableCollection<SQLParameterInfo> Parameters { get; set; }

        public IList<SQLBatchingInfo> BatchParameters { get; set; }

        public int BatchParameterCount { get; set; }

        public bool IsBatched
        {
            // Batched means BatchParameters was set, even to an empty list; BatchParameterCount is
            // not consulted.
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
    }
}
