/*
 * Shows one LINQ event's query text next to the details of one of its SQL events.
 * SetLinqEventEntry fills LinqStatement from the event's formatted query. It also passes the
 * event's first SQL event, or null, to a SqlDetailsViewModel that this object creates in its
 * constructor and exposes read-only. Property change notifications let a bound view follow
 * LinqStatement.
 */
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    public class LinqDetailsViewModel : ViewModelBase<ILinqDetailsView>, IDetailsViewModel
    {
        private SqlDetailsViewModel sqlDetailsViewModel;
        private string linqStatement;

        public LinqDetailsViewModel()
            : this(new LinqDetailsView())
        {
        }

        public LinqDetailsViewModel(ILinqDetailsView view)
            : base(view)
        {
            sqlDetailsViewModel = new SqlDetailsViewModel();
        }

        /// <summary>
        /// A null entry clears the text to an empty string and clears the SQL details. An entry
        /// with no SQL events still shows its query, and FirstOrDefault passes null to the SQL
        /// details.
        /// </summary>
        public void SetLinqEventEntry(LinqEventEntry linqEntry)
        {
            if (linqEntry == null)
            {
                LinqStatement = string.Empty;
                sqlDetailsViewModel.SetSqlEventEntry(null);
            }
            else
            {
                LinqStatement = linqEntry.FormattedQueryStatement;
                sqlDetailsViewModel.SetSqlEventEntry(linqEntry.SqlEvents.FirstOrDefault());
            }
        }

        public string LinqStatement
        {
            get
            {
                return linqStatement;
            }
            set
            {
                // Notification is raised only when the text actually changes, so setting the same
                // statement twice updates a bound view once.
                if (linqStatement != value)
                {
                    linqStatement = value;
                    OnPropertyChanged(nameof(LinqStatement));
                }
            }
        }

        IView IDetailsViewModel.View
        {
            get { return View; }
        }

        public SqlDetailsViewModel SqlDetailsViewModel
        {
            get { return sqlDetailsViewModel; }
        }
    }
}
