namespace Telerik.OpenAccess.Sdk.Design.Helper
{
	/// <summary>
	/// The host's help viewer, as the dialogs' help providers call it.
	/// </summary>
	public interface IHelp
	{
		void DisplayTopicFromF1Keyword(string keyword);
		void DisplayTopicFromURL(string url);
	}
}
