/*
 * Code-behind for the settings page. It relays the grid's Filtered event as GridFiltersChanged,
 * exposes the grid's items one at a time, can clear every column filter, and wires the select-all
 * check box when the control loads. The check box's command and checked state bind to
 * SelectDeselectAllCommand and SelectDeselectAllFlag on the DataContext present at load, and its
 * command parameter is its own IsChecked value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.L2SConverter.UI.ViewModels;
using Telerik.Windows.Controls.GridView;

namespace Telerik.OpenAccess.L2SConverter.UI.Views
{
   /// <summary>
   /// Interaction logic for SettingsView.xaml
   /// </summary>
   public partial class SettingsView : UserControl, ISettingsView
   {
      public SettingsView()
      {
         this.InitializeComponent();
      }

      /// <summary>
      /// Lets the view model recount the select-all flag after each filter change; with no
      /// subscribers nothing is raised.
      /// </summary>
      private void gridEntities_Filtered(object sender, GridViewFilteredEventArgs e)
      {
         if (GridFiltersChanged != null)
         {
            GridFiltersChanged(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// Clears each column's filters between suspending and resuming the filter descriptors'
      /// notifications.
      /// </summary>
      public void ResetGridFilter()
      {
         this.gridEntities.FilterDescriptors.SuspendNotifications();

         foreach (var column in this.gridEntities.Columns)
         {
            column.ClearFilters();
         }

         this.gridEntities.FilterDescriptors.ResumeNotifications();
      }

      /// <summary>
      /// Iterator yields the grid's items lazily, so each enumeration reads the grid as it is at
      /// that moment.
      /// </summary>
      public IEnumerable<object> VisibleItemsAfterFiltering
      {
         get
         {
            var enumerator = ((System.Collections.IEnumerable)this.gridEntities.Items).GetEnumerator();
            while (enumerator.MoveNext())
            {
               yield return enumerator.Current;
            }
         }
      }

      public event EventHandler GridFiltersChanged;

        /// <summary>
        /// Source is captured from the DataContext at load, so a DataContext assigned later does
        /// not retarget these bindings.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.chkSelectAll.SetBinding(Button.CommandProperty, new Binding("SelectDeselectAllCommand") { Source = this.DataContext });
            // Binds the parameter to the check box's own IsChecked, so the command receives the
            // checked state that selects or clears the visible entities.
            this.chkSelectAll.SetBinding(Button.CommandParameterProperty, new Binding("IsChecked") { Mode = BindingMode.TwoWay, Source = this.chkSelectAll });
            this.chkSelectAll.SetBinding(CheckBox.IsCheckedProperty, new Binding("SelectDeselectAllFlag") { Source = this.DataContext });
        }

      #region Implementation of IView

      /// <summary>
      /// Explicit IView implementation that forwards to the control's DataContext.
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

      #endregion
   }
}
