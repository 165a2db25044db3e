using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// The wizard page of the Where clause.
    /// </summary>
    public interface IFilterConfigurationView : IView
    {
    }
}
