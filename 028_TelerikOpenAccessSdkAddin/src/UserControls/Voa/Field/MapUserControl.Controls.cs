using System;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class MapUserControl
	{
		private void CreateControls()
		{
		// Binders with no getter for their value stay unwired (null); DisposeControls allows that.
		}
	}
}
