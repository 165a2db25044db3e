using System.Windows.Forms;
using Microsoft.Win32;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;

namespace Telerik.VS.Data.Design
{
	public static partial class Utils
	{
		/// <summary>
		/// Persists the settings given on the model-first wizard's settings page in the user's
		/// application registry key.
		/// </summary>
		public static void SaveModelFirstData(IDomainClassCreationParams settings)
		{
			using (RegistryKey key = Application.UserAppDataRegistry.CreateSubKey("ModelFirst"))
			{
				key.SetValue("ModelNamespace", settings.ModelNamespace ?? string.Empty);
				key.SetValue("DesignerSurfaceName", settings.DesignerSurfaceName ?? string.Empty);
			}
		}
	}
}
