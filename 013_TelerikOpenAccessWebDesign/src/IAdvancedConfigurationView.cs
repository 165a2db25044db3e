using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// The wizard page of the advanced options (insert, update, delete).
    /// </summary>
    public interface IAdvancedConfigurationView : IView
    {
    }
}
