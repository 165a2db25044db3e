using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// The wizard page of where the data selection (select, where, order, group) is configured.
    /// </summary>
    public interface IConfigureDataSelectionView : IView
    {
    }
}
