using System;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Domain model (.rlinq) files: their text and byte content are loaded and saved here; the
	/// metadata model inside is read and written by the domain model designer, not by this manager.
	/// </summary>
	public class VsDomainModelFileModelsManager : VsProjectFileModelsManager
	{
		public override void DoLoadModels(VsProjectFile projectFile)
		{
			VsDomainModelFile file = projectFile as VsDomainModelFile;
			if (file == null)
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to initialize project item of type '{1}", this.GetType().ToString(), projectFile.GetType().ToString()));
		}

		public override void DoSaveModels(VsProjectFile projectFile)
		{
			VsDomainModelFile file = projectFile as VsDomainModelFile;
			if (file == null)
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to save project item of type '{1}", this.GetType().ToString(), projectFile.GetType().ToString()));

			if (file.DefaultContentSource == DefaultContentSource.Model)
			{
				throw new InvalidOperationException(string.Format("DefaultContentSource.Model mode is not supported!"));
			}
		}
	}
}
