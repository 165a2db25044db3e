/*
 * Applies a predicate to column metadata items. The constructor rejects a null predicate, and
 * Filter returns false for anything that is not a MetaColumn, so only columns reach the predicate.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
  using System;
  using Telerik.OpenAccess.Metadata;
  using Telerik.OpenAccess.Metadata.Relational;

  internal class ColumnFilter : FilterBase<MetaColumn>
  {
    private Func<MetaColumn, bool> filterAction;

    public ColumnFilter(Func<MetaColumn, bool> filterAction)
    {
      if (filterAction == null)
      {
        throw new ArgumentNullException("filterAction");
      }

      this.filterAction = filterAction;
    }

    public override bool Filter(MetaItem item)
    {
      MetaColumn column = item as MetaColumn;
      if (column == null)
      {
        return false;
      }

      return this.filterAction(column);
    }
  }
}
