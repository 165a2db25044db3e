namespace Telerik.OpenAccess.Profiler.NavigationHelpers
{
    using System.Collections.Generic;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.ProfilerDataAdapter;

    /// <summary>
    /// Lists the exceptions captured while loading profiler data.
    /// </summary>
    public class ExceptionsDialogViewModel : DialogViewModelBase<IContainerView>
    {
        public ExceptionsDialogViewModel()
            : base(new DialogView())
        {
        }

        public void SetDialogSettings(IList<ExceptionInformation> exceptions)
        {
            Session.SetData(ExceptionsViewModel.SessionKey, exceptions);
            InitializePages();
        }

        public override IList<IViewModelRegistration> RegisterViews()
        {
            return new List<IViewModelRegistration> { new ViewModelRegistration<ExceptionsViewModel>("Exceptions") };
        }

        public override string Title
        {
            get { return "Exceptions"; }
        }

        public override bool IsCancelButtonVisible
        {
            get { return false; }
        }
    }
}
