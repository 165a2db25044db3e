/*
 * Matches primitive members by their mapped column. The predicate receives the member's Column,
 * and members with no column fail without calling it.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
  using System;

  using Telerik.OpenAccess.Metadata;
  using Telerik.OpenAccess.Metadata.Relational;

  internal class PrimitivePropertyRelationalFilter : FilterBase<MetaPrimitiveMember>
  {
    private Func<MetaColumn, bool> filterAction;

    public PrimitivePropertyRelationalFilter(Func<MetaColumn, bool> filterAction)
    {
      if (filterAction == null)
      {
        throw new ArgumentNullException("filterAction");
      }

      this.filterAction = filterAction;
    }

    /// <summary>
    /// Navigation members are reported as applicable even though Filter always rejects them. While
    /// this filter is in the engine's list, every navigation member is therefore removed from the
    /// results instead of passing untested.
    /// </summary>
    public override bool CanFilter(MetaItem item)
    {
      if (item is MetaPrimitiveMember || item is MetaNavigationMember)
      {
        return true;
      }

      return false;
    }

    public override bool Filter(MetaItem item)
    {
      if (item is MetaNavigationMember)
      {
        return false;
      }

      MetaPrimitiveMember primitive = item as MetaPrimitiveMember;
      if (primitive == null)
      {
        return false;
      }

      if (primitive.Column == null)
      {
        return false;
      }

      return this.filterAction(primitive.Column);
    }
  }
}
