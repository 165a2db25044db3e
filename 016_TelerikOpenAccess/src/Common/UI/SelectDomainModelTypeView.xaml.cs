/*
 * Code-behind whose constructor only loads the XAML-defined content of an
 * ISelectDomainModelTypeView control.
 */
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for SelectDomainModelTypeView.xaml
	/// </summary>
	public partial class SelectDomainModelTypeView : UserControl, ISelectDomainModelTypeView
	{
		public SelectDomainModelTypeView()
		{
			this.InitializeComponent();
		}
	}
}
