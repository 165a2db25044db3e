// Stands in for the tree view items, panel and drag-drop options of the WPF control suite's tree
// view (the tree view class itself is part 006's RadTreeView, completed in RadTreeView.Rest.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using Telerik.Windows.Controls.TreeView;

namespace Telerik.Windows.Controls
{
    public class RadTreeViewItem : HeaderedItemsControl
    {
        public static readonly DependencyProperty IsLoadOnDemandEnabledProperty =
            DependencyProperty.Register("IsLoadOnDemandEnabled", typeof(bool), typeof(RadTreeViewItem));

        public bool IsLoadOnDemandEnabled
        {
            get { return (bool)this.GetValue(IsLoadOnDemandEnabledProperty); }
            set { this.SetValue(IsLoadOnDemandEnabledProperty, value); }
        }

        /// <summary>
        /// In this stub IsExpanded is a plain stored flag, so setting it changes nothing else and
        /// raises nothing. In the library's RadTreeViewItem, IsExpanded is a dependency property,
        /// and changing it expands or collapses the item and raises its Expanded or Collapsed
        /// event.
        /// </summary>
        public bool IsExpanded { get; set; }

        public bool IsCheckBoxEnabled { get; set; }

        public bool IsDragOver { get; set; }

        public ToggleState CheckState { get; set; }

        internal bool IsSelectionActive { get; set; }

        internal bool IsMouseOverState { get; private set; }

        internal FrameworkElement OptionElement { get; set; }

        public RadTreeView ParentTreeView
        {
            get
            {
                ItemsControl owner = this.Owner;
                while (owner != null && !(owner is RadTreeView))
                {
                    owner = ItemsControl.ItemsControlFromItemContainer(owner);
                }

                return owner as RadTreeView;
            }
        }

        public ItemsControl Owner
        {
            get { return ItemsControl.ItemsControlFromItemContainer(this); }
        }

        internal void SetCheckStateWithNoPropagation(ToggleState state)
        {
            this.CheckState = state;
        }

        // A parent is On when all its children are On, Off when all are Off, else Indeterminate.
        internal static ToggleState CalculateItemCheckState(RadTreeViewItem item)
        {
            List<ToggleState> states = new List<ToggleState>();
            item.ForEachContainerItem<RadTreeViewItem>(child => states.Add(child.CheckState));
            if (states.Count == 0)
            {
                return item.CheckState;
            }

            if (states.All(s => s == ToggleState.On))
            {
                return ToggleState.On;
            }

            return states.All(s => s == ToggleState.Off) ? ToggleState.Off : ToggleState.Indeterminate;
        }

        internal double GetHeaderHorizontalOffset()
        {
            return 0d;
        }

        // An item cannot be dropped on itself or inside one of the dragged items.
        internal bool IsDropPossible(IEnumerable<object> draggedItems, DropPosition position)
        {
            if (draggedItems == null)
            {
                return false;
            }

            for (ItemsControl target = this; target != null; target = ItemsControl.ItemsControlFromItemContainer(target))
            {
                object item = target is RadTreeViewItem ? ((RadTreeViewItem)target).Item : null;
                if (item != null && draggedItems.Contains(item))
                {
                    return false;
                }
            }

            return true;
        }

        internal object Item
        {
            get
            {
                ItemsControl owner = this.Owner;
                return owner != null ? owner.ItemContainerGenerator.ItemFromContainer(this) : null;
            }
        }

        internal void ClearMouseOver()
        {
            this.IsMouseOverState = false;
        }
    }

    public static class ItemsControlExtensions
    {
        public static void ForEachContainerItem<T>(this ItemsControl itemsControl, Action<T> action)
            where T : DependencyObject
        {
            foreach (object item in itemsControl.Items)
            {
                T container = itemsControl.ItemContainerGenerator.ContainerFromItem(item) as T;
                if (container != null)
                {
                    action(container);
                }
            }
        }
    }
}

namespace Telerik.Windows.Controls.TreeView
{
    public enum DropPosition
    {
        Before,
        After,
        Inside,
        Undefined
    }

    public enum DropAction
    {
        None,
        Move,
        Copy,
        Delete
    }

    public class TreeViewDragVisual : ContentControl
    {
    }

    public class TreeViewDragDropOptions
    {
        public const string Key = "TreeViewDragDropOptions";

        public RadTreeViewItem DragSourceItem { get; set; }

        public IEnumerable<object> DraggedItems { get; set; }

        public TreeViewDragVisual DragVisual { get; set; }

        public DropAction DropAction { get; set; }

        public DropPosition DropPosition { get; set; }

        public RadTreeViewItem DropTargetItem { get; set; }

        public RadTreeView DropTargetTree { get; set; }

        public RadTreeView GetTreeViewForTarget()
        {
            return this.DropTargetItem != null ? this.DropTargetItem.ParentTreeView : this.DropTargetTree;
        }

        // The drag visual shows the current drop action and position.
        public void UpdateDragVisual()
        {
            if (this.DragVisual != null)
            {
                this.DragVisual.Tag = this.DropAction == DropAction.None ? null : (object)this.DropPosition;
            }
        }
    }

    public static class ApplicationHelper
    {
        public static bool IsWindows8
        {
            get
            {
                Version version = Environment.OSVersion.Version;
                return Environment.OSVersion.Platform == PlatformID.Win32NT && version >= new Version(6, 2);
            }
        }
    }
}

namespace Telerik.Windows.Controls.Primitives
{
    public class TreeViewPanel : StackPanel
    {
    }
}
