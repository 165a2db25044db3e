/*
 * A WPF window that shows a sample step-by-step description. Like the other views, it forwards its
 * explicit IWindow and IView members to the Window base, so its view model can close it through
 * IWindow.
 */
using System.Windows;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
    #region class StepByStepSampleView
    
    /// <summary>
	/// Interaction logic for StepByStepSampleView.xaml
	/// </summary>
	public partial class StepByStepSampleView : Window, IStepByStepSampleView
	{
		public StepByStepSampleView()
		{
			InitializeComponent();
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

        /// <summary>
        /// Called by the view model after copying the sample text; ShowDialog then returns false
        /// because no DialogResult was set.
        /// </summary>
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
