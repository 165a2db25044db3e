using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Resizable dialog with a minimum size of 700 by 660 whose maximize button is removed once the
    /// window is loaded.
    /// </summary>
    public class ValidationView : DialogView
    {
        public ValidationView()
        {
            this.MinHeight = 660;                                   
            this.MinWidth = 700;            
            this.ResizeMode = System.Windows.ResizeMode.CanResize;
            this.Loaded += new RoutedEventHandler(Window_Loaded);
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(OnIsVisibleChanged);
        }

        const int GWL_STYLE = -16;						// hex constants for accessing window styles
        const int WS_MAXIMIZEBOX = 0x10000;
        const int WS_MINIMIZEBOX = 0x20000;

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);			// sets the window style of specified window

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);							// gets the window style for specified window

        /// <summary>
        /// The native handle exists only once the window has its HwndSource, which is why the style
        /// is changed in Loaded and not in the constructor.
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;			// Get the window handle

            int windowStyle = GetWindowLong(hwnd, GWL_STYLE);									// Read the Windows Style for the existing object.
            // Only the maximize bit is cleared; the other style bits are written back unchanged.
            windowStyle &= ~WS_MAXIMIZEBOX;       												// Turn off WS_MAXIMIZEBOX
            SetWindowLong(hwnd, GWL_STYLE, windowStyle);										// Set the Target Window Style with the Updated Information.            
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This is for the TextBox to gain the focus when validation page is shown.
            if (object.Equals(e.NewValue, true))
            {
                // Runs every time the dialog becomes visible again, not only on the first load.
                this.Focus();
            }
        }
    }
}
