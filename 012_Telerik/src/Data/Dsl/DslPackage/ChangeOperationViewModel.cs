using System;
using System.Windows.Input;

using Telerik.OpenAccess.Common.UI;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Dialog view model whose OK and Cancel commands are created lazily, once per instance.
    /// </summary>
    public class ChangeOperationViewModel : ViewModelBase<IChangeOperationView>
    {
        #region public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeOperationViewModel"/> class.
        /// </summary>
        public ChangeOperationViewModel()
            : base(new ChangeOperationView())
		{
        }
        #endregion // public constructors
        
        #region command properties
        /// <summary>
        /// Gets the command object associated whith the OK button click event.
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    this.okCommand = new RelayCommand(OKAction);
                }
                return this.okCommand;
            }
        }

        /// <summary>
        /// Gets the command object associated whith the Cancel button click event.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    this.cancelCommand = new RelayCommand(CancelAction);
                }
                return this.cancelCommand;
            }
        }
        #endregion // command properties
        
        #region command actions
        /// <summary>
        /// Both actions are empty, so these commands have no effect of their own.
        /// </summary>
        private void OKAction(Object param)
        {   
        }

        private void CancelAction(Object param)
        {
        }
        #endregion // command actions
        
        #region private fields
        private ICommand okCommand;
        private ICommand cancelCommand;
        #endregion // private fields
    }
}
