using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for ChooseDatabaseItemsView.xaml
	/// </summary>
	public partial class ChooseDatabaseItemsView : UserControl, IChooseDatabaseItemsView
	{
		public ChooseDatabaseItemsView()
		{
			// Code-behind only loads the XAML; the page's content and behavior are defined there.
			this.InitializeComponent();
		}
	}
}
