// Stands in for the grid view of the WPF control suite: the grid (RadGridView over part 008's
// GridViewDataControl), its columns, rows, cells, cell infos, event args and enums. Values are
// held; nothing is measured or drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class RadGridView : GridViewDataControl
    {
    }

    // A context menu that can be attached to any element and tells which element it was opened on.
    public class RadContextMenu : ContextMenu
    {
        public static new readonly DependencyProperty ContextMenuProperty = DependencyProperty.RegisterAttached(
            "ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu), new PropertyMetadata(null, OnContextMenuChanged));

        public static RadContextMenu GetContextMenu(DependencyObject element)
        {
            return (RadContextMenu)element.GetValue(ContextMenuProperty);
        }

        public static void SetContextMenu(DependencyObject element, RadContextMenu value)
        {
            element.SetValue(ContextMenuProperty, value);
        }

        private static void OnContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadContextMenu menu = e.NewValue as RadContextMenu;
            if (menu != null)
            {
                menu.PlacementTarget = d as UIElement;
            }
        }

        // The element under the mouse when the menu opened, else the element it is attached to.
        public UIElement ClickedElement { get; set; }

        public T GetClickedElement<T>()
            where T : FrameworkElement
        {
            DependencyObject element = this.ClickedElement ?? this.PlacementTarget;
            return element as T ?? (element as FrameworkElement)?.ParentOfType<T>();
        }
    }

    public static class VisualTreeExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element)
            where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                if (child is T)
                {
                    yield return (T)child;
                }

                foreach (T descendant in child.ChildrenOfType<T>())
                {
                    yield return descendant;
                }
            }
        }

        public static T ParentOfType<T>(this DependencyObject element)
            where T : DependencyObject
        {
            for (DependencyObject parent = GetParent(element); parent != null; parent = GetParent(parent))
            {
                if (parent is T)
                {
                    return (T)parent;
                }
            }

            return null;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            return element is Visual ? VisualTreeHelper.GetParent(element) ?? LogicalTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }
    }

    public class SelectionChangeEventArgs : RadRoutedEventArgs
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public interface IDataControl
    {
    }

    /// <summary>
    /// Only None and Both are defined here, while the library's enum also has Horizontal and
    /// Vertical, so XAML or code that names those two values does not compile or parse against this
    /// stub.
    /// </summary>
    public enum GridLinesVisibility
    {
        None,
        Both
    }

    public enum GridViewLengthUnitType
    {
        Auto,
        Pixel,
        SizeToCells,
        SizeToHeader,
        Star
    }

    [TypeConverter(typeof(GridViewLengthConverter))]
    public struct GridViewLength
    {
        public GridViewLength(double value)
            : this(value, GridViewLengthUnitType.Pixel)
        {
        }

        public GridViewLength(double value, GridViewLengthUnitType unitType)
        {
            this.Value = value;
            this.UnitType = unitType;
        }

        public double Value { get; private set; }

        public GridViewLengthUnitType UnitType { get; private set; }

        public bool IsStar
        {
            get { return this.UnitType == GridViewLengthUnitType.Star; }
        }

        public static GridViewLength SizeToHeader
        {
            get { return new GridViewLength(1d, GridViewLengthUnitType.SizeToHeader); }
        }

    }

    // Reads a column width from XAML: "Auto", "SizeToHeader", "SizeToCells", "*", "2*" or pixels.
    public class GridViewLengthConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            text = text.Trim();
            GridViewLengthUnitType unitType;
            if (Enum.TryParse(text, true, out unitType) && unitType != GridViewLengthUnitType.Pixel && unitType != GridViewLengthUnitType.Star)
            {
                return new GridViewLength(1d, unitType);
            }

            if (text.EndsWith("*", StringComparison.Ordinal))
            {
                string factor = text.Substring(0, text.Length - 1);
                return new GridViewLength(factor.Length == 0 ? 1d : double.Parse(factor, CultureInfo.InvariantCulture), GridViewLengthUnitType.Star);
            }

            return new GridViewLength(double.Parse(text, CultureInfo.InvariantCulture));
        }
    }

    public abstract class GridViewColumn : FrameworkContentElement
    {
        public FilterDescriptorCollection ColumnFilterDescriptors { get; } = new FilterDescriptorCollection();

        public void ClearFilters()
        {
            this.ColumnFilterDescriptors.Clear();
        }

        public object Header { get; set; }

        public GridViewLength Width { get; set; }

        public int DisplayIndex { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsResizable { get; set; } = true;

        public bool IsAutoGenerated { get; internal set; }

        public GridViewDataControl DataControl { get; set; }
    }

    public abstract class GridViewBoundColumnBase : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
        public TextTrimming TextTrimming { get; set; }
    }

    public class GridViewCheckBoxColumn : GridViewBoundColumnBase
    {
        public bool AutoSelectOnEdit { get; set; }

        public GridViewEditTriggers EditTriggers { get; set; }
    }

    [Flags]
    public enum GridViewEditTriggers
    {
        /// <summary>
        /// CellClick is the only trigger defined here; the library's GridViewEditTriggers also has
        /// other flags, such as F2 and TextInput, and combinations that use them cannot be written
        /// against this stub.
        /// </summary>
        CellClick = 1
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        public int IndexOf(object column)
        {
            GridViewColumn gridViewColumn = column as GridViewColumn;
            return gridViewColumn != null ? this.IndexOf(gridViewColumn) : -1;
        }
    }

    public class GridViewCellInfo
    {
        public GridViewCellInfo(object item, GridViewColumn column)
        {
            this.Item = item;
            this.Column = column;
        }

        public GridViewCellInfo(GridViewCell cell)
            : this(cell.DataContext, cell.Column)
        {
        }

        public object Item { get; private set; }

        public GridViewColumn Column { get; private set; }

        public bool IsValid
        {
            get { return this.Item != null && this.Column != null; }
        }
    }

    public class GridViewCellBase : ContentControl
    {
        public GridViewColumn Column { get; set; }
    }

    public class GridViewCell : GridViewCellBase
    {
        public bool IsCurrent { get; set; }
    }

    public class GridViewRowItem : Control
    {
        public object Item { get; set; }

        public bool IsSelected { get; set; }

        public bool IsCurrent { get; set; }

        public GridViewDataControl GridViewDataControl { get; set; }
    }

    public class GridViewRow : GridViewRowItem
    {
        public bool IsExpanded { get; set; }

        public bool IsExpandable { get; set; }
    }

    public class ColumnSortDescriptor : DependencyObject, ISortDescriptor
    {
        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.Register("Column", typeof(object), typeof(ColumnSortDescriptor));

        public object Column
        {
            get { return this.GetValue(ColumnProperty); }
            set { this.SetValue(ColumnProperty, value); }
        }

        public ListSortDirection SortDirection { get; set; }
    }

    public class GridViewNewRow : GridViewRowItem
    {
    }

    public class GridViewHeaderRow : GridViewRowItem
    {
    }

    public class GridViewFooterRow : GridViewRowItem
    {
    }

    public class GridViewGroupPanel : ItemsControl
    {
    }

    public class GridViewGroupPanelCell : ContentControl
    {
        public static readonly RoutedEvent RequestGroupActionEvent = EventManager.RegisterRoutedEvent(
            "RequestGroupAction", RoutingStrategy.Bubble, typeof(EventHandler<Telerik.Windows.Data.RequestGroupActionEventArgs>), typeof(GridViewGroupPanelCell));
    }

    public class GridViewScrollViewer : ScrollViewer
    {
        public GridViewNewRow NewRow { get; set; }

        // The new row is shown when the grid shows an insert row.
        internal void AddOrRemoveNewRowIfNeeded()
        {
            if (this.NewRow != null && this.NewRow.GridViewDataControl != null)
            {
                this.NewRow.Visibility = this.NewRow.GridViewDataControl.ShowInsertRow ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }

    public static class GridVisualStates
    {
        public static void GoToState(Control control, bool useTransitions, params string[] stateNames)
        {
            foreach (string stateName in stateNames)
            {
                if (VisualStateManager.GoToState(control, stateName, useTransitions))
                {
                    return;
                }
            }
        }
    }

    public class RowEventArgs : EventArgs
    {
        /// <summary>
        /// Nothing in this stub ever sets Row, so handlers of row events always read null here,
        /// while the library passes the row the event is about.
        /// </summary>
        public GridViewRowItem Row { get; private set; }
    }

    public class RowLoadedEventArgs : RowEventArgs
    {
    }

    public class GridViewDataLoadingEventArgs : EventArgs
    {
    }

    public class GridViewFilteredEventArgs : EventArgs
    {
    }
}

namespace Telerik.Windows.Controls.GridView.Primitives
{
    public class GridViewColumnCollectionInternal : GridViewColumnCollection
    {
        public GridViewColumnCollectionInternal(GridViewDataControl owner)
        {
            this.Owner = owner;
        }

        public GridViewDataControl Owner { get; private set; }

        internal bool ColumnWidthsInvalid { get; private set; }

        internal void InvalidateColumnWidthsCalculation()
        {
            this.ColumnWidthsInvalid = true;
        }
    }

    public static class DataControl
    {
        public static readonly object UnsetValue = DependencyProperty.UnsetValue;
    }

    // Finds the cell of an item and column among the grid's realized rows.
    public class DefaultCellLocator
    {
        public DefaultCellLocator(GridViewDataControl dataControl)
        {
            this.DataControl = dataControl;
        }

        public GridViewDataControl DataControl { get; private set; }
    }

    public static class GridViewTouchableElement
    {
        public static void RegisterTouch(UIElement element)
        {
            element.IsManipulationEnabled = false;
        }
    }

    public enum GridViewNewRowPosition
    {
        None,
        Top,
        Bottom
    }

    public class GridViewAddingNewEventArgs : CancelEventArgs
    {
    }

    public class GridViewDeletingEventArgs : CancelEventArgs
    {
    }

    public class GridViewDeletedEventArgs : EventArgs
    {
    }
}

namespace Telerik.Windows.Controls.GridView.Selection
{
    [Flags]
    public enum SelectionModificationOptions
    {
        Select = 1
    }

    internal class CellSelectionHandler
    {
        public CellSelectionHandler(GridViewDataControl dataControl)
        {
            this.DataControl = dataControl;
        }

        public GridViewDataControl DataControl { get; private set; }

        public List<GridViewCellInfo> SelectedCells { get; } = new List<GridViewCellInfo>();
    }

    // Routes cell and row input to the grid's selection.
    internal class CellAndRowSelectionDispatcher : ISelectionDispatcher
    {
        private readonly GridViewDataControl dataControl;

        public CellAndRowSelectionDispatcher(GridViewDataControl dataControl)
        {
            this.dataControl = dataControl;
        }

        public bool ShouldToggleSelection
        {
            get { return false; }
        }

        public void HandleSelectionForCellInput(GridViewCell cell, SelectionModificationOptions allowedModifications)
        {
            this.dataControl.CellSelection.SelectedCells.Clear();
            this.dataControl.CellSelection.SelectedCells.Add(new GridViewCellInfo(cell));
        }

        public void HandleSelectionForRowInput(GridViewRow row, SelectionModificationOptions allowedModifications)
        {
            if ((allowedModifications & SelectionModificationOptions.Select) != 0)
            {
                this.dataControl.SelectedItem = row.Item;
            }
        }
    }

    internal class SelectionDrag
    {
        public SelectionDrag(GridViewDataControl dataControl)
        {
            this.DataControl = dataControl;
        }

        public GridViewDataControl DataControl { get; private set; }
    }

    internal class CompositeSelectionHandler
    {
        public CompositeSelectionHandler(GridViewDataControl dataControl)
        {
            this.DataControl = dataControl;
        }

        public GridViewDataControl DataControl { get; private set; }
    }

    internal class NotifyCellInfoCollectionChangedEventArgs : EventArgs
    {
    }
}

namespace Telerik.Windows.Controls.GridView.CellValidation
{
    public enum GridViewValidationMode
    {
        Default
    }
}
