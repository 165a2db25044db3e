namespace Telerik.OpenAccess.EFConverter.UI.ViewModels
{
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.EFConverter.UI.Views;
    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// Represent the start page view model.
    /// </summary>
    public class StartViewModel : PartViewModel<IStartView>
    {
        #region Static Fields and Constants

        private const string StartViewTitle = "Entity Framework Conversion Wizard";

        #endregion Static Fields and Constants

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StartViewModel" /> class.
        /// </summary>
        public StartViewModel() : this(new StartView())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartViewModel" /> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public StartViewModel(IStartView view)
            : base(view)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the title for the view model.
        /// </summary>
        public override string Title
        {
            get { return StartViewTitle; }
        }

        /// <summary>
        /// Gets the short name for the view model.
        /// </summary>
        public override string ShortName
        {
            get { return string.Empty; }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// After base activation the view asks WPF to requery command state, so wizard buttons
        /// reflect the current state each time the start page is shown.
        /// </summary>
        public override void Activate(IStoreDataContainer session)
        {
            base.Activate(session);

            this.View.RefreshState();
        }

        #endregion Public Methods
    }
}
