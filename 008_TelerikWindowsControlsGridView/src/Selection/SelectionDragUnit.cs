/*
 * Enumerates the units a selection drag can use: None, Row or Cell.
 */
namespace Telerik.Windows.Controls.GridView.Selection
{
    internal enum SelectionDragUnit
    {
        None,

        Row,

        Cell
    }
}
