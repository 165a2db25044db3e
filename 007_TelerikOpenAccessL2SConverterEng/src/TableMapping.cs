using System.Collections.Generic;

using L2STable = System.Data.Linq.Mapping.MetaTable;
using OATable = Telerik.OpenAccess.Metadata.Relational.MetaTable;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
    /// <summary>
    /// Adds a reverse indexer keyed by the OpenAccess table. It scans all entries and returns the
    /// first key whose value matches, or null if none does.
    /// </summary>
    public class TableMapping : Dictionary<L2STable, OATable>
    {
        /// <summary>
        /// Gets the key of the element in the Dictionary by referencial equality of the value and not its hashcode.
        /// </summary>
        public L2STable this[OATable oaTable]
        {
            get
            {
                foreach (KeyValuePair<L2STable, OATable> item in this)
                {
                    if (item.Value == oaTable)
                    {
                        return item.Key;
                    }
                }
                return null;
            }
        }
    }
}
