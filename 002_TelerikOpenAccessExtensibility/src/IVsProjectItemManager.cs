using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Creates project items from DTE project items and saves them back.
	/// </summary>
	public interface IVsProjectItemManager
	{
		VsProjectItem Create(VsSolutionModelService service, ProjectItem dteProjectItem);
		void Save(ProjectItems dteProjectItems, VsProjectItem projectItem);
	}
}
