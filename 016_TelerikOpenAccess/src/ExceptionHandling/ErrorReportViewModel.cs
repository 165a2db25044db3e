/*
 * Backs the error report window: it holds the report, its item list and the settings, and exposes
 * save and send commands for the view to bind to. Assigning Report rebuilds Items from it.
 * Assigning Settings asks WPF to requery command availability, since both commands are enabled
 * only by flags on the settings. Executing a command fetches its service from the inherited
 * ServiceProvider, so a provider must be set first. Failures inside the save or send operation
 * become a message box shown over the view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Common.UI.ExceptionHandling.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
    public class ErrorReportViewModel : EhlViewModelBase<IErrorReportView>
    {
        #region Fields.
        private ErrorReport report;
        private ExceptionHandlingSettings settings;
        private IList<Item> items;
        private ICommand saveErrorReportCommand;
        private ICommand sendErrorReportCommand;
        #endregion

        #region Constructors.
        public ErrorReportViewModel(IErrorReportView view)
            : base(view)
        {
        }
        #endregion

        #region Properties.
        public virtual ErrorReport Report
        {
            get { return report; }
            set
            {
                if (report != value)
                {
                    report = value;
                    OnPropertyChanged("Report");

                    // Items is derived anew from each assigned report via ToItems, and raises its
                    // own change notification when the resulting list instance differs.
                    Items = report.ToItems();
                }
            }
        }

        public virtual ExceptionHandlingSettings Settings
        {
            get { return settings; }
            set
            {
                if (settings != value)
                {
                    settings = value;
                    OnPropertyChanged("Settings");

                    // CanExecute results depend on Settings, which WPF does not watch, so this
                    // forces bound buttons to re-evaluate their enabled state.
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        public virtual IList<Item> Items
        {
            get { return items; }
            set
            {
                if (items != value)
                {
                    items = value;
                    OnPropertyChanged("Items");
                }
            }
        }

        public virtual ICommand SaveErrorReportCommand
        {
            get
            {
                if (saveErrorReportCommand == null)
                {
                    // The command is created on first access and reused afterwards. The command
                    // parameter is ignored, and the can-execute check reads Settings each time it
                    // is queried.
                    saveErrorReportCommand = new RelayCommand(p => OnSaveErrorReportCommand(), p => CanSaveErrorReportCommand(), null);
                }
                return saveErrorReportCommand;
            }
        }

        public virtual ICommand SendErrorReportCommand
        {
            get
            {
                if (sendErrorReportCommand == null)
                {
                    sendErrorReportCommand = new RelayCommand(p => OnSendErrorReportCommand(), p => CanSendErrorReportCommand(), null);
                }
                return sendErrorReportCommand;
            }
        }
        #endregion

        #region Methods.
        protected virtual void OnSaveErrorReportCommand()
        {
            ISaveFileDialogService service = this.ServiceProvider.GetService<ISaveFileDialogService>();
            try
            {
                // The cast yields null when the view is not a Window. The dialog is limited to
                // .xml files.
                string fileName = service.Show(this.View as Window, ".xml", "Xml files (.xml)|*.xml");
                // A null or empty name means no file was chosen, so nothing is written.
                if (!string.IsNullOrEmpty(fileName))
                {
                    XmlPersistenceUtility.Serialize(fileName, Report);
                }
            }
            catch (Exception exception)
            {
                // The resource text is a format string that receives the exception message.
                string text = string.Format(ResourceFile.CannotSaveReportText, exception.Message);
                string caption = ResourceFile.CannotSaveReportCaption;
                ExceptionHandlingLayer.Instance.ShowMessage(this.View as Window, text, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        protected virtual bool CanSaveErrorReportCommand()
        {
            // With no settings assigned, both commands stay disabled.
            return Settings != null && Settings.AllowSaveErrorReport;
        }

        protected virtual void OnSendErrorReportCommand()
        {
            IErrorReportEmailSender service = this.ServiceProvider.GetService<IErrorReportEmailSender>();
            try
            {
                // Both the report and the current settings are handed to the sender.
                service.Send(Report, Settings);
            }
            catch (Exception ex)
            {
                string message = string.Format(ResourceFile.CannotSendReportText, ex.Message);
                string caption = ResourceFile.CannotSendReportCaption;
                ExceptionHandlingLayer.Instance.ShowMessage(this.View as Window, message, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        protected virtual bool CanSendErrorReportCommand()
        {
            return Settings != null && Settings.AllowEmailErrorReport;
        }
        #endregion
    }
}
