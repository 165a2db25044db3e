/*
 * Maps directory project items to directory models and back. Creating wraps the item's name.
 * Saving, for a model marked Added, creates the folder on disk and adds it to the item collection.
 * It then returns the collection entry so the base class can save the children into it.
 */
using System;
using EnvDTE;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
	public class VsProjectDirectoryManager : VsProjectItemManager
	{
		protected override VsProjectItem DoCreateProjectItem(ProjectItem dteProjectItem)
		{
			return new VsProjectDirectory(dteProjectItem.Name);
		}

		protected override ProjectItem DoSave(ProjectItems dteProjectItems, VsProjectItem projectItem)
		{
			VsProjectDirectory projectDirectory = projectItem as VsProjectDirectory;
			if (projectDirectory == null)
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to save project item of type '{1}", this.GetType().ToString(), projectItem.GetType().ToString()));

			ProjectItem dteProjectItem = null;
			if (projectDirectory.State == SolutionModelState.Added)
			{
				//Criteria: These operations create the directory on the file system
				PathUtility.Instance.CreateDirectory(projectDirectory.FullPath);

				//Creates a directory and adds it to the dteProjectItems collection
				dteProjectItems.AddFromDirectory(projectDirectory.FullPath);
			}
			// Lookup by name runs for every state, not only Added, so it yields the existing entry
			// for an unchanged directory and the freshly added one for a new directory.
			dteProjectItem = dteProjectItems.Item(projectDirectory.Name);
			return dteProjectItem;
		}
	}
}
