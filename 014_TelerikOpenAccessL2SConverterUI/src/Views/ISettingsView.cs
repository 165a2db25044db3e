using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.L2SConverter.UI.Views
{
    /// <summary>
    /// The settings page of the LINQ to SQL conversion wizard: its grid of views tells the view
    /// model when the user filters it and which rows the filter leaves.
    /// </summary>
    public interface ISettingsView : IView
    {
        event EventHandler GridFiltersChanged;

        IEnumerable<object> VisibleItemsAfterFiltering { get; }
    }
}
