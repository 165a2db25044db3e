/*
 * Code-behind for one INamingRulesView control; its constructor only loads the XAML-defined
 * content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for NamingRulesSmallView.xaml
	/// </summary>
	public partial class NamingRulesSmallView : UserControl, INamingRulesView
    {
		public NamingRulesSmallView()
		{
			this.InitializeComponent();
		}
	}
}
