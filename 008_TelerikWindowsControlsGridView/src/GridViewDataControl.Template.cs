/*
 * Re-applying the control template rebuilds the grid's link to its new visual parts. It drops the
 * old container generator, items host and scroll-presenter handler. It re-points column-descriptor
 * bindings that named this control by ElementName so that they bind straight to it. It then looks
 * up the scroll viewer, header, footer, new row, group panel and items panel from the template.
 * Last, it moves the shared row references onto those parts, runs queued column-width actions,
 * binds a pending data source and registers routed handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Automation.Peers;
using System.Windows.Data;
using System.Linq;


namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Defines a tree-structured hierarchy of <see cref="GridViewGroup"/> objects, <see cref="GridViewCellBase.Header"/> elements and <see cref="GridViewRow"/> elements.
    /// </summary>
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl,
        IWeakEventListener<PropertyChangedEventArgs>, IWeakEventListener<Telerik.Windows.Data.DataErrorsChangedEventArgs>
    {
        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The old generator and items host are dropped first so nothing from the previous
            // template's panel stays in use; ItemsHost is set again further down from
            // PART_GridViewVirtualizingPanel.
            this.RecreateItemContainerGenerator();
            this.ItemsHost = null;

            // The presenter field is nulled and rebuilt further down, so the handler is detached
            // here or the old presenter would keep raising it.
            if (this.internalScrollContentPresenter != null)
            {
                this.internalScrollContentPresenter.SizeChanged -= this.OnInternalScrollContentPresenterSizeChanged;
            }

            base.OnApplyTemplate();

            // Only ColumnGroupDescriptors with a local binding on Column whose ElementName equals
            // this control's Name are touched. For example, Column bound with ElementName set to
            // the grid's name and Path "Columns[0]" becomes a binding with Source set to this
            // control and the same Path; other descriptors and bindings stay as they are.
            foreach (var group in this.GroupDescriptors.OfType<ColumnGroupDescriptor>())
            {
                var be = group.ReadLocalValue(ColumnGroupDescriptor.ColumnProperty) as BindingExpression;
                if (be != null && be.ParentBinding != null && be.ParentBinding.ElementName == this.Name)
                {
                    BindingOperations.SetBinding(group, ColumnGroupDescriptor.ColumnProperty, this.GetBindingForColumnDescriptor(be));
                }
            }

            // Same rebinding as for group descriptors, applied to ColumnSortDescriptors.
            foreach (var sort in this.SortDescriptors.OfType<ColumnSortDescriptor>())
            {
                var be = sort.ReadLocalValue(ColumnSortDescriptor.ColumnProperty) as BindingExpression;
                if (be != null && be.ParentBinding != null && be.ParentBinding.ElementName == this.Name)
                {
                    BindingOperations.SetBinding(sort, ColumnSortDescriptor.ColumnProperty, this.GetBindingForColumnDescriptor(be));
                }
            }

            // This is a direct cast, so a part of another type throws, while a missing part gives
            // null.
            this.ItemsScrollViewer = (GridViewScrollViewer)this.GetTemplateChild(ItemsScrollViewerPartName);

            // Rows from the previous template release their references before the fields are
            // replaced; the as-casts below leave a field null when the template lacks that part.
            this.ClearRowReferences(this.HeaderRow);
            this.ClearRowReferences(this.FooterRow);
            this.ClearRowReferences(this.NewRow);

            this.HeaderRow = this.GetTemplateChild("PART_HeaderRow") as GridViewHeaderRow;
            this.FooterRow = this.GetTemplateChild("PART_FooterRow") as GridViewFooterRow;
            this.NewRow = this.FindGridViewNewRow();
            this.GroupPanel = this.GetTemplateChild("PART_GroupPanel") as GridViewGroupPanel;

            this.EnsureDragDropController();

            this.SetRowReferences(this.HeaderRow, this);
            this.SetRowReferences(this.FooterRow, this);
            this.SetRowReferences(this.NewRow, this);

            // Scroll fields and row tracking are reset so that EnsureInternalScrollControls
            // resolves them again against the new visual tree.
            this.internalScrollContentPresenter = null;
            this.internalScrollHost = null;
            this.rowTrackingRoot.Clear();
            this.EnsureInternalScrollControls();

            this.UpdateScrollViewer();

            this.ItemsHost = this.GetTemplateChild("PART_GridViewVirtualizingPanel") as Panel;

            this.InitializeGroupCount();

            this.WireUpEvents();

            this.ChangeVisualState(false);

            this.ExecuteScheduledColumnWidthInits();

            this.CreateChildTables();

            // The Busy or Idle visual state is chosen from IsBusy with transitions enabled, after
            // ChangeVisualState has set the other states without them.
            if (this.IsBusy)
            {
                GridVisualStates.GoToState(this, true, "Busy");
            }
            else
            {
                GridVisualStates.GoToState(this, true, "Idle");
            }

            // A data source set earlier is bound only once a template is applied, and the flag is
            // cleared so that it is bound a single time.
            if (this.shouldBind)
            {
                Bind(this.NewDataSource);
                this.shouldBind = false;
            }

            AddHandler(GridViewGroupPanelCell.RequestGroupActionEvent, new EventHandler<RequestGroupActionEventArgs>(this.OnGroupPanelCellRequestGroupAction));

            this.AddHandler(GridViewDataControl.SelectionKeyEvent, new RoutedEventHandler(this.SelectionKeyPressed));

            this.ControlLoaded = true;

            bool hasFluidColumns = false;

            foreach (var column in Columns)
            {
                if (column.DataControl == null)
                {
                    column.DataControl = this;
                }

                if (!column.IsAutoGenerated)
                {
                    if (column.Width.IsStar)
                    {
                        hasFluidColumns = true;
                    }
                }
            }

            if (hasFluidColumns)
            {
                this.InternalColumns.InvalidateColumnWidthsCalculation();
            }

            this.frozenColumnsPreview = this.GetPreviewIndicator();

            var controlPanelItemsControl = this.GetTemplateChild("PART_ControlPanelItemsControl") as ItemsControl;

            // The control panel part is optional; when present, it binds to this control and shows
            // ControlPanelItems.
            if (controlPanelItemsControl != null)
            {
                controlPanelItemsControl.DataContext = this;
                controlPanelItemsControl.ItemsSource = this.ControlPanelItems;
            }
        }
        
        /// <summary>
        /// Prefers the new row exposed by the scroll viewer and falls back to the PART_AddNewRow
        /// template part; returns null if neither exists.
        /// </summary>
        private GridViewNewRow FindGridViewNewRow()
        {
            GridViewNewRow gridViewNewRow = null;
            if (this.ItemsScrollViewer != null)
            {
                gridViewNewRow = this.ItemsScrollViewer.NewRow;
            }

            if (gridViewNewRow == null)
            {
                gridViewNewRow = this.GetTemplateChild("PART_AddNewRow") as GridViewNewRow;
            }

            return gridViewNewRow;
        }
        
        /// <summary>
        /// Builds a new Binding with this control as Source and carries over only the listed
        /// settings from the old binding, so ElementName is not copied and the binding no longer
        /// depends on a name lookup.
        /// </summary>
        private Binding GetBindingForColumnDescriptor(BindingExpression be)
        {
            Binding binding = new Binding();
            binding.Source = this;
            binding.Converter = be.ParentBinding.Converter;
            binding.ConverterCulture = be.ParentBinding.ConverterCulture;
            binding.ConverterParameter = be.ParentBinding.ConverterParameter;
            binding.Path = be.ParentBinding.Path;
            binding.TargetNullValue = be.ParentBinding.TargetNullValue;
            binding.FallbackValue = be.ParentBinding.FallbackValue;
            binding.Mode = be.ParentBinding.Mode;
            binding.UpdateSourceTrigger = be.ParentBinding.UpdateSourceTrigger;
            binding.StringFormat = be.ParentBinding.StringFormat;
            binding.BindsDirectlyToSource = be.ParentBinding.BindsDirectlyToSource;
            binding.NotifyOnValidationError = be.ParentBinding.NotifyOnValidationError;
            binding.ValidatesOnDataErrors = be.ParentBinding.ValidatesOnDataErrors;
            binding.ValidatesOnExceptions = be.ParentBinding.ValidatesOnExceptions;

            return binding;
        }
        
        /// <summary>
        /// Runs the queued width actions in order, then empties the list so that each one runs only
        /// once per queueing.
        /// </summary>
        private void ExecuteScheduledColumnWidthInits()
        {
            foreach (var action in this.initColumnWidthActions)
            {
                action();
            }

            this.initColumnWidthActions.Clear();
        }

        /// <summary>
        /// Set to true only at the end of OnApplyTemplate within this code.
        /// </summary>
        internal bool ControlLoaded { get; private set; }
        internal double RowPanelHeight { get; set; }
    }
}
