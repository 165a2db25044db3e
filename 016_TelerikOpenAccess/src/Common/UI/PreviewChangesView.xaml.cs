/*
 * Code-behind for a WPF view serving as IPreviewChangesView; the constructor loads its markup, and
 * the interface's DataContext maps onto the control's own DataContext, so callers that hold only
 * the interface can set the bound data.
 */
namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Interaction logic for PreviewChangesView.xaml
    /// </summary>
    public partial class PreviewChangesView : IPreviewChangesView
    {
        public PreviewChangesView()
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
