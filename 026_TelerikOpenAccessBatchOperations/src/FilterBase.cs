/*
 * Typed filter base: CanFilter reports whether an item is a T, so filters that do not apply are
 * skipped.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
  using Telerik.OpenAccess.Metadata;

  internal abstract class FilterBase<T> : IFilter
  {
    public abstract bool Filter(MetaItem item);

    public virtual bool CanFilter(MetaItem item)
    {
      return item is T;
    }
  }
}
