/*
 * Builds a web-page file model named after the given project item.
 */
using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	public class VsWebPageFileFactory : VsProjectFileFactory
	{
		protected override VsProjectFile DoCreate(ProjectItem dteProjectItem)
		{
			return new VsWebPageFile(dteProjectItem.Name);
		}	
	}
}
