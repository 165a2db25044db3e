using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	public class VsConfigFileFactory : VsProjectFileFactory
	{
		protected override VsProjectFile DoCreate(ProjectItem dteProjectItem)
		{
			// Only web.config and app.config, in any letter case, become config files; any other
			// name is treated as an unknown file.
			if (dteProjectItem.Name.ToLowerInvariant() == "web.config" || dteProjectItem.Name.ToLowerInvariant() == "app.config")
			{
				VsConfigFile projectItem = new VsConfigFile(dteProjectItem.Name);
				return projectItem;
			}
			else
			{
				return new VsUnknownFileFactory().Create(dteProjectItem);
			}
		}
	}
}
