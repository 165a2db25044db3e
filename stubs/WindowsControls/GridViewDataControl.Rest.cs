// Stands in for the rest of the WPF control suite's grid view data control: part 008 holds
// pieces of GridViewDataControl; the properties, fields and helpers those pieces use are here,
// holding their values (no layout, no rendering).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls.Data;
using Telerik.Windows.Controls.GridView.CellValidation;
using Telerik.Windows.Controls.GridView.Commands;
using Telerik.Windows.Controls.GridView.Grouping;
using Telerik.Windows.Controls.GridView.Primitives;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl : INotifyPropertyChanged
    {
        internal const string ItemsScrollViewerPartName = "PART_ItemsScrollViewer";

        public static readonly RoutedEvent DeletingEvent = EventManager.RegisterRoutedEvent(
            "Deleting", RoutingStrategy.Bubble, typeof(EventHandler<GridViewDeletingEventArgs>), typeof(GridViewDataControl));

        public static readonly RoutedEvent DeletedEvent = EventManager.RegisterRoutedEvent(
            "Deleted", RoutingStrategy.Bubble, typeof(EventHandler<GridViewDeletedEventArgs>), typeof(GridViewDataControl));

        public static readonly RoutedEvent SelectionKeyEvent = EventManager.RegisterRoutedEvent(
            "SelectionKey", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GridViewDataControl));

        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Bubble, typeof(EventHandler<SelectionChangeEventArgs>), typeof(GridViewDataControl));

        public static readonly DependencyProperty ShowInsertRowProperty = DependencyProperty.Register(
            "ShowInsertRow", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false, OnShowInsertRowChanged));

        public static readonly DependencyProperty NewRowPositionProperty = DependencyProperty.Register(
            "NewRowPosition", typeof(GridViewNewRowPosition), typeof(GridViewDataControl), new PropertyMetadata(GridViewNewRowPosition.None, OnNewRowPositionChanged));

        public static readonly DependencyProperty FrozenColumnsSplitterVisibilityProperty = DependencyProperty.Register(
            "FrozenColumnsSplitterVisibility", typeof(Visibility), typeof(GridViewDataControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CanUserResizeRowsProperty = DependencyProperty.Register(
            "CanUserResizeRows", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));

        public static readonly DependencyProperty CurrentColumnProperty = DependencyProperty.Register(
            "CurrentColumn", typeof(GridViewColumn), typeof(GridViewDataControl), new PropertyMetadata(null, CurrentColumnChanged, CurrentColumnCoerce));

        public static readonly DependencyProperty RowIndicatorVisibilityProperty = DependencyProperty.Register(
            "RowIndicatorVisibility", typeof(Visibility), typeof(GridViewDataControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty RowHeightProperty = DependencyProperty.Register(
            "RowHeight", typeof(double), typeof(GridViewDataControl), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty GroupHeaderTemplateProperty = DependencyProperty.Register(
            "GroupHeaderTemplate", typeof(DataTemplate), typeof(GridViewDataControl));

        public static readonly DependencyProperty ValidatesOnDataErrorsProperty = DependencyProperty.Register(
            "ValidatesOnDataErrors", typeof(GridViewValidationMode), typeof(GridViewDataControl), new PropertyMetadata(GridViewValidationMode.Default));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(GridViewDataControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private EventHandler<GridViewAddingNewEventArgs> addingNewDataItem;
        private EventHandler<RowLoadedEventArgs> rowLoaded;
        private ObservableCollection<IControlPanelItem> controlPanelItems;
        private DetailsProvider rowDetailsProvider;
        private DispatcherTimer propertyChangedCheckerTimer;
        private ScrollContentPresenter internalScrollContentPresenter;
        private ScrollViewer internalScrollHost;
        private FrameworkElement frozenColumnsPreview;
        private bool shouldBind;
        private bool isInitialized = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<SelectionChangeEventArgs> SelectionChanged
        {
            add { this.AddHandler(SelectionChangedEvent, value); }
            remove { this.RemoveHandler(SelectionChangedEvent, value); }
        }

        public event EventHandler<RowEventArgs> RowIsExpandedChanged;

        public event EventHandler<GridViewDataLoadingEventArgs> DataLoading;

        public event EventHandler<GridViewFilteredEventArgs> Filtered;

        public bool AutoGenerateColumns { get; set; } = true;

        public bool ShowGroupPanel { get; set; } = true;

        public bool CanUserInsertRows { get; set; } = true;

        public bool CanUserDeleteRows { get; set; } = true;

        public bool CanUserFreezeColumns { get; set; } = true;

        public bool IsReadOnly { get; set; }

        public GridLinesVisibility GridLinesVisibility { get; set; } = GridLinesVisibility.Both;

        public DataTemplate HierarchyChildTemplate { get; set; }

        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        public GridViewColumnCollection Columns
        {
            get { return this.InternalColumns; }
        }

        public SortDescriptorCollection SortDescriptors { get; } = new SortDescriptorCollection();

        public GroupDescriptorCollection GroupDescriptors { get; } = new GroupDescriptorCollection();

        public FilterDescriptorCollection FilterDescriptors { get; } = new FilterDescriptorCollection();

        public ObservableCollection<GridViewColumnGroup> ColumnGroups { get; private set; }

        public GroupRenderMode GroupRenderMode { get; set; }

        public GridViewCell CurrentCell { get; set; }

        public GridViewCellInfo CurrentCellInfo { get; set; }

        public object CurrentItem
        {
            get { return this.Items.CurrentItem; }
        }

        public bool IsBusy { get; set; }

        public GridViewRow ParentRow { get; internal set; }

        internal GridViewColumnCollectionInternal InternalColumns { get; private set; }

        internal GridViewScrollViewer ItemsScrollViewer { get; private set; }

        internal Panel ItemsHost { get; private set; }

        internal Panel VirtualizingPanel
        {
            get { return this.ItemsHost; }
        }

        internal GridViewHeaderRow HeaderRow { get; private set; }

        internal GridViewFooterRow FooterRow { get; private set; }

        internal GridViewNewRow NewRow { get; private set; }

        internal GridViewGroupPanel GroupPanel { get; private set; }

        internal object NewDataSource { get; set; }

        internal ItemAttachedStorage ItemStorage { get; private set; }

        internal ItemDataCellPresenterHeightStorage ItemHeightsStorage { get; private set; }

        internal Selection.CellSelectionHandler CellSelection { get; private set; }

        internal Selection.ISelectionDispatcher SelectionDispatcher { get; private set; }

        internal Selection.SelectionDrag SelectionDrag { get; private set; }

        internal Selection.CompositeSelectionHandler Selection { get; private set; }

        internal DefaultCellLocator CellLocator { get; private set; }

        internal Dictionary<object, List<IDisposable>> PropertyDescriptorValueChangedSubscriptions { get; } = new Dictionary<object, List<IDisposable>>();

        public void UnselectAll()
        {
            this.SelectedItems.Clear();
            this.SelectedItem = null;
        }

        public void ScrollIntoView(object dataItem)
        {
            // Only records the item in CurrentItemToScrollTo and scrolls nothing, unlike the
            // library, whose ScrollIntoView brings the item's row into the visible area.
            this.CurrentItemToScrollTo = dataItem;
        }

        internal object CurrentItemToScrollTo { get; private set; }

        internal void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        internal new void ChangeVisualState(bool useTransitions)
        {
            GridVisualStates.GoToState(this, useTransitions, this.IsEnabled ? "Normal" : "Disabled");
        }

        // Moves the current item in the given direction; the stand-in has no cells to focus.
        private void Move(FocusNavigationDirection direction, KeyEventArgs args)
        {
            int index = this.Items.IndexOf(this.CurrentItem);
            int count = this.Items.Count;
            switch (direction)
            {
                case FocusNavigationDirection.Up:
                case FocusNavigationDirection.Previous:
                    index--;
                    break;
                case FocusNavigationDirection.Down:
                case FocusNavigationDirection.Next:
                    index++;
                    break;
                case FocusNavigationDirection.Top:
                case FocusNavigationDirection.First:
                case FocusNavigationDirection.Home:
                case FocusNavigationDirection.PageUp:
                    index = 0;
                    break;
                case FocusNavigationDirection.Bottom:
                case FocusNavigationDirection.Last:
                case FocusNavigationDirection.End:
                case FocusNavigationDirection.PageDown:
                    index = count - 1;
                    break;
                default:
                    return;
            }

            if (index >= 0 && index < count)
            {
                this.Items.MoveCurrentToPosition(index);
            }
        }

        private void RecreateItemContainerGenerator()
        {
        }

        private void ClearRowReferences(GridViewRowItem row)
        {
            if (row != null)
            {
                row.GridViewDataControl = null;
            }
        }

        private void SetRowReferences(GridViewRowItem row, GridViewDataControl dataControl)
        {
            if (row != null)
            {
                row.GridViewDataControl = dataControl;
            }
        }

        private void OnInternalScrollContentPresenterSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void EnsureDragDropController()
        {
        }

        private void EnsureInternalScrollControls()
        {
            this.internalScrollHost = this.ItemsScrollViewer;
        }

        private void UpdateScrollViewer()
        {
        }

        private void InitializeGroupCount()
        {
        }

        private void InitializeCultureInfo()
        {
        }

        private void InitializeSelectionMode()
        {
        }

        private void BindLanguagePropertyRelay()
        {
        }

        private void WireUpEvents()
        {
        }

        private void CreateChildTables()
        {
        }

        private void Bind(object dataSource)
        {
            this.ItemsSource = dataSource as System.Collections.IEnumerable;
        }

        private FrameworkElement GetPreviewIndicator()
        {
            return this.GetTemplateChild("PART_FrozenColumnsPreview") as FrameworkElement;
        }

        private void OnGroupPanelCellRequestGroupAction(object sender, RequestGroupActionEventArgs e)
        {
        }

        private void SelectionKeyPressed(object sender, RoutedEventArgs e)
        {
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (GridViewColumn column in e.NewItems)
                {
                    column.DataControl = this;
                }
            }
        }

        private void OnAnyMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void OnLoadingRowDetails(object sender, EventArgs e)
        {
        }

        private void OnUnloadingRowDetails(object sender, EventArgs e)
        {
        }

        private void OnRowDetailsVisibilityChanging(object sender, EventArgs e)
        {
        }

        private void OnRowDetailsVisibilityChanged(object sender, EventArgs e)
        {
        }

        private void OnGroupDescriptorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        private void GroupDescriptors_ItemChanged(object sender, EventArgs e)
        {
        }

        private void PerformLostFocus()
        {
        }

        // Items without change notification are watched through their property descriptors.
        private void AddIctdSubscriptions(object item)
        {
            if (this.PropertyDescriptorValueChangedSubscriptions.ContainsKey(item))
            {
                return;
            }

            List<IDisposable> subscriptions = new List<IDisposable>();
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(item))
            {
                PropertyDescriptor watched = descriptor;
                EventHandler handler = (s, e) => this.OnPropertyChanged(watched.Name);
                watched.AddValueChanged(item, handler);
                subscriptions.Add(new Subscription(() => watched.RemoveValueChanged(item, handler)));
            }

            this.PropertyDescriptorValueChangedSubscriptions[item] = subscriptions;
        }

        private void PropertyChangedCheckerTimer_Tick(object sender, EventArgs e)
        {
        }

        private class Subscription : IDisposable
        {
            private Action dispose;

            public Subscription(Action dispose)
            {
                this.dispose = dispose;
            }

            public void Dispose()
            {
                if (this.dispose != null)
                {
                    this.dispose();
                    this.dispose = null;
                }
            }
        }
    }

    public enum FocusNavigationDirection
    {
        Next,
        Previous,
        First,
        Last,
        Left,
        Right,
        Up,
        Down,
        Top,
        Bottom,
        PageUp,
        PageDown,
        Home,
        End
    }
}

namespace Telerik.Windows.Controls.Data
{
    using System.Windows.Controls.Primitives;

    // Row details settings of the grid: template, visibility and the callbacks for its lifecycle.
    public class DetailsProvider
    {
        /// <summary>
        /// The four handler arguments are ignored and never stored, so this stub never raises the
        /// loading, unloading or visibility callbacks, while the library's provider calls them as
        /// row details are created, removed, shown and hidden.
        /// </summary>
        public DetailsProvider(DataTemplate template, Visibility visibility, DataTemplateSelector templateSelector, bool isFrozen,
            EventHandler<EventArgs> loading, EventHandler<EventArgs> unloading, EventHandler<EventArgs> visibilityChanging, EventHandler<EventArgs> visibilityChanged)
        {
            this.Template = template;
            this.Visibility = visibility;
            this.TemplateSelector = templateSelector;
            this.IsFrozen = isFrozen;
        }

        public DataTemplate Template { get; set; }

        public Visibility Visibility { get; set; }

        public DataTemplateSelector TemplateSelector { get; set; }

        public bool IsFrozen { get; set; }
    }
}

namespace Telerik.Windows.Controls.GridView.Grouping
{
    public class GridViewColumnGroup
    {
    }
}
