/*
 * Code-behind for the environment settings control; it does nothing beyond loading its XAML
 * layout.
 */
#region using directives

using System.Windows;
using System.Windows.Controls;
using Telerik.OpenAccess.Common.UI;

#endregion

namespace Telerik.OpenAccess.Profiler
{
	public partial class EnvironmentSettingsView : UserControl, IEnvironmentSettingsView
	{
		public EnvironmentSettingsView()
		{
			
			InitializeComponent();
		}
	}
}
