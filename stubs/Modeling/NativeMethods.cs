// Stand-in for the VS DSL modeling framework's native helpers (Microsoft.VisualStudio.Modeling.Shell):
// the window messages the designers send, delivered to the WinForms control of the handle.
using System;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public static class NativeMethods
	{
		public const int WM_SYSCOLORCHANGE = 0x15;

		/// <summary>A system color change repaints the control (and its children) with the current colors.</summary>
		public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			Control control = Control.FromHandle(hWnd);
			if (control != null && msg == WM_SYSCOLORCHANGE)
			{
				control.Invalidate(true);
			}
			return IntPtr.Zero;
		}
	}
}
