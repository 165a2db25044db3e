/*
 * Code-behind for a WPF view serving as IUpdateDatabaseSetupView; the constructor loads its
 * markup, the interface's DataContext forwards to the control's own DataContext, and a hyperlink
 * navigation handler opens its target outside the application.
 */
using System;
using System.Diagnostics;
using System.Windows.Navigation;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for UpdateDatabaseSetupView.xaml
	/// </summary>
	public partial class UpdateDatabaseSetupView : IUpdateDatabaseSetupView
    {
        public UpdateDatabaseSetupView()
		{
			this.InitializeComponent();
		}

        /// <summary>
        /// Opens the hyperlink's target through the operating system shell with Process.Start, so
        /// its default handler opens it instead of navigating inside WPF.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.ToString());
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
