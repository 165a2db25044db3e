/*
 * Wires up the grid's keyboard navigation commands, its load/unload lifecycle, and a set of its
 * properties and events. Each static CanMove handler first fills in CurrentColumn if it is empty.
 * It then decides whether a move is possible from the current column's DisplayIndex (respecting
 * FlowDirection) or from the current row's index in Items. The matching On handler calls a MoveX
 * method, and every MoveX method passes a FocusNavigationDirection through ExecuteMoveCommands to
 * Move. The constructor builds the column, selection and details helpers, and Loaded and Unloaded
 * pair each focus watcher and timer subscription with its removal.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls.Commands;
using Telerik.Windows.Controls.Data;
using Telerik.Windows.Controls.GridView.CellValidation;
using Telerik.Windows.Controls.GridView.Commands;
using Telerik.Windows.Controls.GridView.Dirty;
using Telerik.Windows.Controls.GridView.Grouping;
using Telerik.Windows.Controls.GridView.Primitives;
using Telerik.Windows.Data;
namespace Telerik.Windows.Controls.GridView
{
	/// <summary>
	/// Represents a data control that generates its content based on the data source that it receives and displays the resulting column/row combinations.
	/// </summary>
	public partial class GridViewDataControl : BaseItemsControl,
                                        IScrollingServiceCore,
                                        IScrollingInfo,
                                        IDataControl,
                                        IWeakEventListener<PropertyChangedEventArgs>,
                                        IWeakEventListener<Telerik.Windows.Data.DataErrorsChangedEventArgs>
	{
		private static void CanMoveLeftExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Starts as false so that the command is disabled when there is no current cell or
			// column.
			e.CanExecute = false;

			GridViewDataControl dataControl = (GridViewDataControl)sender;

			// Querying the command state can set CurrentColumn as a side effect, so a grid with no
			// current column gets one before the DisplayIndex check.
			SetCurrentColumnIfNeeded(dataControl);

			if (dataControl != null && dataControl.CurrentCell != null && dataControl.CurrentCell.Column != null)
			{
				// In left-to-right layout, "left" means a lower DisplayIndex. For example, with 5
				// columns and DisplayIndex 0, left is blocked, while DisplayIndex 4 allows it.
				if (dataControl.FlowDirection == FlowDirection.LeftToRight)
				{
					e.CanExecute = dataControl.CurrentCell.Column.DisplayIndex != 0;
				}
				else
				{
					// In right-to-left layout the visual left edge is the last display position.
					// With 5 columns, DisplayIndex 4 blocks the move.
					e.CanExecute = dataControl.CurrentCell.Column.DisplayIndex != dataControl.Columns.Count - 1;
				}
			}

			// Marked handled so that the query does not bubble to an outer grid or element that
			// could answer differently.
			e.Handled = true;
		}

		private static void OnMoveRightCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				// The parameter is passed as KeyEventArgs when the command comes from a key press;
				// for any other parameter type it becomes null.
				dataControl.MoveRight(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		private static void CanMoveRightExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = false;

			GridViewDataControl dataControl = (GridViewDataControl)sender;

			SetCurrentColumnIfNeeded(dataControl);

			if (dataControl != null && dataControl.CurrentCell != null && dataControl.CurrentCell.Column != null)
			{
				if (dataControl.FlowDirection == FlowDirection.LeftToRight)
				{
					// This mirrors CanMoveLeftExecute: in left-to-right layout the last display
					// position blocks a move right, and in right-to-left layout position 0 does.
					e.CanExecute = dataControl.CurrentCell.Column.DisplayIndex != dataControl.Columns.Count - 1;
				}
				else
				{
					e.CanExecute = dataControl.CurrentCell.Column.DisplayIndex != 0;
				}
			}

			e.Handled = true;
		}

		private static void OnMoveUpCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MoveUp(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		/// <summary>
		/// Shared by the up and down checks. It works on the row index in Items rather than on
		/// columns, after making sure a current column exists.
		/// </summary>
		private static bool CanMoveUpDownExecute(object sender, FocusNavigationDirection direction)
		{
			GridViewDataControl grid = sender as GridViewDataControl;
			if (grid != null)
			{
				SetCurrentColumnIfNeeded(grid);

				// This is -1 when neither the current cell's item nor CurrentItem is found in
				// Items.
				int currentIndex = GetCurrentIndexFromCurrentCellOrItem(grid);

				if (direction == FocusNavigationDirection.Up)
				{
					// Up needs a row above. An index of 0 or -1 disables it.
					return currentIndex > 0;
				}
				// Down is enabled for any index other than the last, so -1 enables it when rows
				// exist. With an empty Items, -1 equals Count - 1 = -1 and Down is disabled.
				return currentIndex != grid.Items.Count - 1;
			}

			return false;
		}

		private static void CanMoveUpExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = GridViewDataControl.CanMoveUpDownExecute(sender, FocusNavigationDirection.Up);

			e.Handled = true;
		}

		private static void OnMoveDownCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MoveDown(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		/// <summary>
		/// Gives navigation a column to work from. It prefers the column of a valid
		/// CurrentCellInfo; otherwise it uses Columns[0] (collection order, not display order), or
		/// null when there are no columns. It does nothing when CurrentColumn is already set.
		/// </summary>
		private static void SetCurrentColumnIfNeeded(GridViewDataControl dataControl)
		{
			if (dataControl != null && dataControl.CurrentColumn == null)
			{
				if (dataControl.CurrentCellInfo != null && dataControl.CurrentCellInfo.IsValid)
				{
					dataControl.CurrentColumn = dataControl.CurrentCellInfo.Column;
				}
				else
				{
					dataControl.CurrentColumn = dataControl.Columns.Count > 0 ? dataControl.Columns[0] : null;
				}
			}
		}

		private static void CanMoveDownExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = GridViewDataControl.CanMoveUpDownExecute(sender, FocusNavigationDirection.Down);

			e.Handled = true;
		}

		/// <summary>
		/// Resolves the current row index, preferring the item of a valid current cell and falling
		/// back to CurrentItem. The fallback applies when the cell is invalid or its item is not in
		/// Items.
		/// </summary>
		private static int GetCurrentIndexFromCurrentCellOrItem(GridViewDataControl grid)
		{
			int currentIndex = -1;
	        object cellItem;
			if (grid.CurrentCellInfo != null && TryGetItemFromCell(grid.CurrentCellInfo, out cellItem))
			{
                currentIndex = grid.Items.IndexOf(cellItem);
			}

			if (currentIndex == -1)
			{
                currentIndex = grid.Items.IndexOf(grid.CurrentItem);
			}

			return currentIndex;
		}

		/// <summary>
		/// Returns true with the cell's item only when the cell info is valid. Otherwise item stays
		/// null and the result is false.
		/// </summary>
		private static bool TryGetItemFromCell(GridViewCellInfo cellInfo, out object item)
		{
			item = null;
			if (cellInfo.IsValid)
			{
				item = cellInfo.Item;
				return true;
			}

			return false;
		}

		private static void OnMoveNextCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MoveNext(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		private static void CanMoveNextExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			GridViewDataControl.GetCanMoveNextExecute(sender, e);
			e.Handled = true;
		}

		/// <summary>
		/// Shared by Next and Previous. Both are allowed whenever a current cell exists after the
		/// column fix-up, with no check for first or last position.
		/// </summary>
		private static void GetCanMoveNextExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			bool canExecute = false;
			GridViewDataControl dataControl = sender as GridViewDataControl;

			SetCurrentColumnIfNeeded(dataControl);

			if (dataControl != null)
			{
				// Stays false when sender is not a GridViewDataControl, because the as-cast yields
				// null.
				canExecute = dataControl.CurrentCell != null;
			}

			e.CanExecute = canExecute;
		}

		private static void OnMovePreviousCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MovePrevious(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		private static void CanMovePreviousExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			GridViewDataControl.GetCanMoveNextExecute(sender, e);
			e.Handled = true;
		}

		private static void OnMoveFirstCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MoveFirst(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		private static void CanMoveFirstExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// First uses the same rule as moving left, so it is disabled at the leading display
			// edge.
			GridViewDataControl.CanMoveLeftExecute(sender, e);
			e.Handled = true;
		}

		private static void OnMoveLastCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MoveLast(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		private static void CanMoveLastExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Last uses the same rule as moving right, so it is disabled at the trailing display
			// edge.
			GridViewDataControl.CanMoveRightExecute(sender, e);
			e.Handled = true;
		}

		private static void OnMoveHomeCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MoveHome(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		private static void CanMoveHomeExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Both checks write into the same event args, so each result is copied to a local
			// before the next call overwrites e.CanExecute.
			GridViewDataControl.CanMoveLeftExecute(sender, e);
			bool canMoveLeft = e.CanExecute;

			GridViewDataControl.CanMoveUpExecute(sender, e);
			bool canMoveUp = e.CanExecute;

			// Home is possible if either a horizontal or a vertical move is. For example, at the
			// first column but the third row, left is false and up is true, so Home is enabled.
			e.CanExecute = canMoveLeft || canMoveUp;

			e.Handled = true;
		}

		private static void OnMoveEndCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MoveEnd(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		private static void CanMoveEndExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// As in Home, the right and down results are captured one after the other from the
			// shared args.
			GridViewDataControl.CanMoveRightExecute(sender, e);
			bool canMoveRight = e.CanExecute;

			GridViewDataControl.CanMoveDownExecute(sender, e);
			bool canMoveDown = e.CanExecute;

			// End is enabled if the cell can go right or the row can go down.
			e.CanExecute = canMoveDown || canMoveRight;

			e.Handled = true;
		}

		private static void OnMovePageDownCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MovePageDown(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		private static void CanMovePageDownExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Page Down is enabled under the same row rule as Down: it is blocked only on the last
			// row or when Items is empty.
			GridViewDataControl.CanMoveDownExecute(sender, e);
			e.Handled = true;
		}

		private static void OnMovePageUpCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MovePageUp(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		private static void CanMovePageUpExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Page Up is enabled under the same rule as Up: it is blocked on the first row or when
			// there is no current row.
			GridViewDataControl.CanMoveUpExecute(sender, e);
			e.Handled = true;
		}

		private static void OnMoveBottomCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MoveBottom(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		private static void CanMoveBottomExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Bottom reuses the Down check.
			GridViewDataControl.CanMoveDownExecute(sender, e);
			e.Handled = true;
		}

		private static void OnMoveTopCommand(object sender, ExecutedRoutedEventArgs e)
		{
			GridViewDataControl dataControl = (GridViewDataControl)sender;

			if (dataControl != null)
			{
				dataControl.MoveTop(e.Parameter as KeyEventArgs);
			}
			e.Handled = true;
		}

		private static void CanMoveTopExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Top reuses the Up check.
			GridViewDataControl.CanMoveUpExecute(sender, e);
			e.Handled = true;
		}

		#region INavigation methods

		/// <summary>
		/// All the MoveX methods differ only in the FocusNavigationDirection they pass, and all of
		/// them reach Move through ExecuteMoveCommands.
		/// </summary>
		internal void MoveTop(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.Top, args);
		}

		internal void MoveBottom(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.Bottom, args);
		}

		internal void MovePageUp(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.PageUp, args);
		}

		internal void MovePageDown(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.PageDown, args);
		}

		internal void MoveEnd(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.End, args);
		}

		internal void MoveHome(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.Home, args);
		}

		internal void MoveLast(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.Last, args);
		}

		internal void MoveFirst(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.First, args);
		}

		internal void MoveNext(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.Next, args);
		}

		internal void MovePrevious(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.Previous, args);
		}

		internal void MoveLeft(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.Left, args);
		}

		internal void MoveRight(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.Right, args);
		}

		internal void MoveUp(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.Up, args);
		}

		internal void MoveDown(KeyEventArgs args)
		{
			this.ExecuteMoveCommands(FocusNavigationDirection.Down, args);
		}

		/// <summary>
		/// Single funnel from the command handlers into Move, carrying the optional key arguments
		/// along.
		/// </summary>
		internal void ExecuteMoveCommands(FocusNavigationDirection direction, KeyEventArgs args)
		{
			this.Move(direction, args);
		}

		/// <summary>
		/// Makes WPF's CommandManager raise CanExecuteChanged, so the CanMove handlers above run
		/// again. It is virtual, so a subclass can change how requery is triggered.
		/// </summary>
		internal virtual void SuggestCommandRequery()
		{
			CommandManager.InvalidateRequerySuggested();
		}

		#endregion

        /// <summary>
        /// Gets the data items located in the header of a <see cref="GridViewDataControl" />.
        /// </summary>
        /// <value>
        /// The panel items.
        /// </value>
        public ObservableCollection<IControlPanelItem> ControlPanelItems
        {
            get
            {
                // The collection is created on first access and subscribed once. Any code that
                // reads the property therefore always gets the same collection.
                if (this.controlPanelItems == null)
                {
                    this.controlPanelItems = new ObservableCollection<IControlPanelItem>();
                    this.controlPanelItems.CollectionChanged += this.OnControlPanelItemsCollectionChanged;
                }
                return this.controlPanelItems;
            }
        }

	    /// <summary>
	    /// Sets each added item's FrameworkElement content to use the grid as its DataContext, so
	    /// the content can bind to grid members. Removed items have their content's DataContext set
	    /// back to null.
	    /// </summary>
	    private void OnControlPanelItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	    {
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    IControlPanelItem panelItem = item as IControlPanelItem;
                    if (panelItem != null)
                    {
                        FrameworkElement element = panelItem.Content as FrameworkElement;
                        if (element != null)
                        {
                            element.DataContext = this;
                        }
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    IControlPanelItem panelItem = item as IControlPanelItem;
                    if (panelItem != null)
                    {
                        FrameworkElement element = panelItem.Content as FrameworkElement;
                        if (element != null)
                        {
                            element.DataContext = null;
                        }
                    }
                }
            }
	    }

        /// <summary>
        /// Descriptor for watching IsKeyboardFocusWithin on this grid. It is attached in OnLoaded
        /// and detached in OnUnloaded.
        /// </summary>
        private readonly DependencyPropertyDescriptor isKeyboardFocusWithinDependencyPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(UIElement.IsKeyboardFocusWithinProperty, typeof(GridViewDataControl));

		private AggregateResultCollection aggregateResults = new AggregateResultCollection();
        private List<Action> initColumnWidthActions = new List<Action>();
        private HashSet<GridViewRowItem> rowTrackingRoot = new HashSet<GridViewRowItem>();

		/// <summary>
		/// Initializes a new instance of the <see cref="GridViewDataControl" /> class.
		/// </summary>
		public GridViewDataControl()
		{
			// The internal column collection is created and subscribed first, before any other
			// helper built below.
			this.InternalColumns = new GridViewColumnCollectionInternal(this);
			this.InternalColumns.CollectionChanged += this.OnColumnsChanged;
			this.ColumnGroups = new ObservableCollection<GridViewColumnGroup>();

			// Registered with handledEventsToo set to true, so OnAnyMouseUp still runs when a
			// child element has already handled the mouse-up.
			this.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.OnAnyMouseUp), true);

			// The details provider starts with null template and selector values, Collapsed
			// visibility and false. It reports loading, unloading and visibility changes back to
			// this grid through the four callbacks.
			this.rowDetailsProvider = new DetailsProvider(null,
				Visibility.Collapsed,
				null,
				false,
				this.OnLoadingRowDetails,
				this.OnUnloadingRowDetails,
				this.OnRowDetailsVisibilityChanging,
				this.OnRowDetailsVisibilityChanged);

			this.ItemStorage = new ItemAttachedStorage();
			this.ItemHeightsStorage = new ItemDataCellPresenterHeightStorage();

            // Each selection helper and the cell locator receive this grid, so they share the
            // grid's state rather than holding copies of it.
            this.CellSelection = new Telerik.Windows.Controls.GridView.Selection.CellSelectionHandler(this);
			this.SelectionDispatcher = new Telerik.Windows.Controls.GridView.Selection.CellAndRowSelectionDispatcher(this);
			this.SelectionDrag = new Telerik.Windows.Controls.GridView.Selection.SelectionDrag(this);
			this.CellLocator = new DefaultCellLocator(this);

			this.InitializeCultureInfo();
            this.InitializeGroupCount();
            this.InitializeSelectionMode();

            // The composite selection handler is created after the culture, group count and
            // selection mode initializers have run.
            this.Selection = new Telerik.Windows.Controls.GridView.Selection.CompositeSelectionHandler(this);
            this.GroupDescriptors.CollectionChanged += this.OnGroupDescriptorsCollectionChanged;
            this.GroupDescriptors.ItemChanged += this.GroupDescriptors_ItemChanged;
            BindLanguagePropertyRelay();

			// Loaded and Unloaded own the timer and focus subscriptions below, so those exist only
			// while the control is in the tree.
			GridViewTouchableElement.RegisterTouch(this);

            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
		}

        /// <summary>
        /// Runs on every change of IsKeyboardFocusWithin, in either direction. It acts only when
        /// focus has left the grid and its descendants.
        /// </summary>
        private void LostFocusEventHandler(object sender, EventArgs e)
        {
            GridViewDataControl grid = sender as GridViewDataControl;
            if (grid != null && !grid.IsKeyboardFocusWithin)
            {
                grid.PerformLostFocus();
            }
        }

        /// <summary>
        /// Adds subscriptions, through AddIctdSubscriptions, for realized rows whose items do not
        /// implement INotifyPropertyChanged. Items that do implement it, or null items, are
        /// skipped.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (this.VirtualizingPanel != null)
            {
                var queryRows = this.VirtualizingPanel.Children.OfType<GridViewRow>();
                foreach (var row in queryRows)
                {
                    INotifyPropertyChanged notifyRow = row.Item as INotifyPropertyChanged;
                    if (notifyRow == null && row.Item != null)
                    {
                        this.AddIctdSubscriptions(row.Item);
                    }
                }
            }

            // DependencyPropertyDescriptor.AddValueChanged keeps a strong reference to the
            // handler, so this call is balanced by RemoveValueChanged in OnUnloaded.
            this.isKeyboardFocusWithinDependencyPropertyDescriptor.AddValueChanged(this, LostFocusEventHandler);

            // The timer is created only when none exists. A repeated Loaded therefore does not
            // start a second timer, and OnUnloaded resets the field to null so the next load
            // recreates it.
            if (this.propertyChangedCheckerTimer == null)
            {
                this.propertyChangedCheckerTimer = new DispatcherTimer();
                // 25000 ticks of 100 nanoseconds each is an interval of 2.5 milliseconds.
                this.propertyChangedCheckerTimer.Interval = TimeSpan.FromTicks(25000);
                this.propertyChangedCheckerTimer.Tick += PropertyChangedCheckerTimer_Tick;
                this.propertyChangedCheckerTimer.Start();
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Every stored subscription is disposed before the dictionary is cleared, so no
            // value-changed callback outlives the unload.
            foreach (var listener in this.PropertyDescriptorValueChangedSubscriptions)
            {
                foreach (var subscription in listener.Value)
                {
                    subscription.Dispose();
                }
            }
            this.PropertyDescriptorValueChangedSubscriptions.Clear();
            this.isKeyboardFocusWithinDependencyPropertyDescriptor.RemoveValueChanged(this, LostFocusEventHandler);
           
            if (this.propertyChangedCheckerTimer != null)
            {
                // The timer is stopped and unhooked before the field is cleared, so the released
                // instance raises no further Tick events.
                this.propertyChangedCheckerTimer.Stop();
                this.propertyChangedCheckerTimer.Tick -= PropertyChangedCheckerTimer_Tick;
                this.propertyChangedCheckerTimer = null;
            }
        }
        
        /// <summary>
		/// Occurs when user starts to delete items through the GUI.
		/// </summary>
		public event EventHandler<GridViewDeletingEventArgs> Deleting
		{
			// Deleting and Deleted are routed events stored through AddHandler and RemoveHandler,
			// not in delegate fields.
			add
			{
				this.AddHandler(DeletingEvent, value);
			}
			remove
			{
				this.RemoveHandler(DeletingEvent, value);
			}
		}

		/// <summary>
		/// Occurs when delete is refused or succeeded in the data/model.
		/// </summary>
		public event EventHandler<GridViewDeletedEventArgs> Deleted
		{
			add
			{
				this.AddHandler(DeletedEvent, value);
			}
			remove
			{
				this.RemoveHandler(DeletedEvent, value);
			}
		}

		/// <summary>
		/// Occurs when the user adds a new data item and before the AddNewDataItem command is executed.
		/// </summary>
		public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem
		{
			add
			{
				// Lock-free add: it combines the handler into the last value read and retries if
				// another thread changed the field before CompareExchange. Delegate.Combine with a
				// null field simply yields the new handler.
				EventHandler<GridViewAddingNewEventArgs> current = this.addingNewDataItem;
				EventHandler<GridViewAddingNewEventArgs> original;
				do
				{
					original = current;
					EventHandler<GridViewAddingNewEventArgs> combined = (EventHandler<GridViewAddingNewEventArgs>)Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref this.addingNewDataItem, combined, original);
				}
				while (current != original);
			}
			remove
			{
				// Lock-free remove, using the same retry loop. Delegate.Remove returns null when
				// the last handler is removed, which makes OnAddingNewDataItem skip the call.
				EventHandler<GridViewAddingNewEventArgs> current = this.addingNewDataItem;
				EventHandler<GridViewAddingNewEventArgs> original;
				do
				{
					original = current;
					EventHandler<GridViewAddingNewEventArgs> reduced = (EventHandler<GridViewAddingNewEventArgs>)Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref this.addingNewDataItem, reduced, original);
				}
				while (current != original);
			}
		}

		/// <summary>
		/// Raises the <see cref="AddingNewDataItem"/> event.
		/// </summary>
		/// <param name="e">The <see cref="GridViewAddingNewEventArgs"/> instance containing the event data.</param>
		public virtual void OnAddingNewDataItem(GridViewAddingNewEventArgs e)
		{
			// No subscribers means the field is null and nothing is raised.
			if (this.addingNewDataItem != null)
			{
				this.addingNewDataItem(this, e);
			}
		}

		/// <summary>
		/// Gets whether the user interface should contain a special placeholder item for creating a new data item.
		/// </summary>
		[Obsolete("This property is obsolete. Please, use the NewRowPosition=\"Top\"")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool ShowInsertRow
		{
			get
			{
				return (bool)this.GetValue(ShowInsertRowProperty);
			}
			set
			{
				this.SetValue(ShowInsertRowProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the position of the special placeholder item for creating a new data item.
		/// </summary>
		public GridViewNewRowPosition NewRowPosition
		{
			get
			{
				return (GridViewNewRowPosition)this.GetValue(NewRowPositionProperty);
			}
			set
			{
				this.SetValue(NewRowPositionProperty, value);
			}
		}

		internal GridViewNewRowPosition EffectiveNewRowPosition
		{
			get
			{
				// The obsolete flag only matters when NewRowPosition is None. ShowInsertRow true
				// with None yields Top, while ShowInsertRow true with Bottom still yields Bottom.
				if (this.ShowInsertRow && this.NewRowPosition == GridViewNewRowPosition.None)
				{
					return GridViewNewRowPosition.Top;
				}
				else
				{
					return this.NewRowPosition;
				}
			}
		}

		private bool IsNewRowVisible
		{
			get
			{
				return this.EffectiveNewRowPosition != GridViewNewRowPosition.None;
			}
		}

		/// <summary>
		/// Gets or sets the visibility of the frozen columns splitter.
		/// </summary>
		public Visibility FrozenColumnsSplitterVisibility
		{
			get
			{
				return (Visibility)this.GetValue(FrozenColumnsSplitterVisibilityProperty);
			}
			set
			{
				this.SetValue(FrozenColumnsSplitterVisibilityProperty, value);
			}
		}

		private static void OnShowInsertRowChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
		{
			((GridViewDataControl)target).OnShowInsertRowChanged((bool)args.OldValue, (bool)args.NewValue);
		}

		/// <summary>
		/// Called when the ShowInsertRow/NewRowPosition has been changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		protected virtual void OnShowInsertRowChanged(bool oldValue, bool newValue)
		{
			// Validation runs before any visual update, so an unsupported combination throws
			// before the new row is added or removed.
			this.ValidateNewRowPositionAndGroupRenderModeCombination();

            if (this.ItemsScrollViewer != null)
			{
                // The scroll viewer inserts or removes the new-row placeholder to match the
                // effective position.
                this.ItemsScrollViewer.AddOrRemoveNewRowIfNeeded();
			}

			// A bottom new row lives in the virtualizing panel, so the panel is re-measured to
			// place it.
			if (this.EffectiveNewRowPosition == GridViewNewRowPosition.Bottom && this.VirtualizingPanel != null)
			{
				this.VirtualizingPanel.InvalidateMeasure();
			}

			this.ChangeVisualState(true);
		}

		private void ValidateNewRowPositionAndGroupRenderModeCombination()
		{
			// The check applies only after initialization, so properties set in any order during
			// setup are not rejected. It tests NewRowPosition itself, not EffectiveNewRowPosition.
			if (this.isInitialized && this.GroupRenderMode != GroupRenderMode.Flat &&
				this.NewRowPosition == GridViewNewRowPosition.Bottom)
			{
				throw new NotSupportedException("NewRowPosition Bottom is supported only when GroupRenderMode is Flat.");
			}
		}

		private static void OnNewRowPositionChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
		{
			((GridViewDataControl)target).OnShowInsertRowChanged(false, false);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the user can resize rows.
		/// </summary>
		public bool CanUserResizeRows
		{
			get
			{
				return (bool)this.GetValue(CanUserResizeRowsProperty);
			}
			set
			{
				this.SetValue(CanUserResizeRowsProperty, value);
			}
		}

		/// <summary>
		/// A null column is accepted, and so is a column found in Columns. Any other value is
		/// coerced to DataControl.UnsetValue instead of being stored.
		/// </summary>
		private static object CurrentColumnCoerce(DependencyObject d, object baseValue)
		{
			GridViewDataControl grid = (GridViewDataControl)d;

			int index = -1;
			if (baseValue == null)
			{
				return baseValue;
			}

			if (grid.Columns != null)
			{
				index = grid.Columns.IndexOf(baseValue);
			}

			if (index >= 0)
			{
				return baseValue;
			}

			return DataControl.UnsetValue;
		}

		private static void CurrentColumnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GridViewDataControl grid = (GridViewDataControl)d;
			// Reads the effective value after coercion rather than e.NewValue.
			GridViewColumn column = d.GetValue(e.Property) as GridViewColumn;

			// Changing the column clears the cell container first, so no stale cell stays current.
			grid.CurrentCell = null;
			if (grid.CurrentCellInfo == null || grid.CurrentCellInfo.Column != column)
			{
                // A new cell info pairs the current item with the new column whenever the existing
                // info is missing or points at another column.
                grid.CurrentCellInfo = new GridViewCellInfo(grid.CurrentItem, column);
			}

			// If CurrentCellInfo still names a different column after the assignment,
			// CurrentColumn is set to that column so the two agree.
			if (grid.CurrentCellInfo != null && grid.CurrentCellInfo.Column != column)
			{
				grid.CurrentColumn = grid.CurrentCellInfo.Column;
			}

			// Raises PropertyChanged by name in addition to the dependency property change, for
			// listeners that use INotifyPropertyChanged.
			grid.OnPropertyChanged("CurrentColumn");
		}

		#region Properties

		/// <summary>
		/// Gets or sets the current column
		/// </summary>
		public GridViewColumn CurrentColumn
		{
			get
			{
				return (GridViewColumn)this.GetValue(CurrentColumnProperty);
			}
			set
			{
				this.SetValue(CurrentColumnProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the visibility of the row indicators.
		/// </summary>
		/// <value>One of enumeration values indicating the visibility of the row indicator.</value>
		public Visibility RowIndicatorVisibility
		{
			get
			{
				return (Visibility)this.GetValue(RowIndicatorVisibilityProperty);
			}
			set
			{
				this.SetValue(RowIndicatorVisibilityProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the height of all the rows in the grid.
		/// </summary>
		public double RowHeight
		{
			get
			{
				return (double)this.GetValue(RowHeightProperty);
			}
			set
			{
				this.SetValue(RowHeightProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the template that represents the group header.
		/// </summary>
		public DataTemplate GroupHeaderTemplate
		{
			get
			{
				return (DataTemplate)this.GetValue(GroupHeaderTemplateProperty);
			}
			set
			{
				this.SetValue(GroupHeaderTemplateProperty, value);
			}
		}

        /// <summary>
		/// Gets or sets the validation mode used for data errors.
		/// </summary>
		public GridViewValidationMode ValidatesOnDataErrors
		{
			get { return (GridViewValidationMode)this.GetValue(ValidatesOnDataErrorsProperty); }
			set { this.SetValue(ValidatesOnDataErrorsProperty, value); }
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when a row is loaded.
		/// </summary>
		public event EventHandler<RowLoadedEventArgs> RowLoaded
		{
			add
			{
				// Same lock-free combine-and-retry pattern as AddingNewDataItem, applied to the
				// rowLoaded field.
				EventHandler<RowLoadedEventArgs> current = this.rowLoaded;
				EventHandler<RowLoadedEventArgs> original;
				do
				{
					original = current;
					EventHandler<RowLoadedEventArgs> combined = (EventHandler<RowLoadedEventArgs>)Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref this.rowLoaded, combined, original);
				}
				while (current != original);
			}
			remove
			{
				// Lock-free removal. A null result after removing the last handler makes
				// OnRowLoaded raise nothing.
				EventHandler<RowLoadedEventArgs> current = this.rowLoaded;
				EventHandler<RowLoadedEventArgs> original;
				do
				{
					original = current;
					EventHandler<RowLoadedEventArgs> reduced = (EventHandler<RowLoadedEventArgs>)Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref this.rowLoaded, reduced, original);
				}
				while (current != original);
			}
		}

		internal void OnRowLoaded(RowLoadedEventArgs e)
		{
			// Raises RowLoaded with the grid as sender only when at least one handler is attached.
			if (this.rowLoaded != null)
			{
				this.rowLoaded(this, e);
			}
		}
        #endregion
    }
}
