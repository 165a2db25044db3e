using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Profiler
{
    public interface IMetricsViewSettingsView : IView
    {
    }
}
