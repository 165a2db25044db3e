/*
 * View model for the main error window. It holds the message, report and settings, and derives
 * header and help texts from the settings. It exposes three lazily created relay commands whose
 * availability follows the settings flags. Setting Settings raises change notices for every
 * derived property and makes WPF re-query the commands. Sending uses the IErrorReportEmailSender
 * service, while viewing the report or the example opens a child modal window from a factory
 * service.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Common.UI.ExceptionHandling.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class MainViewModel

	public class MainViewModel : EhlViewModelBase<IMainView>
	{
		#region Data

		private ErrorMessage msg;
		/// <summary>
		/// Normally the one-item list built by the Message setter, unless a caller sets Messages
		/// directly.
		/// </summary>
		private IEnumerable<ErrorMessage> msgs;
		private ErrorReport rpt;
		private ExceptionHandlingSettings sett;

		private ICommand sendErrorReportCommand;
		private ICommand viewErrorReportCommand;
		private ICommand viewExampleCommand;

		#endregion

		#region Construction
		public MainViewModel(IMainView view)
            : base(view)
        {
		}

		#endregion

		#region Properties

        /// <summary>
        /// The comparison is by reference, so assigning the same instance raises nothing. Assigning
        /// null yields a list holding a single null entry.
        /// </summary>
        public virtual ErrorMessage Message
		{
			get
			{
				return msg;
			}
			set
			{
				if (msg != value)
				{
					msg = value;
					OnPropertyChanged("Message");

					Messages = new List<ErrorMessage> { value };
					// This asks WPF to re-run every command's CanExecute, because availability may
					// depend on the new state.
					CommandManager.InvalidateRequerySuggested();
				}
			}
		}
		
		public virtual IEnumerable<ErrorMessage> Messages
		{
			get
			{
				return msgs;
			}
			set
			{
				if (msgs != value)
				{
					msgs = value;
					OnPropertyChanged("Messages");
				}
			}
		}

		public virtual ErrorReport Report
		{
			get
			{
				return rpt;
			}
			set
			{
				if (rpt != value)
				{
					rpt = value;
					OnPropertyChanged("Report");
					CommandManager.InvalidateRequerySuggested();
				}
			}
		}

		/// <summary>
		/// HeaderText, HelpCompanyText, CreatedReportText and IsSendErrorReportEnabled have no
		/// backing fields and are computed from Settings. They are only refreshed in the UI through
		/// the extra notifications raised here.
		/// </summary>
		public virtual ExceptionHandlingSettings Settings
		{
			get
			{
				return sett;
			}
			set
			{
				if (sett != value)
				{
					sett = value;
					OnPropertyChanged("Settings");

					OnPropertyChanged("HelpCompanyText");
					OnPropertyChanged("CreatedReportText");
					OnPropertyChanged("HeaderText");
					OnPropertyChanged("IsSendErrorReportEnabled");
					CommandManager.InvalidateRequerySuggested();
				}
			}
		}

		/// <summary>
		/// With ProductName "Foo", the header is the format text filled with "Foo"; with null
		/// settings or an empty name, it is the plain header text.
		/// </summary>
		public virtual string HeaderText
		{
			get
			{
				if (Settings != null && !string.IsNullOrEmpty(Settings.ProductName))
				{
					return string.Format(ResourceFile.HeaderFormatText, Settings.ProductName);
				}
				return ResourceFile.HeaderText;
			}
		}

		public virtual string HelpCompanyText
		{
			get
			{
				if (Settings != null && !string.IsNullOrEmpty(Settings.CompanyName))
				{
					return string.Format(ResourceFile.HelpCompanyFormatText, Settings.CompanyName);
				}
				return ResourceFile.HelpCompanyText;
			}
		}

		public virtual string CreatedReportText
		{
			get
			{
				if (Settings != null && !string.IsNullOrEmpty(Settings.CompanyName))
				{
					return string.Format(ResourceFile.CreatedReportFormatText, Settings.CompanyName);
				}
				return ResourceFile.CreatedReportText;
			}
		}

		/// <summary>
		/// Null settings disable sending. Default follows AllowEmailErrorReport, Custom is always
		/// enabled, and None is always disabled. Any other enum value counts as enabled.
		/// </summary>
		public virtual bool IsSendErrorReportEnabled
		{
			get
			{
				if (Settings == null)
				{
					return false;
				}

				switch (Settings.SendErrorReportBehaviour)
				{
					case SendErrorReportBehaviour.Default:
						{
							return Settings.AllowEmailErrorReport;
						}
					case SendErrorReportBehaviour.Custom:
						{
							return true;
						}
					case SendErrorReportBehaviour.None:
						{
							return false;
						}
					default:
						{ 
							return true;
						}
				};
			}
		}

		/// <summary>
		/// Built on first read and cached, so the view always binds to the same instance.
		/// </summary>
		public virtual ICommand SendErrorReportCommand
		{
			get
			{
				return sendErrorReportCommand ??
					   (sendErrorReportCommand =
						new RelayCommand(p => OnSendErrorReportCommand(), p => CanSendErrorReportCommand()));
			}
		}

		public virtual ICommand ViewErrorReportCommand
		{
			get
			{
				return viewErrorReportCommand ??
					   (viewErrorReportCommand =
						new RelayCommand(p => OnViewErrorReportCommand(), p => CanViewErrorReportCommand()));
			}
		}

		public virtual ICommand ViewExampleCommand
		{
			get
			{
                return viewExampleCommand ??
                       (viewExampleCommand = new RelayCommand(p => OnViewExampleCommand(), p => CanViewExampleCommand()));
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Only the Default behaviour sends from here; every other value returns without action.
		/// When run through the command, Settings is non-null, because CanExecute is false for null
		/// settings.
		/// </summary>
		protected virtual void OnSendErrorReportCommand()
		{
			if(Settings.SendErrorReportBehaviour != SendErrorReportBehaviour.Default)
			{
				return;
			}

			IErrorReportEmailSender emailSender = ServiceProvider.GetService<IErrorReportEmailSender>();
			try
			{
				emailSender.Send(Report, Settings);
				// Setting DialogResult to true closes the modal main window after a successful
				// send.
				View.DialogResult = true;
			}
			catch(Exception ex)
			{
				ExceptionHandlingLayer.Instance.ShowMessage(
					View as Window,
					string.Format(ResourceFile.CannotSendReportText, ex.Message),
					ResourceFile.CannotSendReportCaption,
					MessageBoxButton.OK,
					MessageBoxImage.Asterisk);
			}
		}

		protected virtual bool CanSendErrorReportCommand()
		{
			return IsSendErrorReportEnabled;
		}

		protected virtual void OnViewErrorReportCommand()
		{
			// The child window is owned by this view, so it stays above the main window while it
			// is shown modally.
			IWindow window = ServiceProvider.GetService<IErrorReportViewFactory>().CreateWindow(ServiceProvider, Report, Settings);

			if(window == null)
			{
				throw new InvalidOperationException("The created Window is null.");
			}

			window.Owner = View as Window;
			window.ShowDialog();
		}

		/// <summary>
		/// This depends only on the settings flag; a null Report does not disable the command.
		/// </summary>
		protected virtual bool CanViewErrorReportCommand()
		{
			return Settings != null && Settings.AllowViewErrorReport;
		}

		protected virtual void OnViewExampleCommand()
		{
			IWindow window = ServiceProvider.GetService<IStepByStepSampleViewFactory>().CreateWindow(ServiceProvider);

			if (window == null)
			{
				throw new InvalidOperationException("The created Window is null.");
			}

			window.Owner = View as Window;
			window.ShowDialog();
		}

		/// <summary>
		/// Availability follows AllowEnterStepByStepDescription, the same flag that governs
		/// entering steps in the main window.
		/// </summary>
		protected virtual bool CanViewExampleCommand()
		{
			return Settings != null && Settings.AllowEnterStepByStepDescription;
		}

        #endregion
    }

	#endregion
}
