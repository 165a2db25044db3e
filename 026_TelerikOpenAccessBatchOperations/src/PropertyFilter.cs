/*
 * Applies a predicate to member metadata items. The constructor rejects a null predicate, and
 * Filter returns false for items that are not MetaMember, so the predicate never receives null.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
  using System;

  using Telerik.OpenAccess.Metadata;

  internal class PropertyFilter : FilterBase<MetaMember>
  {
    private Func<MetaMember, bool> filterAction;

    public PropertyFilter(Func<MetaMember, bool> filterAction)
    {
      if (filterAction == null)
      {
        throw new ArgumentNullException("filterAction");
      }

      this.filterAction = filterAction;
    }

    public override bool Filter(MetaItem item)
    {
      MetaMember member = item as MetaMember;
      if (member == null)
      {
        return false;
      }

      return this.filterAction(member);
    }
  }
}
