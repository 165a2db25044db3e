/*
 * Code-behind for the open connection view, which only loads its XAML.
 */
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Profiler
{
	/// <summary>
	/// Interaction logic for OpenConnectionView.xaml
	/// </summary>
	public partial class OpenConnectionView : UserControl, IOpenConnectionView
	{
		public OpenConnectionView()
		{
			InitializeComponent();
		}
	}
}
