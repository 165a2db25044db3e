/*
 * Attached properties that turn tree-view events into ICommand calls, letting markup bind commands
 * for selection change, double-click, Space and Enter. Each property's change callback subscribes
 * a static handler when a command is first set and unsubscribes it when the command is cleared.
 * Replacing one command with another leaves the subscription as it is, because handlers read the
 * property's current value when the event fires. A selection change passes the newly selected
 * item; the mouse and key handlers walk up from the event's original source to the nearest
 * TreeViewItem and pass that item's DataContext.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.OpenAccess.Common.UI
{
    public static class TreeViewCommands
    {
        public static readonly DependencyProperty ItemSelectedProperty = DependencyProperty.RegisterAttached(
            "ItemSelected", typeof(ICommand), typeof(TreeViewCommands),
            new FrameworkPropertyMetadata(null, ItemSelectedCommandChanged));
                    
        /// <summary>
        /// Only a TreeView gets the subscription; other targets are silently ignored.
        /// </summary>
        public static void ItemSelectedCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var control = d as TreeView;
            if (control == null)
            {
                return;
            }
            if ((args.NewValue != null) && (args.OldValue == null))
            {
                control.SelectedItemChanged += ItemSelected;
            }
            else if ((args.NewValue == null) && (args.OldValue != null))
            {
                control.SelectedItemChanged -= ItemSelected;
            }
        }

        private static void ItemSelected(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The command is read when the event fires, so a command swapped in later is the one
            // that runs.
            var command = GetItemSelected((DependencyObject)sender);
            if (command != null)
            {
                // NewValue is the newly selected data item, and it can be null when the selection
                // is cleared.
                command.Execute(e.NewValue);
            }
        }

        public static ICommand GetItemSelected(DependencyObject d)
        {
            return d.GetValue(ItemSelectedProperty) as ICommand;
        }

        public static void SetItemSelected(DependencyObject d, ICommand value)
        {
            d.SetValue(ItemSelectedProperty, value);
        }

        #region MouseDoubleClick

        public static DependencyProperty MouseDoubleClickProperty =
            DependencyProperty.RegisterAttached(
            "MouseDoubleClick",
            typeof(ICommand),
            typeof(TreeViewCommands),
            new FrameworkPropertyMetadata(null, MouseDoubleClickCommandChanged));

        /// <summary>
        /// Method which will get attached to the event when the ICommand is set
        /// on the object
        /// </summary>
        private static void MouseDoubleClickCommandChanged(DependencyObject target,
           DependencyPropertyChangedEventArgs e)
        {

            // Unlike ItemSelected, this property works on any Control, not only a TreeView.
            var control = target as Control;

            if (control != null)
            {
                if ((e.NewValue != null) && (e.OldValue == null))
                {
                    control.MouseDoubleClick += MouseDoubleClick;
                }
                else if ((e.NewValue == null) && (e.OldValue != null))
                {
                    control.MouseDoubleClick -= MouseDoubleClick;
                }
            }
        }

        private static void MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            // Passes its own property so that the shared routine looks up the double-click
            // command.
            TreeViewItemClicked(sender, e, MouseDoubleClickProperty);
        }

        public static void SetMouseDoubleClick(DependencyObject d, ICommand value)
        {
            d.SetValue(MouseDoubleClickProperty, value);
        }

        public static ICommand GetMouseDoubleClick(DependencyObject d)
        {
            return d.GetValue(MouseDoubleClickProperty) as ICommand;
        }

        #endregion

        #region SpaceBarPressed

        /// <summary>
        /// Space bar pressed event for the TreeView
        /// </summary>
        public static DependencyProperty SpaceBarPressedProperty =
            DependencyProperty.RegisterAttached(
            "SpaceBarPressed",
            typeof(ICommand),
            typeof(TreeViewCommands),
            new FrameworkPropertyMetadata(null, SpaceBarPressedCommand));

        private static void SpaceBarPressedCommand(DependencyObject target,
            DependencyPropertyChangedEventArgs e)
        {

            // Space and Enter each add their own KeyDown handler, so both can be attached to the
            // same control.
            var control = target as Control;

            if (control != null)
            {
                if ((e.NewValue != null) && (e.OldValue == null))
                {
                    control.KeyDown += SpaceBarPressed;
                }
                else if ((e.NewValue == null) && (e.OldValue != null))
                {
                    control.KeyDown -= SpaceBarPressed;
                }
            }
        }

        private static void SpaceBarPressed(object sender, KeyEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Only the Space key triggers the command, and the event is not marked handled.
            if (e.Key == Key.Space)
            {
                TreeViewItemClicked(sender, e, TreeViewCommands.SpaceBarPressedProperty);
            }
        }

        public static void SetSpaceBarPressed(DependencyObject dependencyObject, ICommand command)
        {
            dependencyObject.SetValue(SpaceBarPressedProperty, command);
        }

        public static ICommand GetSpaceBarPressed(DependencyObject dependencyObject)
        {
            return dependencyObject.GetValue(SpaceBarPressedProperty) as ICommand;
        }

        #endregion

        #region EnterPressed

        public static DependencyProperty EnterPressedProperty =
            DependencyProperty.RegisterAttached(
            "EnterPressed",
            typeof(ICommand),
            typeof(TreeViewCommands),
            new FrameworkPropertyMetadata(null, EnterPressedCommand));

        private static void EnterPressedCommand(DependencyObject target,
            DependencyPropertyChangedEventArgs e)
        {

            var control = target as Control;

            if (control != null)
            {
                if ((e.NewValue != null) && (e.OldValue == null))
                {
                    control.KeyDown += EnterPressed;
                }
                else if ((e.NewValue == null) && (e.OldValue != null))
                {
                    control.KeyDown -= EnterPressed;
                }
            }
        }

        private static void EnterPressed(object sender, KeyEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Key.Return is the same enum value as Key.Enter.
            if (e.Key == Key.Return)
            {
                TreeViewItemClicked(sender, e, TreeViewCommands.EnterPressedProperty);
            }
        }

        public static void SetEnterPressed(DependencyObject dependencyObject, ICommand command)
        {
            dependencyObject.SetValue(EnterPressedProperty, command);
        }

        public static ICommand GetEnterPressed(DependencyObject dependencyObject)
        {
            return dependencyObject.GetValue(EnterPressedProperty) as ICommand;
        }

        #endregion

        /// <summary>
        /// Shared by the double-click, Space and Enter handlers. The sender is the control the
        /// handler was attached to, and the dependencyProperty argument selects which command to
        /// read from it.
        /// </summary>
        private static void TreeViewItemClicked(object sender, RoutedEventArgs args,
            DependencyProperty dependencyProperty)
        {
            var control = sender as Control;
            var command = control.GetValue(dependencyProperty) as ICommand;

            if (command == null)
            {
                return;
            }

            TreeViewItem treeViewItem = null;
            // OriginalSource is the innermost element that received the input, such as a text
            // block inside an item's template, not the TreeView itself.
            DependencyObject dependencyObject = args.OriginalSource as DependencyObject;
            while (dependencyObject != null)
            {
                treeViewItem = dependencyObject as TreeViewItem;
                if (treeViewItem != null)
                {
                    break;
                }
                // Climbs the visual tree; when the input lands outside any item, the walk reaches
                // the root and no command runs.
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }
            if (treeViewItem != null)
            {
                command.Execute(treeViewItem.DataContext); // we pass the DataContext back
            }
        }
    }
}
