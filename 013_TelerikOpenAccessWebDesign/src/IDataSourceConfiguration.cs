/*
 * Declares the contract for objects that load their settings from a DataSourceState plus a list of
 * property items and save their settings back into a DataSourceState.
 */
using System.Collections.Generic;
using System.Collections;

namespace Telerik.OpenAccess.Web.Design
{
    internal interface IDataSourceConfiguration
    {
        /// <summary>
        /// Load state.
        /// </summary>
        void LoadState(DataSourceState state, IList<OpenAccessLinqDataSourcePropertyItem> properties);
        /// <summary>
        /// Save state.
        /// </summary>
        void SaveState(DataSourceState state);
    }
}
