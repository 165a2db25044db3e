using System;
using EnvDTE;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// One project item manager for every kind of file: the file model is made by the factory
	/// registered for the file extension, and its content is written by the models manager
	/// registered for its kind.
	/// </summary>
	public class VsProjectFileManagerFacade : VsProjectItemManager
	{
		protected override VsProjectItem DoCreateProjectItem(ProjectItem dteProjectItem)
		{
			string extension = PathUtility.Instance.GetExtension(dteProjectItem.Name);
			IVsProjectFileFactory factory = RegisterContainer.FileExtensionToVsProjectFileFactory.GetItem((extension ?? string.Empty).ToUpperInvariant());
			return factory != null ? factory.Create(dteProjectItem) : null;
		}

		/// <summary>
		/// Added and modified files are written to disk first; an added file is then put into the
		/// DTE collection. The DTE item is looked up by name.
		/// </summary>
		protected override ProjectItem DoSave(ProjectItems dteProjectItems, VsProjectItem projectItem)
		{
			VsProjectFile projectFile = projectItem as VsProjectFile;
			if (projectFile == null)
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to save project item of type '{1}", this.GetType().ToString(), projectItem.GetType().ToString()));

			if (projectFile.State == SolutionModelState.Added || projectFile.State == SolutionModelState.Modified)
			{
				IVsProjectFileModelsManager modelsManager = RegisterContainer.ProjectItemKindToVsProjectFileModelsManager.GetItem(projectFile.Kind);
				if (modelsManager != null)
				{
					modelsManager.SaveModels(projectFile);
				}

				if (projectFile.State == SolutionModelState.Added)
				{
					dteProjectItems.AddFromFile(projectFile.FullPath);
				}
			}

			return dteProjectItems.Item(projectFile.Name);
		}
	}
}
