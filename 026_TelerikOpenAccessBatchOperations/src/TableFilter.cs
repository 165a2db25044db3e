/*
 * Wraps a predicate over MetaTable so that it can be used as a search filter.
 */
using System;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    internal class TableFilter : FilterBase<MetaTable>
    {
        #region Fields

        private Func<MetaTable, bool> filterAction;

        #endregion

        #region Constructor

        public TableFilter(Func<MetaTable, bool> filterAction)
        {
            this.filterAction = filterAction;
        }

        #endregion

        public override bool Filter(MetaItem item)
        {
            // The `as` cast gives null for items that are not tables, and that null is passed to
            // the predicate unchanged.
            MetaTable table = item as MetaTable;

            return this.filterAction.Invoke(table);
        }
    }
}
