/*
 * Code-behind for the live data settings control, which only loads its XAML layout.
 */
#region using directives

using System.Windows.Controls;
using Telerik.OpenAccess.Common.UI;

#endregion

namespace Telerik.OpenAccess.Profiler
{
	public partial class LiveDataSettingsView : UserControl, ILiveDataSettingsView
	{
		public LiveDataSettingsView()
		{
			InitializeComponent();
		}
	}
}
