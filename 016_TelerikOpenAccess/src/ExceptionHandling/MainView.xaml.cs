/*
 * The main error window. Like the other views, it forwards its explicit IWindow and IView members
 * to the WPF Window base. It also handles a hyperlink click by moving keyboard focus to the
 * step-by-step description text box.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class MainView

	/// <summary>
	/// Interaction logic for MainView.xaml
	/// </summary>
	public partial class MainView : Window, IMainView
	{
		public MainView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Wired from the XAML; it only moves focus to tbStepByStepDescr so the user can start
		/// typing the steps there.
		/// </summary>
		void Hyperlink_Click(object sender, RoutedEventArgs e)
		{
			this.tbStepByStepDescr.Focus();
		}

        #region Implementation of IWindow

        Window IWindow.Owner
		{
			get { return this.Owner; }
			set { this.Owner = value; }
		}

        bool? IWindow.ShowDialog()
        {
            return base.ShowDialog();
        }


        /// <summary>
        /// Setting this on a window shown with ShowDialog also closes the window.
        /// </summary>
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

        object IView.DataContext
		{
			get { return this.DataContext;  }
			set { this.DataContext = value; }
		}

        #endregion
    }

	#endregion
}
