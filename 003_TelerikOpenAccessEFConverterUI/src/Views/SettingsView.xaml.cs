namespace Telerik.OpenAccess.EFConverter.UI.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SettingsView.xaml.
    /// </summary>
    public partial class SettingsView : UserControl, ISettingsView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsView" /> class.
        /// </summary>
        public SettingsView()
        {
            // Loads the XAML markup. The view has no logic of its own.
            this.InitializeComponent();
        }

        #endregion Constructors
    }
}
