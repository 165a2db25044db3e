namespace Telerik.OpenAccess.Profiler
{
    public interface ISqlView : IDataGridView
    {
    }
}
