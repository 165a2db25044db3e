using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// The wizard page of the Where parameters.
    /// </summary>
    public interface IWhereParametersView : IView
    {
    }
}
