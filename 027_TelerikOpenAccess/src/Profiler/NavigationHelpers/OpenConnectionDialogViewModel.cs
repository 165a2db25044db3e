namespace Telerik.OpenAccess.Profiler.NavigationHelpers
{
    using System;
    using System.Collections.Generic;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.ProfilerDataAdapter;

    /// <summary>
    /// Asks for the live source to connect to; Test checks that the server answers and has the
    /// database.
    /// </summary>
    public class OpenConnectionDialogViewModel : DialogViewModelBase<IContainerView>
    {
        public OpenConnectionDialogViewModel()
            : base(new DialogView())
        {
        }

        public void SetDialogSettings(OnlineSourceConfiguration configuration)
        {
            Session.SetData(OpenConnectionViewModel.SessionKey, configuration);
            InitializePages();
        }

        /// <summary>
        /// The source as the dialog's page last committed it.
        /// </summary>
        public OnlineSourceConfiguration GetNewConfiguration()
        {
            return Session.GetData<OnlineSourceConfiguration>(OpenConnectionViewModel.SessionKey);
        }

        public override IList<IViewModelRegistration> RegisterViews()
        {
            return new List<IViewModelRegistration> { new ViewModelRegistration<OpenConnectionViewModel>("Connection") };
        }

        public override string Title
        {
            get { return "Connect"; }
        }

        public override string FinishButtonText
        {
            get { return "Connect"; }
        }

        public override bool IsTestButtonVisible
        {
            get { return true; }
        }

        public override void TestCommandHandler(object p)
        {
            foreach (IPartViewModel part in PartViewModels)
            {
                part.Finish();
            }

            Exception exception;
            if (ProfilerEventsManager.TestConnection(GetNewConfiguration(), out exception))
            {
                ErrorHelper.ShowInformationMessage("The connection test succeeded.");
            }
            else
            {
                ErrorHelper.ShowErrorMessage(exception != null ? exception.Message : "The server does not hold the database.");
            }
        }
    }
}
