using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for NamingRulesView.xaml
	/// </summary>
	public partial class NamingRulesView : UserControl, INamingRulesView
	{
		public NamingRulesView()
		{
			// Code-behind only loads the XAML; the view's content and behavior are defined there.
			this.InitializeComponent();
		}
	}
}
