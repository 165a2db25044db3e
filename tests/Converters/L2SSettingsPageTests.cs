/*
 * Drives SettingsViewModel through a minimal ISettingsView whose visible rows and filter event the
 * test controls. One test checks that select-all marks only the rows the grid shows and that a
 * filter change recomputes the select-all flag. The other checks that picking a .dbml after
 * choosing a destination folder keeps that folder and takes the .rlinq name from the file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.L2SConverter.UI;
using Telerik.OpenAccess.L2SConverter.UI.ViewModels;
using Telerik.OpenAccess.L2SConverter.UI.Views;
using Xunit;

namespace Tests.Converters
{
    public class L2SSettingsPageTests
    {
        private class FilteredGridView : ISettingsView
        {
            /// <summary>
            /// Gives the rows the grid shows after filtering. Each test replaces it to simulate a
            /// filter.
            /// </summary>
            public Func<IEnumerable<object>> Visible = () => new object[0];

            public event EventHandler GridFiltersChanged;

            public IEnumerable<object> VisibleItemsAfterFiltering
            {
                get { return this.Visible(); }
            }

            public object DataContext { get; set; }

            public void Filter()
            {
                // With no subscriber the event is null and this call throws, so it also shows that
                // the view model has subscribed to filter changes.
                this.GridFiltersChanged(this, EventArgs.Empty);
            }
        }

        [Fact]
        public void SelectAllTicksOnlyTheRowsTheFilterLeavesAndFilteringRecomputesTheFlag()
        {
            var view = new FilteredGridView();
            var model = new SettingsViewModel(view);
            var orders = new SchemaViewEntity(false, "OrdersView");
            var hidden = new SchemaViewEntity(false, "CustomersView");
            model.Views.Add(orders);
            model.Views.Add(hidden);
            // Only OrdersView is visible, as if the filter had hidden CustomersView.
            view.Visible = () => new object[] { orders };

            model.SelectDeselectAllCommand.Execute(true);

            Assert.True(orders.IsView);
            Assert.False(hidden.IsView);
            Assert.True(model.SelectDeselectAllFlag);

            view.Visible = () => model.Views.Cast<object>();
            view.Filter();
            // Once the filter shows both rows, one of them is unticked, so the flag falls to
            // false.
            Assert.False(model.SelectDeselectAllFlag);
        }

        [Fact]
        public void AFolderChosenBeforeTheDbmlIsPickedIsKept()
        {
            var model = new SettingsViewModel(new FilteredGridView());
            model.DestinationPath = @"C:\Proj\Model";

            model.SelectedFileForConversion = new L2SUpdateItem { FullPath = @"C:\Proj\Data\Northwind.dbml", FileName = "Northwind.dbml" };

            Assert.Equal(@"C:\Proj\Model", model.DestinationPath);
            // The .rlinq name is the .dbml file name without its extension.
            Assert.Equal("Northwind", model.RlinqFileName);
        }
    }
}
