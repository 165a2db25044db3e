/*
 * Code-behind whose constructor only loads the XAML-defined content of an
 * IAssociationConceptualView control.
 */
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for AssociationConceptualView.xaml
	/// </summary>
	public partial class AssociationConceptualView : UserControl, IAssociationConceptualView
	{
		public AssociationConceptualView()
		{
			this.InitializeComponent();
		}
	}
}
