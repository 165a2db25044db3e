/*
 * Shows the wait cursor on a control while it is alive, and restores the previous cursor on
 * Dispose.
 */
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Design.Utility
{
	public class WaitCursor : System.IDisposable
	{
		private Cursor old;
		private Control ctrl;
		
		public WaitCursor(Control ctrl)
		{
			this.ctrl = ctrl;
			old = ctrl.Cursor;
			ctrl.Cursor = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			ctrl.Cursor = old;
		}
	}

}
