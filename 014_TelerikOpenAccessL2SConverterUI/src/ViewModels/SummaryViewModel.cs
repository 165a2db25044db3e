/*
 * Backs the final page before conversion. It formats the backup directory and project name from
 * WizardSettings into display messages, mirrors the exclude-original-file choice, and round-trips
 * the ShowLog option. Settings are read on both Initialize and Activate, so values changed on
 * earlier pages appear each time the page is entered, while Deactivate writes only ShowLog back. A
 * null session skips loading or saving and also skips the base call.
 */
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.L2SConverter.UI.Views;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.L2SConverter.UI.ViewModels
{
    public class SummaryViewModel : PartViewModel<ISummaryView>
    {
        #region Fields

        private const string SummaryViewTitle = "Ready to convert";
        /// <summary>
        /// Example: backup directory C:\Proj_Backup gives Backup location for project:
        /// C:\Proj_Backup.
        /// </summary>
        private const string BackupLocationMessageFormat = "Backup location for project: {0}";
        private const string ProjectMessageFormat = "Project to be converted: {0}";

        private bool showExcludeOriginalFileMessage;
        private bool showLog;
        private string backupLocationMessage;
        private string projectMessage;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless form builds and uses its own SummaryView.
        /// </summary>
        public SummaryViewModel()
            : this(new SummaryView())
        {
        }

        public SummaryViewModel(ISummaryView view) : base(view)
        {
        }

        #endregion

        #region Properties

        public override string Title
        {
            get
            {
                return SummaryViewTitle;
            }
        }

        public override string ShortName
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Rebuilt from the settings on each load; the page only displays it.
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
                OnPropertyChanged("BackupLocationMessage");
            }
        }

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
                OnPropertyChanged("ProjectMessage");
            }
        }

        /// <summary>
        /// Copied from WizardSettings.ExcludeOriginalFile and never written back.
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
                OnPropertyChanged("ShowExcludeOriginalFileMessage");
            }
        }

        /// <summary>
        /// The only value this page stores back into WizardSettings.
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
                OnPropertyChanged("ShowLog");
            }
        }

        #endregion

        #region Overrides of PartViewModel<ISummaryViewModel,ISummaryView>

        /// <summary>
        /// Reloads the settings on every activation, before the base runs, so the messages reflect
        /// the latest choices.
        /// </summary>
        public override void Activate(IStoreDataContainer session)
        {
            if (session == null)
            {
                return;
            }

            UpdateViewModelFromSettings(session.GetData<WizardSettings>("WizardSettings"));

            base.Activate(session);
        }

        /// <summary>
        /// Clears the messages and flags even when the session is null; base.Initialize runs only
        /// when there is a session.
        /// </summary>
        public override void Initialize(IStoreDataContainer session)
        {
            ResetState();

            if (session == null)
            {
                return;
            }

            UpdateViewModelFromSettings(session.GetData<WizardSettings>("WizardSettings"));
            base.Initialize(session);
        }

        /// <summary>
        /// A null session skips saving ShowLog and skips base.Deactivate.
        /// </summary>
        public override void Deactivate(IStoreDataContainer session)
        {
            if (session == null)
            {
                return;
            }

            UpdateSettingsFromViewModel(session.GetData<WizardSettings>("WizardSettings"));

            base.Deactivate(session);
        }

        #endregion

        #region Protected

        /// <summary>
        /// string.Format renders a null argument as empty text, so a missing backup directory or
        /// project name leaves only the label.
        /// </summary>
        protected virtual void UpdateViewModelFromSettings(WizardSettings wizardSettings)
        {
            if (wizardSettings == null)
            {
                return;
            }

            this.BackupLocationMessage = string.Format(BackupLocationMessageFormat, wizardSettings.BackupDirectory);
            this.ProjectMessage = string.Format(ProjectMessageFormat, wizardSettings.ProjectName);
            this.ShowLog = wizardSettings.ShowLog;
            this.ShowExcludeOriginalFileMessage = wizardSettings.ExcludeOriginalFile;
        }

        /// <summary>
        /// The other summary values are derived from the settings, so only ShowLog needs saving.
        /// </summary>
        protected virtual void UpdateSettingsFromViewModel(WizardSettings wizardSettings)
        {
            if (wizardSettings == null)
            {
                return;
            }

            wizardSettings.ShowLog = this.ShowLog;
        }

        /// <summary>
        /// Uses the setters, so bound controls see the cleared values.
        /// </summary>
        protected virtual void ResetState()
        {
            this.BackupLocationMessage = null;
            this.ProjectMessage = null;
            this.ShowExcludeOriginalFileMessage = false;
            this.ShowLog = false;
        }

        #endregion
    }
}
