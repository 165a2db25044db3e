namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// A view model with the view it is bound to.
    /// </summary>
    public interface IViewModel
    {
        IView View { get; }
    }
}
