/*
 * Builds a resource-file model named after the given project item.
 */
using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	public class VsResourceFileFactory : VsProjectFileFactory
	{
		protected override VsProjectFile DoCreate(ProjectItem dteProjectItem)
		{
			return new VsResourceFile(dteProjectItem.Name);
		}
	}
}
