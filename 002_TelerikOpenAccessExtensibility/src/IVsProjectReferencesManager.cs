using System.Collections.Generic;
using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Reads the references of a DTE project into the project model and writes their changes back.
	/// </summary>
	public interface IVsProjectReferencesManager
	{
		void Populate(VsSolutionModelService service, Project dteProject, VsProject project, IList<VsProject> solutionProjects);
		void Save(VsSolutionModelService service, VsProject project, Project dteProject);
	}
}
