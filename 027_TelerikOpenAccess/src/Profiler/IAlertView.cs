namespace Telerik.OpenAccess.Profiler
{
    public interface IAlertView : IDataGridView
    {
    }
}
