/*
 * Code-behind for a WPF view serving as ISelectChangesView; the constructor loads its markup, and
 * the interface's DataContext reads and writes the control's own DataContext, so callers that hold
 * only the interface can supply the bound data.
 */
using System.Windows.Controls;
namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Interaction logic for SelectChangesView.xaml
    /// </summary>
    public partial class SelectChangesView : ISelectChangesView
    {
        public SelectChangesView()
        {
            this.InitializeComponent();
        }

        #region IDisplayView Members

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
