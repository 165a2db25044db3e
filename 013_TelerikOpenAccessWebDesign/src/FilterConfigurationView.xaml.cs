namespace Telerik.OpenAccess.Web.Design {
    using System.Windows.Controls;
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// Represents a wizard page view which contains the FilterConfigurationForm control.
    /// </summary>
    public partial class FilterConfigurationView : UserControl, IFilterConfigurationView {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterConfigurationView"/> class.
        /// </summary>
        public FilterConfigurationView() {
            // InitializeComponent loads the XAML-defined content. Any code added to the
            // constructor that touches the content must come after it.
            this.InitializeComponent();
        }
    }
}
