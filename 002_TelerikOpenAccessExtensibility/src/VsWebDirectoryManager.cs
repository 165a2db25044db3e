/*
 * Picks the directory object for a web project folder from the DTE item's name. Each known code
 * folder name, compared without regard to case, yields its own directory type, so "bin" and "BIN"
 * both give VsBinProjectDirectory. Any other name is left to the base manager.
 */
using System;
using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Builds the web code folder model object (App_Code, App_Data, Bin, ...) that matches the name
	/// of a DTE project item and saves it as a project directory.
	/// </summary>
	public class VsWebDirectoryManager : VsProjectDirectoryManager
	{
		protected override VsProjectItem DoCreateProjectItem(ProjectItem dteProjectItem)
		{
			string name = dteProjectItem.Name;
			if (string.Equals(name, CodeFolderNames.AppBrowsers, StringComparison.OrdinalIgnoreCase))
				return new VsAppBrowsersProjectDirectory();
			if (string.Equals(name, CodeFolderNames.AppCode, StringComparison.OrdinalIgnoreCase))
				return new VsAppCodeProjectDirectory();
			if (string.Equals(name, CodeFolderNames.AppData, StringComparison.OrdinalIgnoreCase))
				return new VsAppDataProjectDirectory();
			if (string.Equals(name, CodeFolderNames.AppGlobalResources, StringComparison.OrdinalIgnoreCase))
				return new VsAppGlobalResourcesProjectDirectory();
			if (string.Equals(name, CodeFolderNames.AppLocalResources, StringComparison.OrdinalIgnoreCase))
				return new VsAppLocalResourcesProjectDirectory();
			if (string.Equals(name, CodeFolderNames.AppThemes, StringComparison.OrdinalIgnoreCase))
				return new VsAppThemesProjectDirectory();
			if (string.Equals(name, CodeFolderNames.AppWebReferences, StringComparison.OrdinalIgnoreCase))
				return new VsAppWebReferencesProjectDirectory();
			if (string.Equals(name, CodeFolderNames.Bin, StringComparison.OrdinalIgnoreCase))
				return new VsBinProjectDirectory();
			// Reached only when no code folder name matched; ordinary folders take the base
			// class's item creation.
			return base.DoCreateProjectItem(dteProjectItem);
		}
	}
}
