/*
 * Subscribes the cascading delete check box to the handler that reacts to its changes.
 */
using System;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class NTo1NoLinktableUserControl
	{
		private void CreateControls()
		{
			CheckBoxCascadingDelete.CheckedChanged += new EventHandler(this.CascadeDeleteChangedEvent);
		}
	}
}
