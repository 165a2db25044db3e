namespace Telerik.OpenAccess.Profiler
{
    public interface ILinqView : IDataGridView
    {
    }
}
