/*
 * Window that shows error messages and exposes its Window members through IErrorView, whose
 * members come from IContainerView and IView, as the explicit implementations show. Each explicit
 * member forwards to the matching Window member, so a view model can work through the interface
 * without depending on the Window type.
 */
using System.Windows;

namespace Telerik.OpenAccess.Common.UI
{
    public partial class ErrorView : Window, IErrorView
    {
        public ErrorView()
        {
            this.InitializeComponent();
        }

        #region IView Members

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
