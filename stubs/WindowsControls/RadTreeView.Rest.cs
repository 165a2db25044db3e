// Stands in for the rest of the WPF control suite's tree view: part 006 holds pieces of
// RadTreeView; the properties, fields and helpers those pieces use are here, holding their values
// (selection kept in a list, containers found through the item container generators, no drawing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Controls.TreeView;

namespace Telerik.Windows.Controls
{
    public partial class RadTreeView
    {
        public static readonly DependencyProperty IsLoadOnDemandEnabledProperty = DependencyProperty.Register(
            "IsLoadOnDemandEnabled", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false, OnIsLoadOnDemandEnabledPropertyChanged));

        public static readonly DependencyProperty IsDragDropEnabledProperty = DependencyProperty.Register(
            "IsDragDropEnabled", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false, OnIsDragDropEnabledPropertyChanged));

        public static readonly DependencyProperty IsTriStateModeProperty = DependencyProperty.Register(
            "IsTriStateMode", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false, OnIsTriStateModeChanged));

        public static readonly DependencyProperty IsOptionElementsEnabledProperty = DependencyProperty.Register(
            "IsOptionElementsEnabled", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false, OnIsOptionElementsEnabledChanged));

        public static readonly DependencyProperty SelectedValuePathProperty = DependencyProperty.Register(
            "SelectedValuePath", typeof(string), typeof(RadTreeView), new PropertyMetadata(null, OnSelectedValuePathChanged));

        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(
            "SelectedValue", typeof(object), typeof(RadTreeView));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(RadTreeView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        private static readonly Point invalidTouchPoint = new Point(double.NaN, double.NaN);

        private readonly ObservableCollection<object> selectionChanger = new ObservableCollection<object>();
        private readonly ExpandDelayer expandDelayer = new ExpandDelayer();
        private TreeViewPanel itemsHost;
        private bool isSelectionActive;
        private bool isLoadOnDemandEnabledSet;
        private bool isDragDropEnabledPropertyChanged;
        private bool justChangeSelectedItem;
        private bool isTouchDownPerformed;
        private bool isTouchHandled;
        private Point initialPosition = invalidTouchPoint;
        private double initialScrollX = double.NaN;
        private double initialScrollY = double.NaN;

        public RadTreeView()
        {
            this.DropExpandDelay = TimeSpan.FromSeconds(1);
        }

        public bool IsLoadOnDemandEnabled
        {
            get { return (bool)this.GetValue(IsLoadOnDemandEnabledProperty); }
            set { this.SetValue(IsLoadOnDemandEnabledProperty, value); }
        }

        public bool IsDragDropEnabled
        {
            get { return (bool)this.GetValue(IsDragDropEnabledProperty); }
            set { this.SetValue(IsDragDropEnabledProperty, value); }
        }

        public bool IsTriStateMode
        {
            get { return (bool)this.GetValue(IsTriStateModeProperty); }
            set { this.SetValue(IsTriStateModeProperty, value); }
        }

        public bool IsOptionElementsEnabled
        {
            get { return (bool)this.GetValue(IsOptionElementsEnabledProperty); }
            set { this.SetValue(IsOptionElementsEnabledProperty, value); }
        }

        public object SelectedValue
        {
            get { return this.GetValue(SelectedValueProperty); }
            set { this.SetValue(SelectedValueProperty, value); }
        }

        public string SelectedValuePath
        {
            get { return (string)this.GetValue(SelectedValuePathProperty); }
            set { this.SetValue(SelectedValuePathProperty, value); }
        }

        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        public IList<object> SelectedItems
        {
            get { return this.selectionChanger; }
        }

        public RadTreeViewItem SelectedContainer { get; private set; }

        public string ImagesBaseDir { get; set; }

        public TimeSpan DropExpandDelay { get; set; }

        internal ScrollViewer ScrollViewer { get; set; }

        public void ExpandAll()
        {
            ApplyActionToAllRealizedContainersIn(item => item.IsExpanded = true, this);
        }

        internal void SetSelectedItem(RadTreeViewItem container)
        {
            object item = container != null ? container.Item : null;
            this.selectionChanger.Clear();
            if (item != null)
            {
                this.selectionChanger.Add(item);
            }

            this.SelectedContainer = container;
            this.justChangeSelectedItem = true;
            try
            {
                this.SelectedItem = item;
            }
            finally
            {
                this.justChangeSelectedItem = false;
            }

            this.UpdateSelectedValue();
        }

        // The selected value is the selected item's property named by SelectedValuePath (or the item).
        private void UpdateSelectedValue()
        {
            object item = this.SelectedItem;
            string path = this.SelectedValuePath;
            if (item == null || string.IsNullOrEmpty(path))
            {
                this.SelectedValue = item;
                return;
            }

            System.Reflection.PropertyInfo property = item.GetType().GetProperty(path);
            this.SelectedValue = property != null ? property.GetValue(item, null) : null;
        }

        internal RadTreeViewItem ContainerFromItemRecursive(object item)
        {
            foreach (RadTreeViewItem container in this.GetAllItemContainers(this))
            {
                if (object.Equals(container.Item, item))
                {
                    return container;
                }
            }

            return null;
        }

        internal IEnumerable<RadTreeViewItem> GetAllItemContainers(ItemsControl itemsControl)
        {
            foreach (object item in itemsControl.Items)
            {
                RadTreeViewItem container = itemsControl.ItemContainerGenerator.ContainerFromItem(item) as RadTreeViewItem;
                if (container != null)
                {
                    yield return container;
                    foreach (RadTreeViewItem child in this.GetAllItemContainers(container))
                    {
                        yield return child;
                    }
                }
            }
        }

        private static void ApplyActionToAllRealizedContainersIn(Action<RadTreeViewItem> action, RadTreeView treeView)
        {
            foreach (RadTreeViewItem container in treeView.GetAllItemContainers(treeView).ToList())
            {
                action(container);
            }
        }

        private static void PropagateExpanderStyle(RadTreeView treeView, Style style)
        {
            ApplyActionToAllRealizedContainersIn(item => item.Resources["ExpanderStyle"] = style, treeView);
        }

        private void SetupDragDrop()
        {
            DragDropHelper.RegisterDragDropForTree(this);
            ApplyActionToAllRealizedContainersIn(DragDropHelper.RegisterDragDropForItem, this);
        }

        private void UpdateChildItemsLine(ItemsControl itemsControl)
        {
        }

        // The stand-in draws no preview line; it records where it would be.
        private void UpdateDropPreviewLine(RadTreeViewItem item, DropPosition position)
        {
            this.DropPreviewItem = item;
            this.DropPreviewPosition = position;
        }

        internal RadTreeViewItem DropPreviewItem { get; private set; }

        internal DropPosition DropPreviewPosition { get; private set; }

        private static RadTreeViewItem GetLastTreeViewItem(RadTreeView treeView)
        {
            return treeView == null ? null : treeView.GetAllItemContainers(treeView).LastOrDefault();
        }

        private static object CreateDragVisualContent(RadTreeView treeView, List<object> draggedItems)
        {
            return draggedItems.Count == 1 ? draggedItems[0] : (object)draggedItems;
        }

        // The upper quarter of an item means Before, the lower quarter After, the middle Inside.
        private static DropPosition CalculateDropPosition(double y, RadTreeViewItem target)
        {
            double height = target.ActualHeight;
            if (y < height / 4)
            {
                return DropPosition.Before;
            }

            return y > height * 3 / 4 ? DropPosition.After : DropPosition.Inside;
        }

        private static IList GetDropTargetCollection(ItemsControl target, DropPosition position)
        {
            ItemsControl owner = position == DropPosition.Inside ? target : (ItemsControl.ItemsControlFromItemContainer(target) ?? target);
            return owner.ItemsSource as IList ?? owner.Items;
        }

        private static int GetIndexToDropItem(RadTreeViewItem target, IList collection, DropPosition position)
        {
            if (position == DropPosition.Inside)
            {
                return collection.Count;
            }

            int index = collection.IndexOf(target.Item);
            return position == DropPosition.After ? index + 1 : index;
        }

        private static int GetIndexToDropItem(IList collection, DropPosition position)
        {
            return collection == null ? -1 : collection.Count;
        }

        private static partial class DragDropHelper
        {
            // Items that are descendants of another dragged item go with their ancestor.
            private static List<object> GetAvailableItemsForDrag(RadTreeView treeView, List<object> selectedItems)
            {
                List<object> result = new List<object>();
                foreach (object item in selectedItems)
                {
                    RadTreeViewItem container = treeView.ContainerFromItemRecursive(item);
                    bool underSelected = false;
                    for (ItemsControl parent = container != null ? container.Owner : null; parent is RadTreeViewItem; parent = ((RadTreeViewItem)parent).Owner)
                    {
                        if (selectedItems.Contains(((RadTreeViewItem)parent).Item))
                        {
                            underSelected = true;
                            break;
                        }
                    }

                    if (!underSelected)
                    {
                        result.Add(item);
                    }
                }

                return result;
            }
        }

        // Expands a hovered item after a delay, unless the drag leaves it first.
        private class ExpandDelayer
        {
            private DispatcherTimer timer;

            public void BeginExpand(RadTreeViewItem item, TimeSpan delay)
            {
                this.CancelExpand();
                this.timer = new DispatcherTimer { Interval = delay };
                this.timer.Tick += (s, e) =>
                {
                    this.CancelExpand();
                    item.IsExpanded = true;
                };
                this.timer.Start();
            }

            public void CancelExpand()
            {
                if (this.timer != null)
                {
                    this.timer.Stop();
                    this.timer = null;
                }
            }
        }
    }
}

namespace Telerik.Windows.Controls.OutlookBar
{
    public enum ResizerAlignment
    {
        Left,
        Right
    }
}
