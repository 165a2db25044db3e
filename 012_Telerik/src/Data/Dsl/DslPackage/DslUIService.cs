/*
 * Shows modal WPF windows and message boxes under the fixed Domain Model caption, and opens tool
 * windows through the shell's IVsUIShell. ShowDialog(object) wraps a DswWorkflowHost in a
 * DswWorkflowWindow, passes a Window on unchanged, and returns null for anything else.
 */
using System;
using System.Windows;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.OpenAccess.DSW;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// The package's UI service: shows dialogs, errors and messages, and the package's tool windows.
    /// </summary>
    internal sealed class DslUIService : IDslUIService
    {
        private const string Caption = "Domain Model";

        /// <summary>
        /// Shows a window, or the data services wizard's host in the wizard's window.
        /// </summary>
        public bool? ShowDialog(object window)
        {
            DswWorkflowHost host = window as DswWorkflowHost;
            return host != null ? this.ShowDialog(new DswWorkflowWindow(host)) : this.ShowDialog(window as Window);
        }

        public bool? ShowDialog(Window window)
        {
            return window == null ? null : window.ShowDialog();
        }

        public void ShowError(Exception ex)
        {
            this.ShowError(ex, ex.Message);
        }

        public void ShowError(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public void ShowError(Exception ex, string message)
        {
            // Example: for message "Save failed" and an exception message "Timeout", the box shows
            // "Save failed", a line break and "Timeout"; when ex is null or its message equals
            // message, the text is shown once.
            this.ShowError(ex == null || ex.Message == message ? message : message + Environment.NewLine + ex.Message);
        }

        public void ShowMessage(string message)
        {
            this.ShowMessage(message, Caption);
        }

        public void ShowMessage(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public bool ShowToolWindow(Guid toolWindow)
        {
            // SVsUIShell isn't registered in the locator, so the lookup falls through to the
            // package's ServiceProvider and is null before that is set.
            IVsUIShell shell = DslServiceLocator.Instance.GetService<SVsUIShell>() as IVsUIShell;
            IVsWindowFrame frame;
            // FTW_fForceCreate creates the tool window if it doesn't exist yet; a nonzero HRESULT
            // or a missing frame gives false.
            if (shell == null || shell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fForceCreate, ref toolWindow, out frame) != 0 || frame == null)
            {
                return false;
            }
            // True only when Show returns S_OK, which is zero.
            return frame.Show() == 0;
        }
    }
}
