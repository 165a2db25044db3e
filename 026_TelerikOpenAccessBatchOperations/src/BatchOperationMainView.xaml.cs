/*
 * WPF user control whose only logic is passing a data context from the view interface to the
 * control itself.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    /// <summary>
    /// Interaction logic for BatchOperationMainView.xaml
    /// </summary>
    public partial class BatchOperationMainView : UserControl,IBatchOperationMainView
    {
        public BatchOperationMainView()
        {
            InitializeComponent();
           
        }

        #region IView Members

        /// <summary>
        /// Explicit implementation: reads and writes go straight to the control's own DataContext,
        /// so a value set through the interface reaches the XAML bindings.
        /// </summary>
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

        #endregion
    }
}
