using System;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Enum that identifies the visual to be updates after an element changed.
    /// </summary>
    [Flags]
    internal enum UpdateTarget
    {
        /// <summary>
        /// No elements should be updated.
        /// </summary>
        None = 0,

        /// <summary>
        /// Grid cells should be updated.
        /// </summary>
        Cells = 1,

        /// <summary>
        /// Rows should be updated.
        /// </summary>
        Rows = 1024,

        /// <summary>
        /// ColumnHeaders should be updated.
        /// </summary>
        ColumnHeaders = 16,

        /// <summary>
        /// ColumnHeadersPresenter should be updated.
        /// </summary>
        ColumnHeadersPresenter = 32,

        /// <summary>
        /// Grid elements should be updated.
        /// </summary>
        Grid = 64,

        /// <summary>
        /// Details cells presenter should be updated.
        /// </summary>
        DetailsPresenter = 128,

        /// <summary>
        /// Refresh content.
        /// </summary>
        RefreshCellContent = 256,

        /// <summary>
        /// Row headers should be updated.
        /// </summary>
        RowHeaders = 512,

        /// <summary>
        /// Cells presenter should be updated.
        /// </summary>
        CellsPresenter = 2,

        /// <summary>
        /// Column cell collection should be updated.
        /// </summary>
        Columns = 4,

        /// <summary>
        /// All elements should be updated.
        /// </summary>
        All = 4095,

        /// <summary>
        /// Column collection should be updated.
        /// </summary>
        ColumnCollection = 8,
    }
}
