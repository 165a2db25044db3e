using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Represents a colelction of similar sql events.
    /// </summary>
    public class AnalyzedSqlEventEntry : SqlEventEntry
    {
        /// <summary>
        /// Aggregates are recomputed from Events on every collection change; the setters below
        /// raise PropertyChanged only when a value actually changes.
        /// </summary>
        private int count;
        private DateTime? firstSeen;
        private int? rowsMax;
        private int? rowsMin;
        private int? rowsAverage;
        private int? rowsTotal;
        private int? durationMin;
        private int? durationMax;
        private int? durationAverage;
        private int? durationTotal;

        /// <summary>
        /// Gets the events in the current analyzed sql event collection.
        /// </summary>
        /// <value>The events.</value>
        public ObservableCollection<SqlEventEntry> Events { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzedSqlEventEntry"/> class.
        /// </summary>
        /// <param name="firstSeenQuery">The SQL event entry, which represents the query that was first seen on that query form.</param>
        public AnalyzedSqlEventEntry(SqlEventEntry firstSeenQuery)
        {
            // The group takes its statement text, short form and LINQ event from the first query
            // seen, so every later event added to Events is expected to share that query form.
            this.QueryStatement = firstSeenQuery.QueryStatement;
            this.ShortSql = firstSeenQuery.ShortSql;
            this.SetLinqEvent(firstSeenQuery.GetLinqEvent());
            // FirstSeen is taken from the seed query, not from Events, and is only cleared when
            // Events becomes empty.
            this.FirstSeen = firstSeenQuery.Timestamp;
            this.Events = new ObservableCollection<SqlEventEntry>();
            // Subscribing here keeps Count and the statistics in step with every add, remove,
            // replace or reset of Events.
            this.Events.CollectionChanged += this.CollectionChangedEvent;
        }

        /// <summary>
        /// Gets the total count of events contained in the current analyzed event entry.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get
            {
                return this.count;
            }

            private set
            {
                if (this.count != value)
                {
                    this.count = value;
                    this.OnPropertyChanged("Count");
                }
            }
        }

        /// <summary>
        /// Gets the time of the first event contained in the current analyzed event entry.
        /// </summary>
        /// <value>The first seen.</value>
        public DateTime? FirstSeen
        {
            get
            {
                return this.firstSeen;
            }

            private set
            {
                if (value != this.firstSeen)
                {
                    this.firstSeen = value;
                    this.OnPropertyChanged("FirstSeen");
                }
            }
        }

        /// <summary>
        /// Gets the maximum number of returned rows per query of all queries in the analyzed event entry.
        /// </summary>
        /// <value>The rows max.</value>
        public int? RowsMax
        {
            get
            {
                return this.rowsMax;
            }

            private set
            {
                if (this.rowsMax != value)
                {
                    this.rowsMax = value;

                    this.OnPropertyChanged("RowsMax");
                }
            }
        }

        /// <summary>
        /// Gets the minimum number of returned rows per query of all queries in the analyzed event entry.
        /// </summary>
        /// <value>The rows min.</value>
        public int? RowsMin
        {
            get
            {
                return this.rowsMin;
            }

            private set
            {
                if (this.rowsMin != value)
                {
                    this.rowsMin = value;

                    this.OnPropertyChanged("RowsMin");
                }
            }
        }

        /// <summary>
        /// Gets the average number of returned rows per query of all queries in the analyzed event entry.
        /// </summary>
        /// <value>The rows average.</value>
        public int? RowsAverage
        {
            get
            {
                return this.rowsAverage;
            }

            private set
            {
                if (this.rowsAverage != value)
                {
                    this.rowsAverage = value;

                    this.OnPropertyChanged("RowsAverage");
                }
            }
        }

        /// <summary>
        /// Gets the total number of returned rows of all queries in the analyzed event entry.
        /// </summary>
        /// <value>The rows total.</value>
        public int? RowsTotal
        {
            get
            {
                return this.rowsTotal;
            }

            private set
            {
                if (this.rowsTotal != value)
                {
                    this.rowsTotal = value;

                    this.OnPropertyChanged("RowsTotal");
                }
            }
        }

        /// <summary>
        /// Gets minimum duration of all queries in the analyzed event entry.
        /// </summary>
        /// <value>The duration min.</value>
        public int? DurationMin
        {
            get
            {
                return this.durationMin;
            }

            private set
            {
                if (this.durationMin != value)
                {
                    this.durationMin = value;

                    this.OnPropertyChanged("DurationMin");
                }
            }
        }

        /// <summary>
        /// Gets maximum duration of all queries in the analyzed event entry.
        /// </summary>
        /// <value>The duration max.</value>
        public int? DurationMax
        {
            get
            {
                return this.durationMax;
            }

            set
            {
                if (this.durationMax != value)
                {
                    this.durationMax = value;

                    this.OnPropertyChanged("DurationMax");
                }
            }
        }

        /// <summary>
        /// Gets average duration of all queries in the analyzed event entry.
        /// </summary>
        /// <value>The duration average.</value>
        public int? DurationAverage
        {
            get
            {
                return this.durationAverage;
            }

            private set
            {
                if (this.durationAverage != value)
                {
                    this.durationAverage = value;

                    this.OnPropertyChanged("DurationAverage");
                }
            }
        }

        /// <summary>
        /// Gets total duration of all queries in the analyzed event entry.
        /// </summary>
        /// <value>The duration total.</value>
        public int? DurationTotal
        {
            get
            {
                return this.durationTotal;
            }

            private set
            {
                if (this.durationTotal != value)
                {
                    this.durationTotal = value;

                    this.OnPropertyChanged("DurationTotal");
                }
            }
        }

        private void CollectionChangedEvent(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Count is set before the branch so that an empty collection reports 0.
            this.Count = this.Events.Count;
            if (this.Count > 0)
            {
                // The running maxima start at 0 and the minima at int.MaxValue, so the first event
                // with a value replaces them. Null durations and row counts add 0 to the totals.
                var totalDuration = 0;
                var maxDuration = 0;
                var minDuration = int.MaxValue;
                var maxRowsFetched = 0;
                var totalRowsFetched = 0;
                var minRowsFetched = int.MaxValue;
                foreach (var sqlEventEntry in this.Events)
                {
                    totalDuration += sqlEventEntry.Duration ?? 0;
                    maxDuration = this.Max(maxDuration, sqlEventEntry.Duration);
                    minDuration = this.Min(minDuration, sqlEventEntry.Duration);

                    totalRowsFetched += sqlEventEntry.RowsFetched ?? 0;
                    maxRowsFetched = this.Max(maxRowsFetched, sqlEventEntry.RowsFetched);
                    minRowsFetched = this.Min(minRowsFetched, sqlEventEntry.RowsFetched);
                }

                this.Count = this.Events.Count;
                // Averages divide by all events, including those with a null value, and round to
                // the nearest integer. For example, durations 10, 15 and null give 25 / 3 = 8.33,
                // which rounds to 8.
                var avgDuration = (int)Math.Round((double)totalDuration / this.Count);
                var avgRowsFetched = (int)Math.Round((double)totalRowsFetched / this.Count);

                // A computed 0 is published as null, so "no data" and "zero" look the same to
                // bindings. For example, a total of 0 rows gives RowsTotal = null.
                this.DurationMax = maxDuration != 0 ? maxDuration : (int?)null;
                this.DurationMin = minDuration != 0 && minDuration != int.MaxValue ? minDuration : (int?)null;
                this.DurationAverage = avgDuration != 0 ? avgDuration : (int?)null;
                this.DurationTotal = totalDuration != 0 ? totalDuration : (int?)null;

                this.RowsMin = minRowsFetched != 0 && minRowsFetched != int.MaxValue ? minRowsFetched : (int?)null;
                this.RowsMax = maxRowsFetched != 0 ? maxRowsFetched : (int?)null;
                this.RowsAverage = avgRowsFetched != 0 ? avgRowsFetched : (int?)null;
                this.RowsTotal = totalRowsFetched != 0 ? totalRowsFetched : (int?)null;
            }
            else
            {
                // With no events left, every statistic and FirstSeen reset to null, while Count
                // stays 0.
                this.FirstSeen = null;
                this.DurationMax = null;
                this.DurationMin = null;
                this.DurationAverage = null;
                this.DurationTotal = null;

                this.RowsMin = null;
                this.RowsMax = null;
                this.RowsAverage = null;
                this.RowsTotal = null;
            }
        }

        /// <summary>
        /// A null right-hand value leaves the running maximum unchanged.
        /// </summary>
        private int Max(int left, int? right)
        {
            if (!right.HasValue)
            {
                return left;
            }

            // Once right is known to have a value, this returns the larger of the two operands.
            return right < left && right.HasValue ? left : right.Value;
        }

        private int Min(int left, int? right)
        {
            if (!right.HasValue)
            {
                return left;
            }

            // Returns the smaller of the two operands.
            return right > left && right.HasValue ? left : right.Value;
        }
    }
}
