namespace Telerik.OpenAccess.Web.Design {
    using System.Windows.Controls;
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// Represents a view that hosts the AdvancedConfigurationForm control.
    /// </summary>
    public partial class AdvancedConfigurationView : UserControl, IAdvancedConfigurationView {
        /// <summary>
        /// InitializeComponent loads the XAML content and must run before the view is shown.
        /// </summary>
        public AdvancedConfigurationView() {
            this.InitializeComponent();
        }
    }
}
