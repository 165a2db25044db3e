/*
 * Hosts the SQL details XAML and exposes its DataContext through IView, so a caller that holds
 * only an IView can read or assign the view model.
 */
namespace Telerik.OpenAccess.Profiler
{
    using System.Windows.Controls;
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// Interaction logic for SqlDetailsView.xaml
    /// </summary>
    public partial class SqlDetailsView : UserControl, ISqlDetailsView
    {
        public SqlDetailsView()
        {
            this.InitializeComponent();
        }

        object IView.DataContext
        {
            get
            {
                return this.DataContext;
            }

            set
            {
                this.DataContext = value;
            }
        }
    }
}
