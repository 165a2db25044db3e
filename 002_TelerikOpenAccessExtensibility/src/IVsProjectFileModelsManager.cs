namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Loads the content models of a project file from disk and saves them back.
	/// </summary>
	public interface IVsProjectFileModelsManager
	{
		void LoadModels(VsProjectFile projectFile);
		void SaveModels(VsProjectFile projectFile);
	}
}
