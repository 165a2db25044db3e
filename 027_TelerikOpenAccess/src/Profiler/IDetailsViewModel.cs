/*
 * Details view model contract that exposes only its view.
 */
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Profiler
{
    public interface IDetailsViewModel
    {
        IView View { get; }
    }
}
