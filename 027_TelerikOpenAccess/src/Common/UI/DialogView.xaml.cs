using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Interaction logic for DialogView.xaml
    /// </summary>
    public partial class DialogView : Window, IContainerView
    {
        public DialogView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs each time the data context changes, so nested pages are shown without expanding
        /// each parent by hand.
        /// </summary>
        /// <summary>
        /// Raised when the user closes the window instead of using the dialog's buttons.
        /// </summary>
        public event EventHandler DialogCanceled;

        /// <summary>
        /// Closing by the title bar counts as Cancel: the close is called off and the handler,
        /// run once the close is over, decides (the dialog's view model hides the window).
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            EventHandler handler = this.DialogCanceled;
            if (!e.Cancel && handler != null)
            {
                e.Cancel = true;
                this.Dispatcher.BeginInvoke(new Action(() => handler(this, EventArgs.Empty)));
            }
        }

        private void TreeView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.treeView.ExpandAll();
        }

        #region IContainerView Implementation
        
        /// <summary>
        /// These explicit members forward to Window so that view models can drive the window only
        /// through IContainerView.
        /// </summary>
        void IContainerView.Close()
        {
            this.Close();
        }

        void IContainerView.Hide()
        {
            this.Hide();
        }

        bool? IContainerView.ShowDialog()
        {
            return this.ShowDialog();
        }

        Window IContainerView.Owner
        {
            get
            {
                return this.Owner;
            }
            set
            {
                this.Owner = value;
            }
        }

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
