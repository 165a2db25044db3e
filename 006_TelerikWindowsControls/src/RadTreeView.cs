/*
 * Reacts to changes of the tree's dependency properties by pushing the new values down to its
 * RadTreeViewItem containers, and keeps SelectedItem, the internal selection changer and
 * SelectedContainer in step. Touch input becomes scrolling: touch down records the start point and
 * both scroll offsets, each move scrolls by the distance from that start, and touch up resets the
 * state. After a touch scroll, a flag swallows the mouse events that follow. The nested
 * DragDropHelper wires drag-drop handlers onto the tree and its items and carries a
 * TreeViewDragDropOptions object in the drag payload. That object is updated as the pointer moves
 * over items, and at completion the dragged items are removed from the source and inserted into
 * the target collection.
 */
using System;
using System.Linq;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Automation;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Controls.TreeView;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Automation;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using Telerik.Windows.DragDrop.Resources;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using GiveFeedbackEventArgs = Telerik.Windows.DragDrop.GiveFeedbackEventArgs;

namespace Telerik.Windows.Controls
{
    public partial class RadTreeView : ItemsControl, IScrollingServiceCore, IScrollingInfo, IThemable
    {
        /// <summary>
        /// Mirrors the selection-active state onto the containers of the selected items. Setting it
        /// walks SelectedItems and updates only items whose container is found; an item with no
        /// container is skipped.
        /// </summary>
        internal bool IsSelectionActive
        {
            get
            {
                return this.isSelectionActive;
            }
            set
            {
                this.isSelectionActive = value;
                foreach (object item in this.SelectedItems)
                {
                    RadTreeViewItem container = this.ContainerFromItemRecursive(item);
                    if (container != null)
                    {
                        container.IsSelectionActive = value;
                    }
                }
            }
        }

        internal TreeViewPanel ItemsHost
        {
            get { return this.itemsHost; }
        }

        private bool? PreviewDragEndResult { get; set; }

        /// <summary>
        /// Called when IsOptionElementsEnabled property was changed.
        /// </summary>
        /// <param name="oldValue">The old value of IsOptionElementsEnabled property.</param>
        /// <param name="newValue">The new value of IsOptionElementsEnabled property.</param>
        internal virtual void OnIsOptionElementsEnabledChanged(bool oldValue, bool newValue)
        {
            // Every container returned by GetAllItemContainers gets the new value, so all check
            // boxes are enabled or disabled in one pass. The old value is not used.
            foreach (RadTreeViewItem item in this.GetAllItemContainers(this))
            {
                item.IsCheckBoxEnabled = newValue;
            }
        }

        /// <summary>
        /// Occurs when the selection changes.
        /// </summary>
        protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Called when a selection is about to change before the SelectionChanged event is raised.
        /// This allows custom logic to be executed when the user attempts to change the selection.
        /// If the PreviewSelectionChanged event is handled and its OnPreviewSelectionChanged method is used to cancel the event,
        /// the selection and the SelectionChanged event will not happen.
        /// </summary>
        /// <remarks>
        /// The SelectionChangedEventArgs contains information about which items were selected or unselected as a result of the action that
        /// triggered the event. If the SelectionMode is set to Multiple and an item is added to the list of selected items, it appears in
        /// the AddedItems parameter of the SelectionChangedEventArgs. If the item is removed from the list of selected items, it appears
        /// in the RemovedItems parameter of the SelectionChangedEventArgs.
        /// </remarks>
        protected virtual bool OnPreviewSelectionChanged(SelectionChangedEventArgs e)
        {
            // The result is read after every handler has run, so a single handler setting Handled
            // is enough to report true.
            this.RaiseEvent(e);
            return e.Handled;
        }

        /// <summary>
        /// Called when ExpanderStyle changes.
        /// </summary>
        protected virtual void OnExpanderStyleChanged(Style oldStyle, Style newStyle)
        {
            // Only the new style is passed on; the old style is not used here.
            RadTreeView.PropagateExpanderStyle(this, newStyle);
        }

        private static void OnIsLoadOnDemandEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            RadTreeView treeView = d as RadTreeView;
            if (treeView == null)
            {
                return;
            }

