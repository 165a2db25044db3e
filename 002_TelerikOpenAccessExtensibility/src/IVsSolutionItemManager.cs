using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Creates solution items (projects and solution folders) from DTE projects and saves them back.
	/// </summary>
	public interface IVsSolutionItemManager
	{
		VsSolutionItem Create(VsSolutionModelService service, Project dteProject);
		void Save(VsSolutionModelService service, VsSolutionItem solutionItem);
	}
}
