/*
 * Code-behind for a WPF user control that only loads its XAML and exposes itself through
 * IGroupConfigurationView.
 */
namespace Telerik.OpenAccess.Web.Design {
    using System.Windows.Controls;
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// Interaction logic for GroupConfigurationView.xaml
    /// </summary>
    public partial class GroupConfigurationView : UserControl, IGroupConfigurationView {
        public GroupConfigurationView() {
            this.InitializeComponent();
        }
    }
}
