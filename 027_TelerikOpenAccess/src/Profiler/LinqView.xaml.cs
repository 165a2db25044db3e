/*
 * Code-behind for the LINQ grid that keeps its scroll position across refreshes and ties selection
 * in nested grids to their parent rows. After the control loads, it finds the grid's scroll viewer
 * and vertical scrollbar. OnDataUpdating saves the scrollbar position and OnDataUpdated restores
 * it, so the two calls must bracket each data replacement. On a selection change it clears every
 * expanded row's nested grid, reselects the chosen item and selects the owning outer row.
 */
#region using directives

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.OpenAccess.Common.UI;
using Telerik.Windows.Controls;

#endregion

namespace Telerik.OpenAccess.Profiler
{
	public partial class LinqView : UserControl, ILinqView
	{
		/// <summary>
		/// Set in View_Loaded from the grid's template. A null value makes the scroll methods do
		/// nothing.
		/// </summary>
		Telerik.Windows.Controls.GridView.GridViewScrollViewer scrollViewer;
		System.Windows.Controls.Primitives.ScrollBar scrollBar;
		/// <summary>
		/// The saved scroll position. It starts at 0, so a restore without a prior save scrolls to
		/// the top.
		/// </summary>
		double verticalOffset;
		/// <summary>
		/// Makes the SelectionChanged events raised by this handler's own selection edits return
		/// immediately.
		/// </summary>
		bool changingSelection;

		public LinqView()
		{
			InitializeComponent();
			Loaded += new RoutedEventHandler(View_Loaded);
		}

		/// <summary>
		/// Searching the visual tree only works once the template is applied, so it happens on
		/// Loaded. It is repeated on later loads only while a part is still missing.
		/// </summary>
		void View_Loaded (object sender, RoutedEventArgs e)
		{
			if (scrollViewer != null && scrollBar != null) {
				return;
			}
			scrollViewer = linqGridView.ChildrenOfType<Telerik.Windows.Controls.GridView.GridViewScrollViewer> ().FirstOrDefault ();
			scrollBar = linqGridView.ChildrenOfType<System.Windows.Controls.Primitives.ScrollBar> ().Where (b => b.Name == "PART_VerticalScrollBar").FirstOrDefault ();
		}

		public void OnDataUpdating()
		{
			// For example, a scrollbar Value of 300 is stored here and reapplied by OnDataUpdated.
			if (scrollBar != null) {
				verticalOffset = scrollBar.Value;
			}
		}

		public void OnDataUpdated()
		{
			if (scrollViewer != null) {
				scrollViewer.ScrollToVerticalOffset (verticalOffset);
			}
		}

		/// <summary>
		/// The clicked row becomes selected and current so menu actions target it. A click that
		/// hits no cell within a row closes the menu.
		/// </summary>
		void RadContextMenu_Opened (object sender, RoutedEventArgs e)
		{
			RadContextMenu menu = (RadContextMenu)sender;
			Telerik.Windows.Controls.GridView.GridViewRow clickedRow = menu.GetClickedElement<Telerik.Windows.Controls.GridView.GridViewRow> ();
			if (clickedRow != null) {
				clickedRow.IsSelected = true;
				clickedRow.IsCurrent = true;
				Telerik.Windows.Controls.GridView.GridViewCell clickedCell = menu.GetClickedElement<Telerik.Windows.Controls.GridView.GridViewCell> ();
				if (clickedCell != null) {
					clickedCell.IsCurrent = true;
				}
				else {
					menu.IsOpen = false;
				}
			}
			else {
				menu.IsOpen = false;
			}
		}

		/// <summary>
		/// The item is saved before UnselectAll, which can clear the very grid that raised the
		/// event. Adding it back leaves that item as the only selection among the nested grids.
		/// </summary>
		void GridView_SelectionChanged (object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
		{
			if (changingSelection) {
				return;
			}
			changingSelection = true;

			Telerik.Windows.Controls.GridView.GridViewDataControl changedDataControl = e.OriginalSource as Telerik.Windows.Controls.GridView.GridViewDataControl;
			var selectedItem = changedDataControl.SelectedItem;

			foreach (Telerik.Windows.Controls.GridView.GridViewRow aRow in linqGridView.ChildrenOfType<Telerik.Windows.Controls.GridView.GridViewRow>()) {
				if (aRow != null && aRow.IsExpanded) {
					RadGridView grid = aRow.ChildrenOfType<RadGridView> ().FirstOrDefault ();
					if (grid != null) {
						grid.UnselectAll ();
					}
				}
			}

			if (selectedItem != null) {
				changedDataControl.SelectedItems.Add (selectedItem);
			}

			// If a nested grid changed, its containing outer row is selected as well.
			if (changedDataControl != linqGridView) {
				Telerik.Windows.Controls.GridView.GridViewRow parentRow = changedDataControl.ParentOfType<Telerik.Windows.Controls.GridView.GridViewRow> ();
				if (parentRow != null) {
					parentRow.IsSelected = true;
				}
			}

			// The guard is cleared, then the changed grid scrolls its kept item into view.
			changingSelection = false;
			if (selectedItem != null) {
				changedDataControl.ScrollIntoView (selectedItem);
			}
		}

		/// <summary>
		/// Toggling a row's expansion also selects it and makes it current.
		/// </summary>
		void LinqGridView_RowIsExpandedChanged (object sender, Telerik.Windows.Controls.GridView.RowEventArgs e)
		{
			if (e.Row != null) {
				e.Row.IsSelected = true;
				e.Row.IsCurrent = true;
			}
		}

		/// <summary>
		/// Drops all filter, sort and group descriptors from the grid without touching selection or
		/// scroll.
		/// </summary>
		public void ResetView()
		{
			linqGridView.FilterDescriptors.Clear ();
			linqGridView.SortDescriptors.Clear ();
			linqGridView.GroupDescriptors.Clear ();
		}
	}
}
