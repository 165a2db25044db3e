/*
 * Code-behind for a WPF window that serves as an IChangeOperationView, forwarding the interface's
 * Close, Hide, ShowDialog and DataContext members to the inherited window members. A
 * WindowInteropHelper created in the constructor exposes the native handle and lets callers assign
 * a native owner window, so the dialog can be parented to a non-WPF host window.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Interaction logic for ChangeOperationView.xaml
    /// </summary>
    public partial class ChangeOperationView : IChangeOperationView
    {
        /// <summary>
        /// Bound to this window for its whole lifetime; Owner and Handle read and write through it.
        /// </summary>
        private WindowInteropHelper helper;

        public ChangeOperationView()
        {
            InitializeComponent();
            helper = new WindowInteropHelper(this);
        }

        #region INativeParentedView Members

        IntPtr INativeParentedView.Owner
        {
            get
            {
                return helper.Owner;
            }
            set
            {
                // Assigns only when the owner actually changes; an equal value is skipped.
                if (helper.Owner != value)
                {
                    helper.Owner = value;
                }
            }
        }
        IntPtr INativeParentedView.Handle
        {
            // Stays IntPtr.Zero until the window's native source has been created, for example
            // before it is first shown.
            get { return helper.Handle; }
        }

        #endregion

        #region IContainerView Members

        void IContainerView.Close()
        {
            this.Close();
        }

        void IContainerView.Hide()
        {
            this.Hide();
        }

        Nullable<bool> IContainerView.ShowDialog()
        {
            return this.ShowDialog();
        }

        #endregion

        #region IView Members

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
