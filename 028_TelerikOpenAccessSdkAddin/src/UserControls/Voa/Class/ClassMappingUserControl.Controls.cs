using System;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Class
{
	internal partial class ClassMappingUserControl
	{
		private void CreateControls()
		{
		// Binders with no getter for their value stay unwired (null); DisposeControls allows that.
		}
	}
}
