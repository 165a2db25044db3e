using System;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class JoinTableUserControl
	{
		private void CreateControls()
		{
			CreateControlsForColumn();
		}

		private void CreateControlsForColumn()
		{
		// Binders with no getter for their value stay unwired (null); DisposeControls allows that.
		}
	}
}
