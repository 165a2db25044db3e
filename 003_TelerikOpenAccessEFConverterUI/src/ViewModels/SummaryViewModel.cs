/*
 * Shows the summary wizard page before conversion: a backup-location line, a project line, and
 * flags for the exclude-original-file message and the log option, all read from the session's
 * "WizardSettings" object. Initialize resets the page and loads these values. Activate loads them
 * again each time the page is shown, so choices made on earlier pages appear. Deactivate writes
 * back only ShowLog, the one value the user can change here. A null session makes each lifecycle
 * method return early without calling its base.
 */
namespace Telerik.OpenAccess.EFConverter.UI.ViewModels
{
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Converters.Common;
    using Telerik.OpenAccess.EFConverter.UI.Views;
    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// Represent the summary view model.
    /// </summary>
    public class SummaryViewModel : PartViewModel<ISummaryView>
    {
        #region Static Fields and Constants

        private const string SummaryViewTitle = "Ready to convert";
        /// <summary>
        /// The placeholder receives BackupDirectory. If that is null, string.Format inserts an
        /// empty string, so the line ends after the colon.
        /// </summary>
        private const string BackupLocationMessageFormat = "Backup location for project: {0}";
        /// <summary>
        /// The placeholder receives WizardSettings.ProjectName, formatted the same way as the
        /// backup line.
        /// </summary>
        private const string ProjectMessageFormat = "Project to be converted: {0}";

        #endregion Static Fields and Constants

        #region Fields

        private bool showExcludeOriginalFileMessage;
        private bool showLog;
        private string backupLocationMessage;
        private string projectMessage;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryViewModel" /> class.
        /// </summary>
        public SummaryViewModel() : this(new SummaryView())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryViewModel" /> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public SummaryViewModel(ISummaryView view)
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
            get { return SummaryViewTitle; }
        }

        /// <summary>
        /// Gets the short name for the view model.
        /// </summary>
        public override string ShortName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets or sets the backup location message.
        /// </summary>
        public virtual string BackupLocationMessage
        {
            get
            {
                return this.backupLocationMessage;
            }

            set
            {
                if (this.backupLocationMessage == value)
                {
                    return;
                }

                this.backupLocationMessage = value;
                this.OnPropertyChanged("BackupLocationMessage");
            }
        }

        /// <summary>
        /// Gets or sets the project message.
        /// </summary>
        public virtual string ProjectMessage
        {
            get
            {
                return this.projectMessage;
            }

            set
            {
                if (this.projectMessage == value)
                {
                    return;
                }

                this.projectMessage = value;
                this.OnPropertyChanged("ProjectMessage");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show exclude original file option.
        /// </summary>
        public virtual bool ShowExcludeOriginalFileMessage
        {
            get
            {
                return this.showExcludeOriginalFileMessage;
            }

            set
            {
                if (this.showExcludeOriginalFileMessage == value)
                {
                    return;
                }

                this.showExcludeOriginalFileMessage = value;
                this.OnPropertyChanged("ShowExcludeOriginalFileMessage");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show summary log.
        /// </summary>
        public virtual bool ShowLog
        {
            get
            {
                return this.showLog;
            }

            set
            {
                if (this.showLog == value)
                {
                    return;
                }

                this.showLog = value;
                this.OnPropertyChanged("ShowLog");
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Reloads before base.Activate, so the messages are current whenever the page is shown
        /// again after settings changed.
        /// </summary>
        public override void Activate(IStoreDataContainer session)
        {
            // A null session skips both the reload and base.Activate.
            if (session == null)
            {
                return;
            }

            this.UpdateViewModelFromSettings(session.GetData<WizardSettings>("WizardSettings"));

            base.Activate(session);
        }

        /// <summary>
        /// Initializes the specified session.
        /// </summary>
        /// <param name="session">The session.</param>
        public override void Initialize(IStoreDataContainer session)
        {
            // Clears earlier values first, so a null session leaves empty messages and both flags
            // false.
            this.ResetState();

            if (session == null)
            {
                return;
            }

            this.UpdateViewModelFromSettings(session.GetData<WizardSettings>("WizardSettings"));
            base.Initialize(session);
        }

        /// <summary>
        /// Deactivates the specified session.
        /// </summary>
        /// <param name="session">The session.</param>
        public override void Deactivate(IStoreDataContainer session)
        {
            if (session == null)
            {
                return;
            }

            this.UpdateSettingsFromViewModel(session.GetData<WizardSettings>("WizardSettings"));

            base.Deactivate(session);
        }

        #endregion Public Methods

        #region Methods

        protected virtual void UpdateViewModelFromSettings(WizardSettings wizardSettings)
        {
            if (wizardSettings == null)
            {
                return;
            }

            // Both messages are rebuilt from scratch. The setter raises a change notification only
            // when the text differs.
            this.BackupLocationMessage = string.Format(BackupLocationMessageFormat, wizardSettings.BackupDirectory);
            this.ProjectMessage = string.Format(ProjectMessageFormat, wizardSettings.ProjectName);
            this.ShowLog = wizardSettings.ShowLog;
            // Mirrors the exclude choice made on the settings page. This page only displays it and
            // never writes it back.
            this.ShowExcludeOriginalFileMessage = wizardSettings.ExcludeOriginalFile;
        }

        protected virtual void UpdateSettingsFromViewModel(WizardSettings wizardSettings)
        {
            if (wizardSettings == null)
            {
                return;
            }

            // ShowLog is the only value returned to the settings. The messages are derived and are
            // not stored back.
            wizardSettings.ShowLog = this.ShowLog;
        }

        /// <summary>
        /// Called only by Initialize. Activate overwrites these values without resetting them
        /// first.
        /// </summary>
        protected virtual void ResetState()
        {
            this.BackupLocationMessage = null;
            this.ProjectMessage = null;
            this.ShowExcludeOriginalFileMessage = false;
            this.ShowLog = false;
        }

        #endregion Methods
    }
}
