/*
 * Applies a predicate to primitive members. A null predicate is rejected at construction, and
 * Filter returns false for items that are not MetaPrimitiveMember, so the predicate sees only
 * primitive members.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
  using System;
  
  using Telerik.OpenAccess.Metadata;

  internal class PrimitivePropertyFilter : FilterBase<MetaPrimitiveMember>
  {
    private Func<MetaPrimitiveMember, bool> filterAction;

    public PrimitivePropertyFilter(Func<MetaPrimitiveMember, bool> filterAction)
    {
      if (filterAction == null)
      {
        throw new ArgumentNullException("filterAction");
      }

      this.filterAction = filterAction;
    }

    public override bool Filter(MetaItem item)
    {
      MetaPrimitiveMember prop = item as MetaPrimitiveMember;
      if (prop == null)
      {
        return false;
      }

      return this.filterAction(prop);
    }
  }
}
