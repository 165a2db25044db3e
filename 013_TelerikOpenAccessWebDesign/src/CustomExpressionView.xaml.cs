namespace Telerik.OpenAccess.Web.Design {
    using System.Windows.Controls;
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// Represents a view which hosts the CustomExpressionForm control.
    /// </summary>
    public partial class CustomExpressionView : UserControl, IView {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomExpressionView"/> class.
        /// </summary>
        public CustomExpressionView() {
            // InitializeComponent builds the content from the XAML file and must be the first
            // thing the constructor does.
            this.InitializeComponent();
        }
    }
}
