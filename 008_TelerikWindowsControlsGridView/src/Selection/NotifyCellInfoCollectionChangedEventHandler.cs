/*
 * Delegate type for handlers of cell info collection change notifications, taking sender and
 * arguments.
 */
namespace Telerik.Windows.Controls.GridView.Selection
{
    internal delegate void NotifyCellInfoCollectionChangedEventHandler(object sender, NotifyCellInfoCollectionChangedEventArgs e);
}
