/*
 * WPF user control for the button command view; its code only loads the XAML and hands the view
 * model set through IView to the control's own DataContext, which the markup binds to.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Interaction logic for ButtonCommandView.xaml
    /// </summary>
    public partial class ButtonCommandView : UserControl, IButtonCommandView
    {
        public ButtonCommandView()
        {
            this.InitializeComponent();
        }

        #region IView Members

        object IView.DataContext
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }

        #endregion        
    }
}
