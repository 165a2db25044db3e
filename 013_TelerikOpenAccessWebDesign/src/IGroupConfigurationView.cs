using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// The wizard page of the GroupBy clause.
    /// </summary>
    public interface IGroupConfigurationView : IView
    {
    }
}
