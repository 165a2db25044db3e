/*
 * Wraps a predicate over persistent classes so a search engine can test metadata items: Filter
 * casts the item and passes it to the stored predicate, returning false when the item is null.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
  using System;

  using Telerik.OpenAccess.Metadata;
  using Telerik.OpenAccess.Metadata.Relational;

  internal class ClassFilter : FilterBase<MetaPersistentType>
  {
    private Func<MetaPersistentType, bool> filterAction;

    public ClassFilter(Func<MetaPersistentType, bool> filterAction)
    {
      this.filterAction = filterAction;
    }

    public override bool Filter(MetaItem item)
    {
      MetaPersistentType type = item as MetaPersistentType;
      if (item == null)
      {
        return false;
      }

      return this.filterAction(type);
    }
  }
}
