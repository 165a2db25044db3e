using System;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Files of unknown kind have no models: only their text and byte content are loaded and saved.
	/// </summary>
	public class VsUnknownFileModelsManager : VsProjectFileModelsManager
	{
		public override void DoLoadModels(VsProjectFile projectFile)
		{
			if (projectFile == null)
				throw new ArgumentNullException("projectFile", "The given parameter cannot be null.");
		}

		public override void DoSaveModels(VsProjectFile projectFile)
		{
			if (projectFile.DefaultContentSource == DefaultContentSource.Model)
			{
				throw new InvalidOperationException(string.Format("DefaultContentSource.Model mode is not supported!"));
			}
		}
	}
}
