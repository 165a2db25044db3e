/*
 * Code-behind for the SQL grid. It keeps the vertical scroll position across data refreshes and
 * selects the row a context menu opens on. Rows are marked expandable when the view model reports
 * their SQL event as batched, and the nested child grid that lists batched entities and their
 * parameters is built here. The scroll parts are looked up once the control has loaded, and
 * OnDataUpdating must be called before OnDataUpdated for the restored offset to be the current
 * one.
 */
namespace Telerik.OpenAccess.Profiler
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Interaction logic for SqlView.xaml
    /// </summary>
    public partial class SqlView : UserControl, ISqlView
    {
        private GridViewScrollViewer scrollViewer;
        private ScrollBar scrollBar;
        /// <summary>
        /// Captured by OnDataUpdating and restored by OnDataUpdated; it starts at 0, so an update
        /// with no prior capture scrolls to the top.
        /// </summary>
        private double verticalOffset;

        public SqlView()
        {
            this.InitializeComponent();
            this.Loaded += this.View_Loaded;
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            // The lookup repeats only while either part is missing, so later Loaded events reuse
            // the parts already found; if the template has not produced them, they stay null and
            // both update methods do nothing.
            if (this.scrollViewer == null || this.scrollBar == null)
            {
                this.scrollViewer = this.sqlGridView.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
                this.scrollBar = this.sqlGridView.ChildrenOfType<ScrollBar>().Where(b => b.Name == "PART_VerticalScrollBar").FirstOrDefault();
            }
        }

        public void OnDataUpdating()
        {
            if (this.scrollBar != null)
            {
                this.verticalOffset = this.scrollBar.Value;
            }
        }

        public void OnDataUpdated()
        {
            if (this.scrollViewer != null)
            {
                this.scrollViewer.ScrollToVerticalOffset(this.verticalOffset);
            }
        }

        /// <summary>
        /// A right-click on a row makes that row selected and current, and the clicked cell
        /// current, so menu commands act on it; opened anywhere outside a row, the menu is closed
        /// at once.
        /// </summary>
        private void RadContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var menu = (RadContextMenu)sender;
            var clickedRow = menu.GetClickedElement<GridViewRow>();
            if (clickedRow != null)
            {
                clickedRow.IsSelected = true;
                clickedRow.IsCurrent = true;
                var clickedCell = menu.GetClickedElement<GridViewCell>();
                if (clickedCell != null)
                {
                    clickedCell.IsCurrent = true;
                }
            }
            else
            {
                menu.IsOpen = false;
            }
        }

        private void SqlGridView_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Clearing the selection leaves the scroll position unchanged; only a newly selected
            // item is scrolled into view.
            if (this.sqlGridView.SelectedItem != null)
            {
                this.sqlGridView.ScrollIntoView(this.sqlGridView.SelectedItem);
            }
        }

        private void SqlGridView_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            var row = e.Row as GridViewRow;
            if (row != null)
            {
                var sqlViewModel = this.DataContext as ISqlViewModel;
                // Without an ISqlViewModel as DataContext, rows keep their default expandability.
                if (sqlViewModel != null)
                {
                    row.IsExpandable = sqlViewModel.IsSqlEventBatched(row.DataContext);
                }
            }
        }

        /// <summary>
        /// Removes the user's filtering, sorting and grouping; the columns and the data stay as
        /// they are.
        /// </summary>
        public void ResetView()
        {
            this.sqlGridView.FilterDescriptors.Clear();
            this.sqlGridView.SortDescriptors.Clear();
            this.sqlGridView.GroupDescriptors.Clear();
        }

        private void SqlGridView_DataLoading(object sender, GridViewDataLoadingEventArgs e)
        {
            var grid = (GridViewDataControl)sender;
            // Only a child grid created under an expanded row has a ParentRow, so the top-level
            // grid skips this setup.
            if (grid.ParentRow != null)
            {
                grid.BorderThickness = new Thickness(1d);
                grid.GridLinesVisibility = GridLinesVisibility.None;
                grid.CanUserFreezeColumns = false;
                grid.ShowGroupPanel = false;
                grid.AutoGenerateColumns = false;
                grid.IsReadOnly = true;
                grid.HorizontalAlignment = HorizontalAlignment.Center;

                // Caps the child grid's width from this view's ActualWidth through
                // ParentToChildGridWidthConverter with parameter 10, so the cap follows resizes of
                // the view.
                var relativeSizeBinding = new Binding();
                relativeSizeBinding.Source = this;
                relativeSizeBinding.Path = new PropertyPath(ActualWidthProperty);
                relativeSizeBinding.Converter = new ParentToChildGridWidthConverter();
                relativeSizeBinding.ConverterParameter = 10d;
                grid.SetBinding(MaxWidthProperty, relativeSizeBinding);

                var selectionBinding = new Binding("SelectedSqlBatchingInfo");
                // Source is the DataContext object at the moment the child grid loads, so a later
                // DataContext change does not retarget this binding.
                selectionBinding.Source = this.DataContext;
                grid.SetBinding(RadGridView.SelectedItemProperty, selectionBinding);

                // Columns are added in code because AutoGenerateColumns is off: a header-sized
                // entity number column, then a star-width parameters column fed from each item's
                // Tooltip and trimmed with an ellipsis.
                var gridViewDataColumn = new GridViewDataColumn();
                gridViewDataColumn.Header = "Entity Number";
                gridViewDataColumn.IsReadOnly = true;
                gridViewDataColumn.IsResizable = false;
                gridViewDataColumn.Width = GridViewLength.SizeToHeader;
                gridViewDataColumn.DataMemberBinding = new Binding("EntityNumber");
                grid.Columns.Add(gridViewDataColumn);

                gridViewDataColumn = new GridViewDataColumn();
                gridViewDataColumn.Header = "Parameters";
                gridViewDataColumn.IsReadOnly = true;
                gridViewDataColumn.IsResizable = false;
                gridViewDataColumn.Width = new GridViewLength(100, GridViewLengthUnitType.Star);
                gridViewDataColumn.DataMemberBinding = new Binding("Tooltip");
                gridViewDataColumn.TextTrimming = TextTrimming.CharacterEllipsis;
                grid.Columns.Add(gridViewDataColumn);
            }
        }

        object IView.DataContext
        {
            get
            {
                return this.DataContext;
            }

            set
            {
                this.DataContext = value;
            }
        }
    }
}
