// Stands in for the data-access runtime's check for the tables it keeps for itself (they are not
// model tables). The stand-in runtime creates no such tables, so its list starts empty.
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public partial class MetadataWorker
    {
        public static readonly HashSet<string> ReservedTableNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static bool IsReservedTable(MetaTable table, MetadataContainer container)
        {
            return table != null && ReservedTableNames.Contains(table.Name);
        }
    }
}
