namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// The window that shows an error message and its details.
    /// </summary>
    public interface IErrorView : IContainerView
    {
    }
}
