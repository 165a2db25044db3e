/*
 * Declares lookups of the grid cell or grid row found at a given mouse Point.
 */
using System.Windows;

namespace Telerik.Windows.Controls.GridView.Selection
{
    internal interface IMouseInfoProvider
    {
        GridViewCell GetCellUnderMouse(Point mousePosition);

        GridViewRow GetRowUnderMouse(Point mousePosition);
    }
}
