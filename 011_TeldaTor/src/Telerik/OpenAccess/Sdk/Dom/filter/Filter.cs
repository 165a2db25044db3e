namespace Telerik.OpenAccess.Sdk.Dom.filter
{
	/// <summary>
	/// Selects nodes of an element's content.
	/// </summary>
	public interface Filter
	{
		bool matches(object obj);
	}
}
