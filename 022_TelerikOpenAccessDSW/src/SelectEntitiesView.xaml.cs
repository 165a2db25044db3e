/*
 * A user control that wraps the entity grid gridEntities and exposes it through two view
 * interfaces. It relays the grid's Filtered event as GridFiltersChanged, clears every column
 * filter on request, and yields the items the grid still shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Telerik.Windows.Data;
using Telerik.OpenAccess.Common.UI;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls.GridView;

namespace Telerik.OpenAccess.DSW
{
    public partial class SelectEntitiesView : UserControl, IServiceGenerationView, IView
    {
        public event EventHandler GridFiltersChanged;

        public SelectEntitiesView()
        {
            InitializeComponent();
        }

        private void gridEntities_Filtered(object sender, GridViewFilteredEventArgs e)
        {
            // Checking for null first means a filter change with no subscribers raises nothing
            // instead of throwing.
            if (GridFiltersChanged != null)
                GridFiltersChanged(this, EventArgs.Empty);
        }

        public void ForceDataServiceNameValidation()
        {
            
        }

        public void ResetGridFilter()
        {
            // Suspending notifications makes the loop count as one batch of filter changes rather
            // than one per cleared column.
            gridEntities.FilterDescriptors.SuspendNotifications();
            foreach (var column in gridEntities.Columns)
            {
                column.ClearFilters();
            }
            gridEntities.FilterDescriptors.ResumeNotifications();
        }

        public IEnumerable<object> VisibleItemsAfterFiltering
        {
            get
            {
                // Enumerated lazily, so each pass reads the grid's Items at that moment.
                foreach (var item in gridEntities.Items)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Returns the control's own Dispatcher, so callers can marshal work onto its UI thread.
        /// </summary>
        Dispatcher IServiceGenerationView.Dispatcher
        {
            get { return this.Dispatcher; }
        }

        /// <summary>
        /// Reads and writes go straight to the control's DataContext.
        /// </summary>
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
