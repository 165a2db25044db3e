/*
 * Holds counts of queries, fetched rows, inserts, updates and deletes for one timestamp, with a
 * compact text form.
 */
using System;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    public class DatabaseTraffic
    {
        public int Queries { get; set; }
        public int RowsFetched { get; set; }
        public int Inserts { get; set; }
        public int Updates { get; set; }
        public int Deletes { get; set; }

        public DateTime Timestamp { get; set; }

        public override string ToString()
        {
            // The text order is timestamp, inserts, updates, deletes, queries, rows, which differs
            // from the property order.
            return "TS(" + Timestamp + ") I( " + Inserts + ") U( " + Updates + ") D( " + Deletes + ") Q( " + Queries + ") R( " + RowsFetched + ")";
        }
    }
}
