/*
 * Extends UpdateItem with the schema entities of one file; Tables starts as an empty list rather
 * than null.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.Converters.Common;

namespace Telerik.OpenAccess.L2SConverter.UI
{
    public class L2SUpdateItem : UpdateItem
    {
        public L2SUpdateItem()
        {
            this.Tables = new List<SchemaViewEntity>();
        }

        public List<SchemaViewEntity> Tables { get; set; }
    }
}
