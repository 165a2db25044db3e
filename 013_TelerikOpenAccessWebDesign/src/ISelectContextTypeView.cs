using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// The wizard page of where the context type and the entity set are chosen.
    /// </summary>
    public interface ISelectContextTypeView : IView
    {
    }
}
