namespace Telerik.OpenAccess.EFConverter.UI.Views
{
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for StartView.xaml.
    /// </summary>
    public partial class StartView : UserControl, IStartView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StartView" /> class.
        /// </summary>
        public StartView()
        {
            this.InitializeComponent();
        }

        #endregion Constructor

        #region Public Methods

        public void RefreshState()
        {
            // Makes WPF re-evaluate CanExecute of all commands, which it otherwise does only after
            // input events such as focus or key changes.
            CommandManager.InvalidateRequerySuggested();
        }

        #endregion Public Methods
    }
}
