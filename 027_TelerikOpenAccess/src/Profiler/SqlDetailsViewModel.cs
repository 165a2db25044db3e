/*
 * Holds the SQL text and parameters of one SQL event for a details view. Both SetSqlEventEntry
 * overloads go through ValidateSqlEventEntry, which clears the text, the parameters and the
 * visibility flag when the entry is null.
 */
using System.Collections.ObjectModel;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    public class SqlDetailsViewModel : ViewModelBase<ISqlDetailsView>, IDetailsViewModel
    {
        private string sqlStatement;
        private ObservableCollection<SQLParameterInfo> parameters;
        private bool isStatementVisible;

        public SqlDetailsViewModel() 
            : this(new SqlDetailsView())
        {
        }

        public SqlDetailsViewModel(ISqlDetailsView view)
            : base(view)
        {
        }

        public void SetSqlEventEntry(SqlEventEntry sqlEntry) {
            if (this.ValidateSqlEventEntry(sqlEntry)) {
                // Passes the entry's own parameter collection, which makes IsStatmentVisible true
                // whenever the entry is batched.
                SetSqlEventEntry(sqlEntry, sqlEntry.Parameters);
            }
        }

        public void SetSqlEventEntry(SqlEventEntry sqlEntry, ObservableCollection<SQLParameterInfo> parameters) {
            if (this.ValidateSqlEventEntry(sqlEntry)) {
                // The == compares collection references. The flag is true only for a batched entry
                // shown with its own Parameters object, and false when any other collection is
                // passed, even one with equal contents.
                this.IsStatmentVisible = sqlEntry.IsBatched && sqlEntry.Parameters == parameters;

                this.SqlStatement = sqlEntry.FormattedQueryStatement;
                this.Parameters = parameters;
            }
        }

        private bool ValidateSqlEventEntry(SqlEventEntry sqlEntry) {
            if (sqlEntry == null) {
                this.SqlStatement = string.Empty;
                // A null entry leaves the view with empty text and no parameter list.
                this.Parameters = null;
                this.IsStatmentVisible = false;

                return false;
            }

            return true;
        }

        public string SqlStatement {
            get {
                return sqlStatement;
            }
            set {
                if (sqlStatement != value) {
                    sqlStatement = value;
                    OnPropertyChanged("SqlStatement");
                }
            }
        }

        public ObservableCollection<SQLParameterInfo> Parameters {
            get {
                return parameters;
            }
            set {
                if (parameters != value) {
                    parameters = value;
                    OnPropertyChanged("Parameters");
                }
            }
        }

        public bool IsStatmentVisible {
            get {
                return isStatementVisible;
            }
            set {
                // Unlike the other setters, this one raises the notification on every assignment,
                // even when the value is unchanged.
                isStatementVisible = value;
                OnPropertyChanged("IsStatmentVisible");
            }
        }

        #region IDetailsViewModel Members

        IView IDetailsViewModel.View {
            get { return View; }
        }

        #endregion
    }
}