            // Marks that the property has changed at least once; nothing here clears the flag
            // again.
            treeView.isLoadOnDemandEnabledSet = true;
            Action<RadTreeViewItem> applyAction = (treeViewItem =>
            {
                // An item whose own IsLoadOnDemandEnabled is data bound keeps its binding. Only
                // unbound items take the tree's value, so no binding is overwritten by a local
                // value.
                if (treeViewItem.GetBindingExpression(RadTreeViewItem.IsLoadOnDemandEnabledProperty) == null)
                {
                    treeViewItem.IsLoadOnDemandEnabled = treeView.IsLoadOnDemandEnabled;
                }
            });
            RadTreeView.ApplyActionToAllRealizedContainersIn(applyAction, treeView);
        }

        private static void OnSelectionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView treeView = d as RadTreeView;
            // Switching to Single with two or more items selected collapses the selection to the
            // item of SelectedContainer. With zero or one selected item nothing changes.
            if (((SelectionMode)e.NewValue) == SelectionMode.Single)
            {
                if (treeView.SelectedItems.Count > 1)
                {
                    treeView.SetSelectedItem(treeView.SelectedContainer);
                }
            }
        }

        /// <summary>
        /// OnIsDragDropEnabledPropertyChanged method
        /// </summary>
        private static void OnIsDragDropEnabledPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView tree = sender as RadTreeView;
            if (tree != null)
            {
                // DragDropHelper registration for the tree and its items returns early until this
                // flag is set, so handlers are only added or removed once the property has
                // changed.
                tree.isDragDropEnabledPropertyChanged = true;
                tree.SetupDragDrop();
            }
        }

        #region IsTriStateMode

        private static void OnIsTriStateModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView treeView = d as RadTreeView;
            // With option elements disabled, check states are left exactly as they are whichever
            // way tri-state mode changes.
            if (!treeView.IsOptionElementsEnabled)
            {
                return;
            }
            // Turning tri-state off clears indeterminate states; turning it on recomputes every
            // state from the children.
            if (!treeView.IsTriStateMode)
            {
                treeView.ForEachContainerItem<RadTreeViewItem>(itemContainer =>
                {
                    treeView.ClearItemIndeterminatedState(itemContainer);
                });
            }
            else
            {
                treeView.ForEachContainerItem<RadTreeViewItem>(itemContainer =>
                {
                    treeView.UpdateItemIndeterminatedState(itemContainer);
                });
            }
        }

        private void ClearItemIndeterminatedState(RadTreeViewItem itemContainer)
        {
            // Only items that show an option element and are Indeterminate are set to Off; On and
            // Off stay. The walk still descends into the children of every item.
            if (itemContainer.OptionElement != null && itemContainer.CheckState == ToggleState.Indeterminate)
            {
                itemContainer.CheckState = ToggleState.Off;
            }

            itemContainer.ForEachContainerItem<RadTreeViewItem>(childContainer =>
            {
                this.ClearItemIndeterminatedState(childContainer);
            });
        }

        private void UpdateItemIndeterminatedState(RadTreeViewItem itemContainer)
        {
            // Children are recalculated before their parent, so the parent's state is computed
            // from child states that are already up to date, level by level from the leaves
            // upward.
            itemContainer.ForEachContainerItem<RadTreeViewItem>(childContainer =>
            {
                this.UpdateItemIndeterminatedState(childContainer);
            });
            itemContainer.SetCheckStateWithNoPropagation(RadTreeViewItem.CalculateItemCheckState(itemContainer));
        }

        #endregion IsTriStateMode

        #region ShowRootLines & ShowLines

        private static void OnIsRootLinesEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView treeView = d as RadTreeView;
            if (treeView != null)
            {
                // The same line update runs whether the root-line setting or the line setting
                // changed.
                treeView.UpdateChildItemsLine(treeView);
            }
        }

        private static void OnIsLineEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView treeView = d as RadTreeView;
            treeView.UpdateChildItemsLine(treeView);           
        }

        #endregion ShowRootLines & ShowLines

        private static void OnIsOptionElementsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView treeView = d as RadTreeView;
            treeView.OnIsOptionElementsEnabledChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        #region SelectedValue
      
        private static void OnSelectedValuePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView treeView = (RadTreeView)d;
            // SelectedValue is cleared first, then recomputed from the current selection under the
            // new path.
            treeView.SelectedValue = null;
            treeView.UpdateSelectedValue();
        }

        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView tree = sender as RadTreeView;
            // Set while this method resets SelectedItem itself, so the nested property change
            // returns here without touching the selection changer or SelectedValue.
            if (tree.justChangeSelectedItem)
            {
                return;
            }

            object value = e.NewValue;
            if (value == null)
            {
                // A null SelectedItem empties the whole selection, even with several items
                // selected, and drops the selected container.
                tree.selectionChanger.Clear();
                tree.SelectedContainer = null;
            }
            else
            {
                // A new item is inserted at the front of the selection changer; an item already
                // present is not added twice.
                if (!tree.selectionChanger.Contains(value))
                {
                    tree.selectionChanger.Insert(0, value);
                }

                // If the value is still absent after the insert, SelectedItem is set back to null
                // under the guard flag instead of pointing at an item outside the selection.
                if (tree.selectionChanger.Contains(value))
                {
                    // The lookup can return null for an item that has no container, leaving
                    // SelectedContainer null while the item is selected.
                    tree.SelectedContainer = tree.ContainerFromItemRecursive(value);
                }
                else
                {
                    tree.justChangeSelectedItem = true;

                    // The finally clears the guard even if a handler throws during the reset, so
                    // later changes are not ignored.
                    try
                    {
                        tree.SelectedItem = null;
                    }
                    finally
                    {
                        tree.justChangeSelectedItem = false;
                    }
                }
            }

            // Runs on every path past the guard, so SelectedValue follows SelectedItem, including
            // the null case.
            tree.UpdateSelectedValue();
        }
        #endregion

        #region ExpanderStyle

        private static void OnExpanderStylePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView tree = sender as RadTreeView;
            if (tree != null)
            {
                // Values that are not a Style arrive as null through the as casts.
                tree.OnExpanderStyleChanged(e.OldValue as Style, e.NewValue as Style);
            }
        }
        #endregion

        private void ImagesBaseDirChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string newValue = (string)e.NewValue;
            // Appends a forward slash unless the path already ends with a slash or backslash. For
            // example, "Images" becomes "Images/", while "Images\" is kept as it is. An empty or
            // null value is also kept.
            if (!String.IsNullOrEmpty(newValue) && !newValue.EndsWith("/", StringComparison.OrdinalIgnoreCase) && !newValue.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
            {
                newValue += "/";
            }
            this.ImagesBaseDir = newValue;
        }

        #region Touch support

        /// <summary>
        /// True from the move that passes the threshold until touch up.
        /// </summary>
        internal bool IsToucScrollingInProgress { get; private set; }

        private void ProcessTouchDown(TouchPoint initialTouchPoint)
        {
            // Without a ScrollViewer the touch down records nothing and isTouchDownPerformed is
            // not set, so the moves that follow do not scroll.
            if (this.ScrollViewer != null)
            {
                this.isTouchDownPerformed = true;
                // The start point and both scroll offsets are saved. Each move scrolls relative to
                // these, not relative to the previous move.
                this.initialPosition = (initialTouchPoint != null) ? initialTouchPoint.Position : invalidTouchPoint;
                this.initialScrollX = this.ScrollViewer.HorizontalOffset;
                this.initialScrollY = this.ScrollViewer.VerticalOffset;
            }
        }

        private void ProcessTouchMove(TouchPoint currentTouchPoint)
        {
            Point curPoint = (currentTouchPoint != null) ? currentTouchPoint.Position : invalidTouchPoint;
            if (this.isTouchDownPerformed && this.ScrollViewer != null)
            {
                // Offsets are measured from the touch-down point. For example, down at (100, 200)
                // and now at (103, 209) gives xOffset 3 and yOffset 9; the 9 passes the threshold,
                // so scrolling starts.
                double xOffset = curPoint.X - this.initialPosition.X;
                double yOffset = curPoint.Y - this.initialPosition.Y;

                // Once scrolling starts, it stays on until touch up. It starts only when the
                // finger moves more than 5 units in any direction from where it started.
                if (this.IsToucScrollingInProgress || Math.Abs(xOffset) > 5 || Math.Abs(yOffset) > 5)
                {
                    this.IsToucScrollingInProgress = true;
                }

                // Both axes scroll on every move, even before scrolling is flagged. In the example
                // the vertical offset becomes initialScrollY minus 9, so the content follows the
                // finger. A zero or NaN offset leaves that axis alone.
                if (xOffset != 0 && !double.IsNaN(xOffset))
                {
                    this.ScrollViewer.ScrollToHorizontalOffset(this.initialScrollX - xOffset);
                }

                if (yOffset != 0 && !double.IsNaN(yOffset))
                {
                    this.ScrollViewer.ScrollToVerticalOffset(this.initialScrollY - yOffset);
                }
            }
        }

        private void ProcessTouchUp()
        {
            // Resets every piece of touch state, so the next touch down starts a fresh gesture.
            this.IsToucScrollingInProgress = false;
            this.isTouchDownPerformed = false;
            this.initialPosition = invalidTouchPoint;
            this.initialScrollX = Double.NaN;
            this.initialScrollY = Double.NaN;
        }

        private void PrepareTouchSupport()
        {
            this.TouchDown += (_, e) =>
            {
                this.ProcessTouchDown(e.GetTouchPoint(this));
            };

            // Once scrolling is in progress, the tree captures the touch device and marks the
            // event handled. Child items then do not react to a drag meant as scrolling, and
            // isTouchHandled is raised for the mouse events that follow.
            this.TouchMove += (_, e) =>
            {
                this.ProcessTouchMove(e.GetTouchPoint(this));

                if (this.IsToucScrollingInProgress)
                {
                    this.CaptureTouch(e.TouchDevice);
                    e.Handled = true;

                    this.isTouchHandled = true;
                }
            };

            this.TouchUp += (_, e) =>
            {
                if (this.IsToucScrollingInProgress)
                {
                    // Mouse capture is released only when something other than the tree holds it;
                    // capture held by the tree itself is left alone.
                    if (Mouse.Captured != this)
                    {
                        Mouse.Capture(null);
                    }

                    this.ReleaseTouchCapture(e.TouchDevice);
                    e.Handled = true;

                    this.isTouchHandled = true;
                }

                // Runs on every touch up, whether or not scrolling started.
                this.ProcessTouchUp();
            };

            // Only on Windows 8 are the mouse events after a handled touch swallowed. Preview
            // mouse moves are handled while isTouchHandled is set, and the next preview mouse up
            // is handled and clears the flag.
            if (ApplicationHelper.IsWindows8)
            {
                this.PreviewMouseMove += (_, e) =>
                {
                    if (this.isTouchHandled)
                    {
                        e.Handled = true;
                    }
                };

                this.PreviewMouseUp += (_, e) =>
                {
                    if (this.isTouchHandled)
                    {
                        e.Handled = true;
                        // Clearing here means one touch scroll suppresses exactly one mouse up;
                        // later clicks go through normally.
                        this.isTouchHandled = false;
                    }
                };
            }
        }

        private void ClearTouchSupport()
        {
        }

        #endregion Touch support

        #region RadTreeView Drag and Drop

        private static partial class DragDropHelper
        {
            /// <summary>
            /// Does nothing until IsDragDropEnabled has changed at least once. After that it adds
            /// the tree-level drag leave, drag over, drop and completed handlers when enabled, and
            /// removes them when disabled.
            /// </summary>
            internal static void RegisterDragDropForTree(RadTreeView treeView)
            {
                if (treeView == null || !treeView.isDragDropEnabledPropertyChanged)
                {
                    return;
                }

                if (treeView.IsDragDropEnabled)
                {
                    treeView.AllowDrop = true;
                    DragDropManager.AddDragLeaveHandler(treeView, OnDragLeaveTreeHandler);
                    DragDropManager.AddDragOverHandler(treeView, OnDragOverTreeHandler);
                    DragDropManager.AddDropHandler(treeView, OnDropCompleted);
                    DragDropManager.AddDragDropCompletedHandler(treeView, OnDragDropCompleted);
                }
                else
                {
                    treeView.AllowDrop = false;
                    DragDropManager.RemoveDragLeaveHandler(treeView, OnDragLeaveTreeHandler);
                    DragDropManager.RemoveDragOverHandler(treeView, OnDragOverTreeHandler);
                    DragDropManager.RemoveDropHandler(treeView, OnDropCompleted);
                    DragDropManager.RemoveDragDropCompletedHandler(treeView, OnDragDropCompleted);
                }
            }

            /// <summary>
            /// Item-level counterpart of RegisterDragDropForTree with the same early exit. An item
            /// with no parent tree is left untouched; otherwise it gets or loses the drag start,
            /// feedback, leave and over handlers together with AllowDrop and captured drag.
            /// </summary>
            internal static void RegisterDragDropForItem(RadTreeViewItem treeViewItem)
            {
                RadTreeView treeView = (treeViewItem != null) ? treeViewItem.ParentTreeView : null;
                if (treeView != null && treeView.isDragDropEnabledPropertyChanged)
                {
                    if (treeView.IsDragDropEnabled)
                    {
                        treeViewItem.AllowDrop = true;

                        DragDropManager.SetAllowCapturedDrag(treeViewItem, true);
                        DragDropManager.AddDragInitializeHandler(treeViewItem, OnDragInitialized);
                        DragDropManager.AddGiveFeedbackHandler(treeViewItem, OnGiveFeedback);
                        DragDropManager.AddDragLeaveHandler(treeViewItem, OnDragLeaveItemHandler);
                        DragDropManager.AddDragOverHandler(treeViewItem, OnDragOverItemHandler);
                    }
                    else
                    {
                        treeViewItem.AllowDrop = false;

                        DragDropManager.SetAllowCapturedDrag(treeViewItem, false);
                        DragDropManager.RemoveDragInitializeHandler(treeViewItem, OnDragInitialized);
                        DragDropManager.RemoveGiveFeedbackHandler(treeViewItem, OnGiveFeedback);
                        DragDropManager.RemoveDragLeaveHandler(treeViewItem, OnDragLeaveItemHandler);
                        DragDropManager.RemoveDragOverHandler(treeViewItem, OnDragOverItemHandler);
                    }
                }
            }

            #region Drag source

            private static void OnDragInitialized(object sender, DragInitializeEventArgs e)
            {
                RadTreeViewItem dragSource = sender as RadTreeViewItem;
                if (dragSource == null || dragSource.ParentTreeView == null)
                {
                    return;
                }

                // The whole current selection is dragged, filtered by GetAvailableItemsForDrag,
                // not only the item under the pointer.
                RadTreeView sourceTree = dragSource.ParentTreeView;
                List<object> draggedItems = GetAvailableItemsForDrag(sourceTree, sourceTree.SelectedItems.ToList());
                // The drag visual is shifted right by the header's horizontal offset within the
                // source item.
                double dragVisualOffset = dragSource.GetHeaderHorizontalOffset();

                TreeViewDragVisual dragVisual = new TreeViewDragVisual()
                {
                    Content = RadTreeView.CreateDragVisualContent(sourceTree, draggedItems)
                };

                TreeViewDragDropOptions dragDropOptions = new TreeViewDragDropOptions()
                {
                    DragSourceItem = dragSource,
                    DraggedItems = draggedItems,
                    DragVisual = dragVisual,
                };

                DataConverter converter = null;
                IDragPayload dataPayload = DragDropPayloadManager.GeneratePayload(converter);
                // The options are stored under TreeViewDragDropOptions.Key. Every handler below
                // reads them back with that key and ignores any drag that lacks them, so drags
                // from other sources do not affect the tree.
                dataPayload.SetData(TreeViewDragDropOptions.Key, dragDropOptions);

                e.Data = dataPayload;
                e.DragVisual = dragVisual;
                e.DragVisualOffset = new Point(dragVisualOffset, 0);
                // All effects are offered. The completion handler acts on DropAction in the
                // options, not on the effect.
                e.AllowedEffects = DragDropEffects.All;

                e.Handled = true;
            }

            private static void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
            {
                // The cursor stays an arrow for the whole drag, whatever the effect.
                e.SetCursor(Cursors.Arrow);
                e.Handled = true;
            }

            #endregion Drag source

            #region Drop target

            private static void OnDragOverTreeHandler(object sender, DragEventArgs e)
            {
                RadTreeView treeView = sender as RadTreeView;
                // Dragging over the tree itself draws the preview line after the last item and
                // records the tree, not an item, as the target, with position Inside.
                RadTreeViewItem lastTreeViewItem = RadTreeView.GetLastTreeViewItem(treeView);
                TreeViewDragDropOptions dragDropOptions = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
                if (treeView == null || dragDropOptions == null)
                {
                    return;
                }

                treeView.UpdateDropPreviewLine(lastTreeViewItem, DropPosition.After);
                dragDropOptions.DropAction = DropAction.Move;
                dragDropOptions.DropPosition = DropPosition.Inside;
                dragDropOptions.DropTargetTree = treeView;
                dragDropOptions.UpdateDragVisual();

                e.Handled = true;
            }

            private static void OnDragLeaveTreeHandler(object sender, DragEventArgs e)
            {
                RadTreeView treeView = sender as RadTreeView;
                TreeViewDragDropOptions dragDropOptions = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
                if (treeView == null || dragDropOptions == null)
                {
                    return;
                }

                // Leaving the tree clears the preview and resets action, position and target tree.
                // With DropAction None, OnDragDropCompleted then changes no collection.
                treeView.UpdateDropPreviewLine(null, DropPosition.Undefined);
                dragDropOptions.DropAction = DropAction.None;
                dragDropOptions.DropPosition = DropPosition.Undefined;
                dragDropOptions.DropTargetTree = null;
                dragDropOptions.UpdateDragVisual();

                e.Handled = true;
            }

            private static void OnDragOverItemHandler(object sender, DragEventArgs e)
            {
                RadTreeViewItem dropTarget = sender as RadTreeViewItem;
                TreeViewDragDropOptions dragDropOptions = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
                if (dropTarget == null || dropTarget.ParentTreeView == null || dragDropOptions == null)
                {
                    return;
                }

                RadTreeView dropTree = dropTarget.ParentTreeView;
                // The drop position comes from the pointer's vertical offset within the target
                // item.
                DropPosition dropPosition = RadTreeView.CalculateDropPosition(e.GetPosition(dropTarget).Y, dropTarget);
                // An impossible drop still shows the preview line and position, but with
                // DropAction None the completion handler moves nothing.
                bool isDropPossible = dropTarget.IsDropPossible(dragDropOptions.DraggedItems, dropPosition);
                dropTarget.IsDragOver = true;
                dropTree.UpdateDropPreviewLine(dropTarget, dropPosition);
                // Hovering starts a delayed expand of the target after DropExpandDelay; leaving
                // the item cancels it.
                dropTree.expandDelayer.BeginExpand(dropTarget, dropTree.DropExpandDelay);
                dragDropOptions.DropAction = isDropPossible ? DropAction.Move : DropAction.None;
                dragDropOptions.DropPosition = dropPosition;
                dragDropOptions.DropTargetItem = dropTarget;
                dragDropOptions.UpdateDragVisual();

                e.Handled = true;
            }

            private static void OnDragLeaveItemHandler(object sender, DragEventArgs e)
            {
                RadTreeViewItem dropTarget = sender as RadTreeViewItem;
                TreeViewDragDropOptions dragDropOptions = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
                if (dropTarget == null || dropTarget.ParentTreeView == null || dragDropOptions == null)
                {
                    return;
                }

                RadTreeView dropTree = dropTarget.ParentTreeView;
                // Undoes everything drag over set: the hover flag, preview line and pending
                // expand, then resets the options.
                dropTarget.IsDragOver = false;
                dropTree.UpdateDropPreviewLine(null, DropPosition.Undefined);
                dropTree.expandDelayer.CancelExpand();
                dragDropOptions.DropAction = DropAction.None;
                dragDropOptions.DropPosition = DropPosition.Undefined;
                dragDropOptions.DropTargetItem = null;
                dragDropOptions.UpdateDragVisual();

                e.Handled = true;
            }

            #endregion Drop target

            /// <summary>
            /// Clears only the drop visuals. The data change itself happens in OnDragDropCompleted,
            /// which reads the same options object.
            /// </summary>
            private static void OnDropCompleted(object sender, DragEventArgs e)
            {
                TreeViewDragDropOptions dragDropOptions = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
                if (dragDropOptions == null)
                {
                    return;
                }

                RadTreeView dropTree = dragDropOptions.GetTreeViewForTarget();
                if (dropTree != null)
                {
                    dropTree.UpdateDropPreviewLine(null, DropPosition.Undefined);
                    dropTree.expandDelayer.CancelExpand();
                }

                RadTreeViewItem dropTarget = dragDropOptions.DropTargetItem;
                if (dropTarget != null)
                {
                    dropTarget.IsDragOver = false;
                }

                e.Handled = true;
            }

            private static void OnDragDropCompleted(object sender, DragDropCompletedEventArgs e)
            {
                TreeViewDragDropOptions dragDropOptions = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
                if (dragDropOptions == null)
                {
                    return;
                }
                RadTreeViewItem sourceTreeViewItem = dragDropOptions.DragSourceItem;
                RadTreeView sourceTree = sourceTreeViewItem != null ? sourceTreeViewItem.ParentTreeView : null;
                // An item target takes precedence; a drop recorded against the tree's empty area
                // uses the tree.
                ItemsControl dropTarget = (dragDropOptions.DropTargetItem as ItemsControl) ?? dragDropOptions.DropTargetTree;
                DropPosition dropPosition = dragDropOptions.DropPosition;
                IEnumerable<object> draggedItems = dragDropOptions.DraggedItems;

                // Copy inserts the same item objects into the target without removing them from
                // the source; Delete only removes them.
                if (dragDropOptions.DropAction == DropAction.Copy)
                {
                    AddDraggedItemsToDropTarget(dropTarget, dropPosition, draggedItems);
                }
                else if (dragDropOptions.DropAction == DropAction.Move)
                {
                    // A move removes the items from the source before it inserts them at the
                    // target. When both are the same collection, the drop index is used after the
                    // removal has shifted the items. An item whose type the target collection does
                    // not take stays in the source, as the insert would skip it once removed.
                    draggedItems = (draggedItems != null) ? draggedItems.Where(item => IsAcceptedByDropTarget(dropTarget, dropPosition, item)).ToList() : null;
                    RemoveDraggedItemsFromDragSource(sourceTree, draggedItems);
                    AddDraggedItemsToDropTarget(dropTarget, dropPosition, draggedItems);
                }
                else if (dragDropOptions.DropAction == DropAction.Delete)
                {
                    RemoveDraggedItemsFromDragSource(sourceTree, draggedItems);
                }

                if (sourceTreeViewItem != null)
                {
                    sourceTreeViewItem.ClearMouseOver();
                }

                e.Handled = true;
            }

            private static void RemoveDraggedItemsFromDragSource(RadTreeView sourceTree, IEnumerable<object> draggedItems)
            {
                if (sourceTree == null || draggedItems == null)
                {
                    return;
                }

                foreach (object draggedItem in draggedItems)
                {
                    // An item with no container in the source tree is not removed.
                    RadTreeViewItem draggedContainer = sourceTree.ContainerFromItemRecursive(draggedItem);
                    if (draggedContainer != null)
                    {
                        ItemsControl itemsControl = draggedContainer.Owner;
                        // A parent with an IList ItemsSource is changed through that list.
                        // Otherwise the item is removed from the Items of the control that
                        // generated the container.
                        if (itemsControl != null && itemsControl.ItemsSource is IList)
                        {
                            (itemsControl.ItemsSource as IList).Remove(draggedItem);
                        }
                        else
                        {
                            ItemsControl.ItemsControlFromItemContainer(draggedContainer).Items.Remove(draggedItem);
                        }
                    }
                }
            }

            /// <summary>
            /// Whether the collection a drop inserts into can hold the item: one typed as an
            /// IList&lt;T&gt; takes only T's, any other collection takes every item.
            /// </summary>
            private static bool IsAcceptedByDropTarget(ItemsControl dropTarget, DropPosition dropPosition, object item)
            {
                RadTreeViewItem dropTreeViewItem = dropTarget as RadTreeViewItem;
                RadTreeView dropTree = dropTarget as RadTreeView;
                IList dropCollection = (dropTreeViewItem != null) ? RadTreeView.GetDropTargetCollection(dropTreeViewItem, dropPosition)
                    : (dropTree != null) ? RadTreeView.GetDropTargetCollection(dropTree, dropPosition) : null;
                // Finds the collection's IList<T> interface, if any. An
                // ObservableCollection<string> yields IList<string>, so a string is accepted and
                // an int is not. A non-generic ArrayList has no such interface and accepts every
                // item.
                Type listType = (dropCollection != null) ? dropCollection.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)) : null;
                return listType == null || listType.GetGenericArguments()[0].IsInstanceOfType(item);
            }

            private static void AddDraggedItemsToDropTarget(ItemsControl dropTarget, DropPosition dropPosition, IEnumerable<object> draggedItems)
            {
                RadTreeViewItem dropTreeViewItem = dropTarget as RadTreeViewItem;
                RadTreeView dropTree = dropTarget as RadTreeView;
                // Materialized once, so the caller's filtered sequence is not evaluated again by
                // the reverse and insert steps.
                draggedItems = (draggedItems != null) ? draggedItems.ToList() : new List<object>();

                IList dropCollection = null;
                // -1 means no index. Together with a null collection it makes the insert step skip
                // the drop.
                int dropIndex = -1;
                if (dropTreeViewItem != null)
                {
                    dropCollection = RadTreeView.GetDropTargetCollection(dropTreeViewItem, dropPosition);
                    dropIndex = RadTreeView.GetIndexToDropItem(dropTreeViewItem, dropCollection, dropPosition);
                }
                else if (dropTree != null)
                {
                    dropCollection = RadTreeView.GetDropTargetCollection(dropTree, dropPosition);
                    dropIndex = RadTreeView.GetIndexToDropItem(dropCollection, dropPosition);
                }
                else
                {
                    return;
                }

                // An index equal to Count is allowed and appends. An index outside 0 to Count, or
                // a null collection, inserts nothing.
                if (dropCollection != null && 0 <= dropIndex && dropIndex <= dropCollection.Count)
                {
                    // Inserting in reverse at one fixed index keeps the dragged order. For
                    // example, A then B dropped at 2 inserts B at 2, then A at 2, leaving A at 2
                    // and B at 3.
                    draggedItems = draggedItems.Reverse().ToList();
                    foreach (object draggedItem in draggedItems)
                    {
                        try
                        {
                            // A collection that refuses an item throws. The catch skips that item,
                            // and the remaining items are still inserted.
                            dropCollection.Insert(dropIndex, draggedItem);
                        }
                        catch (InvalidCastException)
                        {
                        }
                        catch (ArgumentException)
                        {
                        }
                    }

                    // A drop inside an item expands it so the new children are shown.
                    if (dropTreeViewItem != null && dropPosition == DropPosition.Inside)
                    {
                        dropTreeViewItem.IsExpanded = true;
                    }
                }
            }
        }

        #endregion RadTreeView Drag and Drop

        private void OnTreeViewSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Clips rendering to the tree's current size so content laid out past its bounds is
            // not drawn. A new clip replaces the old one on every size change.
            this.Clip = new System.Windows.Media.RectangleGeometry
            {
                Rect = new System.Windows.Rect(0, 0, this.ActualWidth, this.ActualHeight)
            };
        }

        /// <summary>
        /// Performs the same touch-down step as the lambda added in PrepareTouchSupport.
        /// </summary>
        private void OnTreeViewTouchDown(object sender, TouchEventArgs e)
        {
            this.ProcessTouchDown(e.GetTouchPoint(this));
        }

        private void OnTreeViewTouchMove(object sender, TouchEventArgs e)
        {
            this.ProcessTouchMove(e.GetTouchPoint(this));

            // Same capture and handling as in PrepareTouchSupport once scrolling is in progress.
            if (this.IsToucScrollingInProgress)
            {
                this.CaptureTouch(e.TouchDevice);
                e.Handled = true;

                this.isTouchHandled = true;
            }
        }

        private void OnTreeViewTouchUp(object sender, TouchEventArgs e)
        {
            if (this.IsToucScrollingInProgress)
            {
                if (Mouse.Captured != this)
                {
                    Mouse.Capture(null);
                }

                this.ReleaseTouchCapture(e.TouchDevice);
                e.Handled = true;

                this.isTouchHandled = true;
            }

            // Runs on every touch up, whether or not scrolling started.
            this.ProcessTouchUp();
        }

        private void OnTreeViewPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (this.isTouchHandled)
            {
                // Mouse moves stay handled until the next mouse up clears the flag.
                e.Handled = true;
            }
        }

        private void OnTreeViewPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isTouchHandled)
            {
                // Handles one mouse up after a touch scroll and clears the flag, so later clicks
                // reach the items.
                e.Handled = true;
                this.isTouchHandled = false;
            }
        }
    }
}
