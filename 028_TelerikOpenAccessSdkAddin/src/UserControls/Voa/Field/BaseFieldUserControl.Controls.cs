using System;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class BaseFieldUserControl
	{
		private void CreateControls()
		{
			CheckBoxDefaultFetchGroup.CheckedChanged += new EventHandler(CheckBoxDefaultFetchGroup_CheckedChanged);
		}
	}
}
