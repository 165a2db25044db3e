namespace Telerik.OpenAccess.EFConverter.UI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SummaryView.xaml.
    /// </summary>
    public partial class SummaryView : UserControl, ISummaryView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryView" /> class.
        /// </summary>
        public SummaryView()
        {
            // Loads the XAML markup. The view has no logic of its own.
            this.InitializeComponent();
        }

        #endregion Constructor
    }
}
