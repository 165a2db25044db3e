/*
 * WPF user control for validation results; its code only loads the XAML and forwards
 * IView.DataContext to the control's DataContext for binding.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Interaction logic for ValidationResultsView.xaml
    /// </summary>
    public partial class ValidationResultsView : UserControl, IValidationResultsView
    {
        public ValidationResultsView()
        {
            this.InitializeComponent();
        }

        #region IView Members

        object IView.DataContext
        {
            get { return this.DataContext; }
            set { this.DataContext = value;}
        }

        #endregion
    }
}
