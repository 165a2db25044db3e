namespace Telerik.OpenAccess.Sdk.Design.BackendConfiguration
{
	/// <summary>
	/// Edits the backend configuration of a project.
	/// </summary>
	public abstract class BackendPropertiesBase
	{
		public abstract void Execute();
	}
}
