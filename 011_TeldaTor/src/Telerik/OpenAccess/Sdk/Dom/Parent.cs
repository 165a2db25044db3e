namespace Telerik.OpenAccess.Sdk.Dom
{
	/// <summary>
	/// What content can be added to: an element or a document.
	/// </summary>
	public interface Parent
	{
	}
}
