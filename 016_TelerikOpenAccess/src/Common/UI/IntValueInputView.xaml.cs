/*
 * WPF input control for an integer value whose code-behind keeps the space bar out of the up-down
 * control and exposes its DataContext through IView.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Interaction logic for IntValueInputView.xaml
    /// </summary>
    public partial class IntValueInputView : UserControl, IIntValueInputView
    {
        public IntValueInputView()
        {
            this.InitializeComponent();
        }

        private void IntegerUpDown_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }

        private void IntegerUpDown_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        // Prevent space bar key
        private void IntegerUpDown_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handling the key in the preview stage stops it before the up-down control sees it,
            // so no space can be typed into the number.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }


        #region IView Members

        /// <summary>
        /// Forwards to the control's own DataContext, so a view model assigned through the
        /// interface becomes the binding source for the XAML.
        /// </summary>
        object IView.DataContext
        {
            get { return this.DataContext; }
            set { this.DataContext = value;}
        }

        #endregion
    }
}
