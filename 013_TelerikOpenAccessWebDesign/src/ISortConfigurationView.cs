using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// The wizard page of the OrderBy clause.
    /// </summary>
    public interface ISortConfigurationView : IView
    {
    }
}
