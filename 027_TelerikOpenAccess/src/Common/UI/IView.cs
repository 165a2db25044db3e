namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// All the views in the designer should implement this interface.
	/// The view model is typically bound to the DataContext object.
	/// </summary>
	public interface IView
    {
        /// <summary>
        /// Typed as object, so any view model can be bound here.
        /// </summary>
        object DataContext { get; set; }
    }
}
