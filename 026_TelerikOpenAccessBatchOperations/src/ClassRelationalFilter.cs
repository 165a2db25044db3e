/*
 * Matches persistent classes by their mapped table. Filter reads the class's Table and passes only
 * that to the predicate, so classes with no table are rejected without calling the predicate.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
  using System;

  using Telerik.OpenAccess.Metadata;
  using Telerik.OpenAccess.Metadata.Relational;

  internal class ClassRelationalFilter : FilterBase<MetaPersistentType>
  {
    private Func<MetaTable, bool> filterAction;

    public ClassRelationalFilter(Func<MetaTable, bool> filterAction)
    {
      if (filterAction == null)
      {
        throw new ArgumentNullException("filterAction");
      }

      this.filterAction = filterAction;
    }

    public override bool Filter(MetaItem item)
    {
      MetaPersistentType type = item as MetaPersistentType;
      if (type.Table == null)
      {
        return false;
      }

      return this.filterAction(type.Table);
    }
  }
}
