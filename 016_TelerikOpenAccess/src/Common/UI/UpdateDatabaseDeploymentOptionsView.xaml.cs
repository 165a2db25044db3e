/*
 * Code-behind for a WPF view serving as IUpdateDatabaseDeploymentOptionsView; the constructor
 * loads its markup, and the interface's DataContext forwards to the control's own DataContext, so
 * callers that hold only the interface can set the bound data.
 */
using Telerik.OpenAccess.Common.UI;
namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for UpdateDatabaseDeploymentOptionsView.xaml
	/// </summary>
	public partial class UpdateDatabaseDeploymentOptionsView : IUpdateDatabaseDeploymentOptionsView
    {
        public UpdateDatabaseDeploymentOptionsView()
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
