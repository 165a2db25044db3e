/*
 * Builds an unknown-file model named after the given project item.
 */
using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	public class VsUnknownFileFactory : VsProjectFileFactory
	{
		protected override VsProjectFile DoCreate(ProjectItem dteProjectItem)
		{
			return new VsUnknownFile(dteProjectItem.Name);
		}
	}
}
