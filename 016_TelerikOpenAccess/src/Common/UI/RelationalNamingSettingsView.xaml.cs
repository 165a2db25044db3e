/*
 * Code-behind for an IRelationalNamingSettingsView control whose constructor only loads its
 * XAML-defined content.
 */
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for RelationalNamingSettingsView.xaml
	/// </summary>
	public partial class RelationalNamingSettingsView : UserControl, IRelationalNamingSettingsView
	{
		public RelationalNamingSettingsView()
		{
			this.InitializeComponent();
		}
	}
}
