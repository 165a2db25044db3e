/*
 * View model for the sample window. It starts with the sample text from the resources, and its
 * single command copies that text to the clipboard and then closes the window.
 */
using System.Windows;
using System.Windows.Input;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Common.UI.ExceptionHandling.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class StepByStepSampleViewModel

	public class StepByStepSampleViewModel : EhlViewModelBase<IStepByStepSampleView>
	{
		#region Data

		private string exampleText;
		private ICommand copyTextCommand;

		#endregion

		#region Constructor

		public StepByStepSampleViewModel(IStepByStepSampleView view)
			: base (view)
		{
			// The sample text is set in the constructor, so it is available before the view first
			// binds.
			ExampleText = ResourceFile.StepByStepExampleText;
		}

        #endregion

        #region Properties

        public virtual string ExampleText
		{
			get
			{
				return this.exampleText;
			}
			set
			{
				if (value != this.exampleText)
				{
					this.exampleText = value;
					OnPropertyChanged("ExampleText");
				}
			}
		}

		public virtual ICommand CopyTextCommand
		{
			get
			{
                // Created with no CanExecute, so the command is always enabled.
                return copyTextCommand ?? (copyTextCommand = new RelayCommand(p => OnCopyTextCommand()));
			}
		}

		#endregion

        #region Methods

        /// <summary>
        /// The text is copied before the window closes; a null ExampleText would make
        /// Clipboard.SetText throw, and the window would then stay open.
        /// </summary>
        protected virtual void OnCopyTextCommand()
		{
			Clipboard.SetText(this.ExampleText);
			View.Close();
		}		

		#endregion
	}

	#endregion
}
