using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Creates the project file model that fits a DTE project item.
	/// </summary>
	public interface IVsProjectFileFactory
	{
		VsProjectFile Create(ProjectItem dteProjectItem);
	}
}
