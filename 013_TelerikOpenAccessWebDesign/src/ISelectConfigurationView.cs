using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// The wizard page of the projection (Select).
    /// </summary>
    public interface ISelectConfigurationView : IView
    {
    }
}
