/*
 * Code-behind for a WPF view serving as IUpdateDatabaseSummaryView; the constructor loads its
 * markup, and the interface's DataContext forwards to the control's own DataContext, so callers
 * holding only the interface can supply the bound data.
 */
using Telerik.OpenAccess.Common.UI;
namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for UpdateDatabaseSummaryView.xaml
	/// </summary>
	public partial class UpdateDatabaseSummaryView : IUpdateDatabaseSummaryView
    {
        public UpdateDatabaseSummaryView()
		{
			this.InitializeComponent();
		}

        #region IDisplayView Members

        object IView.DataContext
        {
            get
            {
                return DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        #endregion
    }
}
