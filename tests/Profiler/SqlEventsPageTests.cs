/*
 * Tests the view models of the profiler's SQL events page and its time slider. One do-nothing view
 * class serves as every view they need, so only the view-model logic runs. The first test follows
 * a selected SQL event to the stack trace of its LINQ event and to the details pane; the second
 * checks how a zoom window moves when new data extends the timeline.
 */
using System;
using System.Linq;
using Telerik.OpenAccess.Profiler;
using Telerik.OpenAccess.ProfilerDataAdapter;
using Xunit;

namespace Tests.Profiler
{
    public class SqlEventsPageTests
    {
        /// <summary>
        /// Implements the list, details and slider view interfaces with empty members; the view
        /// models only hold it and call its hooks.
        /// </summary>
        private class GridView : ISqlView, ISqlDetailsView, ISliderView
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
            // Links the SQL event to its LINQ event, which is where the page finds the stack trace
            // it shows.
            sql.SetLinqEvent(linq);
            var page = new SqlViewModel(new GridView(), new GridView());

            // Setting the selection alone must update both the stack trace frames and the details
            // view model.
            page.SelectedSqlEventEntry = sql;

            Assert.Equal(new[] { "Shop.Orders.List()" }, page.StackTraceFrames.ToArray());
            Assert.Equal("SELECT a.Id FROM Orders a", ((SqlDetailsViewModel)page.DetailsViewModel).SqlStatement);
        }

        [Fact]
        public void NewDataSlidesAZoomPinnedToTheEndWithItsStartThumb()
        {
            var t0 = new DateTime(2020, 1, 1, 10, 0, 0);
            var slider = new SliderViewModel(new GridView());
            slider.AbsoluteStartTime = t0;
            slider.AbsoluteEndTime = t0.AddSeconds(100);
            // The zoom spans from 0.5 to the end of the timeline, that is from second 50 to second
            // 100.
            slider.ZoomRangeStart = 0.5;

            // Extending the end by 100 s slides the window pinned to the end: its start moves from
            // second 50 to second 150, which is 150/200 = 0.75 of the new range.
            slider.AbsoluteEndTime = t0.AddSeconds(200);

            Assert.Equal(t0.AddSeconds(150), slider.ZoomRangeStartTime);
            Assert.Equal(0.75, slider.ZoomRangeStart, 3);
        }
    }
}
