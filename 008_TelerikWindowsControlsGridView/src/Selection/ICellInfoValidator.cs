namespace Telerik.Windows.Controls.GridView.Selection
{
    /// <summary>
    /// Interface that provides possibility to check if cell is valid for selection.
    /// </summary>
    public interface ICellInfoValidator
    {
        /// <summary>
        /// Determines whether the cell can be selected.
        /// </summary>
        /// <param name="info">The info of the cell.</param>
        /// <returns><see cref="T:System.Boolean"/> indicating whether the specified cell can be selected.</returns>
        bool IsCellValid(GridViewCellInfo info);

        /// <summary>
        /// Determines whether the cell can be returned when using GetSelectedCell() or GetSelectedCells().
        /// </summary>
        /// <param name="info">The info of the cell.</param>
        /// <returns><see cref="T:System.Boolean"/> indicating whether the specified cell can be returned when using GetSelectedCell() or GetSelectedCells().</returns>
        bool IsPublicCellValid(GridViewCellInfo info);
    }
}
