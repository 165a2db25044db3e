/*
 * Window that hosts the summary view; its code-behind only loads the XAML and implements
 * IContainerView so that a view model can use it as its view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// Interaction logic for SummaryDialog.xaml
    /// </summary>
    public partial class SummaryDialog : Window, IContainerView
    {
        public SummaryDialog()
        {
            InitializeComponent();
        }
    }
}
