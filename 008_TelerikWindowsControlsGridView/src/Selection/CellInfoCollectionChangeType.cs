/*
 * Enumerates two kinds of cell info collection change: Critical and Normal.
 */
namespace Telerik.Windows.Controls.GridView.Selection
{
    internal enum CellInfoCollectionChangeType
    {
        Critical,

        Normal
    }
}
