/*
 * Hosts the alert details view and swallows F5 presses aimed at its web browser.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.OpenAccess.Profiler
{
	/// <summary>
	/// Interaction logic for AlertDetailsView.xaml
	/// </summary>
	public partial class AlertDetailsView : UserControl, IAlertDetailsView
	{
		public AlertDetailsView()
		{
			InitializeComponent();
		}

		private void WebBrowser_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Handling F5 here, during the preview (tunneling) pass, keeps the key from reaching
			// the control below.
			if (e.Key == Key.F5)
			{
				e.Handled = true;
			}
		}
	}
}
