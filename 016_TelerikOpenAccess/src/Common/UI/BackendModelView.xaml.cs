using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for BackendModelView.xaml
	/// </summary>
	public partial class BackendModelView : UserControl, IBackendModelView
	{
		public BackendModelView()
		{
			// Code-behind only loads the XAML; the page's content and behavior are defined there.
			this.InitializeComponent();
		}
	}
}
