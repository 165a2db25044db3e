namespace Telerik.OpenAccess.Extensibility.Contracts.Extensibility
{
	/// <summary>
	/// UI service for wizard addins
	/// </summary>
	public interface IAddinUIService
	{
		/// <summary>
		/// Method which will show UI.
		/// </summary>
		/// <param name="window">
		/// The window.
		/// </param>
		/// <returns>
		/// The dialog result, or null if none.
		/// </returns>
		bool? ShowDialog(object window);
	}
}
