using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The wizard page where the entities of the service are chosen.
    /// </summary>
    public interface IServiceGenerationView : IView
    {
        /// <summary>
        /// Occurs when the user changes the filters of the entities grid.
        /// </summary>
        event EventHandler GridFiltersChanged;

        /// <summary>
        /// Gets the entities that the grid shows with its current filters.
        /// </summary>
        IEnumerable<object> VisibleItemsAfterFiltering { get; }

        Dispatcher Dispatcher { get; }

        void ResetGridFilter();

        void ForceDataServiceNameValidation();
    }
}
