using System;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class ReferenceFieldUserControl
	{
		private void CreateControls()
		{
			CheckBoxDefaultFetchGroup.CheckedChanged += new EventHandler(CheckBoxDefaultFetchGroup_CheckedChanged);
			CheckBoxCascadingDelete.CheckedChanged += new EventHandler(this.CascadeDeleteChangedEvent);
		}
	}
}
