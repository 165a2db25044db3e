/*
 * Makes a config-file model only for items named web.config or app.config in any letter case;
 * every other item goes to the unknown-file factory.
 */
using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	public class VsConfigFileFactory : VsProjectFileFactory
	{
		protected override VsProjectFile DoCreate(ProjectItem dteProjectItem)
		{
			if (dteProjectItem.Name.ToLowerInvariant() == "web.config" || dteProjectItem.Name.ToLowerInvariant() == "app.config")
			{
				return new VsConfigFile(dteProjectItem.Name);
			}
			else
			{
				return new VsUnknownFileFactory().Create(dteProjectItem);
			}
		}
	}
}
