using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Profiler
{
    public interface IExceptionsView : IView
    {
    }
}
