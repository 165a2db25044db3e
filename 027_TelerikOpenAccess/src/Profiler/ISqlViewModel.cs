/*
 * SQL view model contract that tests whether an untyped object is batched.
 */
namespace Telerik.OpenAccess.Profiler
{
    public interface ISqlViewModel
    {
        bool IsSqlEventBatched(object obj);
    }
}
