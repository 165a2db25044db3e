/*
 * Code-behind for an options control with two handlers: one opens an information popup, and one
 * passes a hyperlink's target to the operating system.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Windows.Navigation;
using System.Windows.Controls.Primitives;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for AdvancedOptionsView.xaml
	/// </summary>
	public partial class AdvancedOptionsView : UserControl, IAdvancedOptionsView
	{
		public AdvancedOptionsView()
		{
			this.InitializeComponent();

			fluentInfoPopup.Closed += fluentInfoPopup_Closed;
		}

        /// <summary>
        /// Resets IsOpen to false if it still reads true when Closed is raised, so that the next
        /// true assignment from Image_MouseEnter is a real change and reopens the popup.
        /// </summary>
        private void fluentInfoPopup_Closed(object sender, System.EventArgs e)
        {
            if (fluentInfoPopup.IsOpen)
            {
                fluentInfoPopup.IsOpen = false;
            }
        }

		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			// Hands the address as a string to Process.Start, which launches the system's default
			// handler for it.
			Process.Start(e.Uri.ToString());
		}

		private void Image_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
		{
			fluentInfoPopup.IsOpen = true;
		}
	}
}
