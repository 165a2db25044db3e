/*
 * Sets up the exceptions view so that its main grid is sorted by the time column in descending
 * order as soon as it is built.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.OpenAccess.Profiler
{
	/// <summary>
	/// Interaction logic for ExceptionsView.xaml
	/// </summary>
    public partial class ExceptionsView : UserControl, IExceptionsView
    {
        public ExceptionsView()
        {
            InitializeComponent();

            // The sort is added after InitializeComponent because timeColumn and mainGridView are
            // created by that call.
            ColumnSortDescriptor sortDesc = new ColumnSortDescriptor();
            sortDesc.Column = this.timeColumn;
            sortDesc.SortDirection = ListSortDirection.Descending;
            this.mainGridView.SortDescriptors.Add(sortDesc);
        }
    }
}
