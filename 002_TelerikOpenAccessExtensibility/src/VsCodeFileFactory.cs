/*
 * Builds a code-file model named after the given project item.
 */
using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	public class VsCodeFileFactory : VsProjectFileFactory
	{
		protected override VsProjectFile DoCreate(ProjectItem dteProjectItem)
		{
			return new VsCodeFile(dteProjectItem.Name);
		}
	}
}
