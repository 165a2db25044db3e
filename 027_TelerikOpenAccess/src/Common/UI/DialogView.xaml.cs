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
