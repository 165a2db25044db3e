/*
 * Code-behind for an ISetupDatabaseConnectionView control whose constructor only loads its
 * XAML-defined content.
 */
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for SetupDatabaseConnectionView.xaml
	/// </summary>
	public partial class SetupDatabaseConnectionView : UserControl, ISetupDatabaseConnectionView
	{
		public SetupDatabaseConnectionView()
		{
			this.InitializeComponent();
		}
	}
}
