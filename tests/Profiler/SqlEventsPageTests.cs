using System.Linq;
using Telerik.OpenAccess.Profiler;
using Telerik.OpenAccess.ProfilerDataAdapter;
using Xunit;

namespace Tests.Profiler
{
    public class SqlEventsPageTests
    {
        private class GridView : ISqlView, ISqlDetailsView
        {
            public object DataContext { get; set; }

            public void ResetView()
            {
            }

            public void OnDataUpdating()
            {
            }

            public void OnDataUpdated()
            {
            }
        }

        [Fact]
        public void SelectingASqlEventShowsItsStatementAndTheStackTraceOfTheLinqQueryThatIssuedIt()
        {
            var linq = new LinqEventEntry();
            linq.StackTrace.Add("Shop.Orders.List()");
            var sql = new SqlEventEntry { QueryStatement = "SELECT a.Id FROM Orders a" };
            sql.SetLinqEvent(linq);
            var page = new SqlViewModel(new GridView(), new GridView());

            page.SelectedSqlEventEntry = sql;

            Assert.Equal(new[] { "Shop.Orders.List()" }, page.StackTraceFrames.ToArray());
            Assert.Equal("SELECT a.Id FROM Orders a", ((SqlDetailsViewModel)page.DetailsViewModel).SqlStatement);
        }
    }
}
