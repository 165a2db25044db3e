using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The wizard page where the domain model and the output projects are chosen.
    /// </summary>
    public interface ISelectDomainModelView : IView
    {
    }
}
