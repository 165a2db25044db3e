using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for NamingRulesNavigationView.xaml
	/// </summary>
	public partial class NamingRulesNavigationView : UserControl, INamingRulesView
	{
		public NamingRulesNavigationView()
		{
			// Code-behind only loads the XAML; the view's content and behavior are defined there.
			this.InitializeComponent();
		}
	}
}
