/*
 * Builds a domain-model file model named after the given project item.
 */
using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	public class VsDomainModelFileFactory : VsProjectFileFactory
	{
		protected override VsProjectFile DoCreate(ProjectItem dteProjectItem)
		{
			return new VsDomainModelFile(dteProjectItem.Name);
		}
	}
}
