/*
 * Declares the handling of selection for input on a cell or a row, each call limited by the
 * allowed SelectionModificationOptions.
 */
using Telerik.Windows.Data.Selection;

namespace Telerik.Windows.Controls.GridView.Selection
{
    internal interface ISelectionDispatcher
    {
        /// <summary>
        /// Reports whether selection should be toggled.
        /// </summary>
        bool ShouldToggleSelection { get; }

        void HandleSelectionForCellInput(GridViewCell cell, SelectionModificationOptions allowedModifications);

        void HandleSelectionForRowInput(GridViewRow row, SelectionModificationOptions allowedModifications);
    }
}
