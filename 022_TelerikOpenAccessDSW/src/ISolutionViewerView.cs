using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The wizard page that previews the solution with the changes the wizard makes.
    /// </summary>
    public interface ISolutionViewerView : IView
    {
    }
}
