/*
 * Holds the alert chosen for the details pane and a SqlDetailsViewModel made once per instance,
 * and exposes its typed view as a plain IView for IDetailsViewModel.
 */
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// Details of the selected alert, with the SQL details of its selected statement.
    /// </summary>
    public class AlertDetailsViewModel : ViewModelBase<IAlertDetailsView>, IDetailsViewModel
    {
        private IEventAlert alert;

        public AlertDetailsViewModel()
            : this(new AlertDetailsView())
        {
        }

        /// <summary>
        /// The SQL details model is created here and never replaced, since its setter is private
        /// and only this constructor sets it.
        /// </summary>
        public AlertDetailsViewModel(IAlertDetailsView view)
            : base(view)
        {
            SqlDetailsViewModel = new SqlDetailsViewModel();
        }

        public SqlDetailsViewModel SqlDetailsViewModel { get; private set; }

        public IEventAlert Alert
        {
            get { return alert; }
        }

        public void SetAlert(IEventAlert value)
        {
            // Raises the change even when the same alert is set again, as no comparison is made.
            alert = value;
            OnPropertyChanged("Alert");
        }

        IView IDetailsViewModel.View
        {
            get { return View; }
        }
    }
}
