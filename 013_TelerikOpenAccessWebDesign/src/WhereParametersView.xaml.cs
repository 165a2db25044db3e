/*
 * Code-behind for the where parameters user control; it loads its XAML and forwards
 * IView.DataContext to the control's DataContext so a view model becomes the binding source.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// Interaction logic for WhereParametersView.xaml
    /// </summary>
    public partial class WhereParametersView : System.Windows.Controls.UserControl, IWhereParametersView
    {
        public WhereParametersView()
        {
            InitializeComponent();
        }

        object Common.UI.IView.DataContext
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
