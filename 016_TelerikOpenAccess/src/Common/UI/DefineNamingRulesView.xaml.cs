/*
 * Code-behind for an IDefineNamingRulesView control whose constructor only loads its XAML-defined
 * content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for DefineNamingRulesView.xaml
	/// </summary>
	public partial class DefineNamingRulesView : UserControl, IDefineNamingRulesView
	{
		public DefineNamingRulesView()
		{
			this.InitializeComponent();
		}
	}
}
