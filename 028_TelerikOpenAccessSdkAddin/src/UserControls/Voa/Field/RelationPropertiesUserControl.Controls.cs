/*
 * Subscribes the cascading delete check box to the handler that reacts to its changes.
 */
using System;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class RelationPropertiesUserControl
	{
		private void CreateControls()
		{
			cascadingDeleteCheckBox.CheckedChanged += new EventHandler(CascadeDeleteChangedEvent);
		}
	}
}
