/*
 * Code-behind for a WPF user control that loads its XAML and gives the view-model layer access to
 * the control's DataContext through the IView interface.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// Interaction logic for ConfigureDataSelectionView.xaml
    /// </summary>
    public partial class ConfigureDataSelectionView : System.Windows.Controls.UserControl, IConfigureDataSelectionView
    {
        public ConfigureDataSelectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This explicit implementation forwards both get and set to the WPF DataContext, so
        /// whatever object a view model assigns becomes the binding source for the XAML.
        /// </summary>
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
