using System.Windows;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Dialog asking whether a generated file replaces the one in the solution. The Window's own
	/// members serve IWindow and IView.
	/// </summary>
	public class GenerateFileConflictView : Window, IGenerateFileConflictView
	{
	}
}
