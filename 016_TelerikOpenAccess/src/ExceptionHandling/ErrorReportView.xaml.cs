/*
 * A WPF window for the detailed error report. It implements IWindow and IView explicitly,
 * forwarding each member to the Window base, so view models drive it only through those
 * interfaces.
 */
using System.Windows;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class ErrorReportView

	/// <summary>
	/// Interaction logic for ErrorReportView.xaml
	/// </summary>
	public partial class ErrorReportView : Window, IErrorReportView
	{
		public ErrorReportView()
		{
			InitializeComponent();
		}

		#region Implementation of IWindow

		Window IWindow.Owner
		{
			get { return this.Owner; }
			set { this.Owner = value; }
		}

        /// <summary>
        /// This blocks until the window closes and returns its DialogResult.
        /// </summary>
        bool? IWindow.ShowDialog()
        {
            return base.ShowDialog();
        }

        bool? IWindow.DialogResult
		{
			get { return this.DialogResult; }
			set { this.DialogResult = value; }
		}

		void IWindow.Hide()
		{
			base.Hide();
		}

		#endregion

		#region Implementation of IWindow

		void IWindow.Close()
		{
			base.Close();
		}

        #endregion

        #region Implementation of IView

        /// <summary>
        /// Setting this through IView is how the bound data reaches the XAML bindings.
        /// </summary>
        object IView.DataContext
		{
			get { return this.DataContext;  }
			set { this.DataContext = value; }
		}

		#endregion
    }

	#endregion
}
