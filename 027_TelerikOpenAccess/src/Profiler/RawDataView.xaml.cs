/*
 * Window showing raw data that closes when Escape is pressed; all of its layout comes from XAML.
 */
#region using directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.OpenAccess.Common.UI;

#endregion

namespace Telerik.OpenAccess.Profiler
{
	public partial class RawDataView : Window, IRawDataView
	{
		public RawDataView()
		{
			InitializeComponent();
			KeyDown += new KeyEventHandler (RawDataView_KeyDown);
		}

		/// <summary>
		/// Keys other than Escape are ignored. If a focused child marks the Escape key event as
		/// handled, this handler does not receive it.
		/// </summary>
		void RawDataView_KeyDown (object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape) {
				Close ();
			}
		}
	}
}
