namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;

    /// <summary>
    /// One sample of the runtime's counters, read by slot: 0-4 selects, deletes, inserts, updates,
    /// rows fetched; 5-12 transactions and errors; 13-30 connection and context pools; 31/32 and
    /// 37/38 second level cache object and query hits/misses; 45/46 cache cluster messages.
    /// </summary>
    [Serializable]
    public class DatabaseMetrics
    {
        public DatabaseMetrics(DateTime timestamp, long[] counters)
        {
            this.Timestamp = timestamp;
            this.Counters = counters;
        }

        public DateTime Timestamp { get; private set; }

        public long[] Counters { get; private set; }

        /// <summary>
        /// A counter; 0 for a slot the sample does not have.
        /// </summary>
        public long this[int slot]
        {
            get { return Counters != null && slot < Counters.Length ? Counters[slot] : 0; }
        }

        public int L2Cache_Object_HitRatio
        {
            get { return Ratio(31, 32); }
        }

        public int L2Cache_Query_HitRatio
        {
            get { return Ratio(37, 38); }
        }

        /// <summary>
        /// Percentage of the object cache in use, as the runtime reported it.
        /// </summary>
        public int L2Cache_Object_FillRatio { get; set; }

        /// <summary>
        /// Percentage of the query cache in use, as the runtime reported it.
        /// </summary>
        public int L2Cache_Query_FillRatio { get; set; }

        /// <summary>
        /// Hits as a percentage of hits and misses; 0 when there were neither.
        /// </summary>
        private int Ratio(int hitSlot, int missSlot)
        {
            long total = this[hitSlot] + this[missSlot];
            return total == 0 ? 0 : (int)(this[hitSlot] * 100 / total);
        }
    }
}
