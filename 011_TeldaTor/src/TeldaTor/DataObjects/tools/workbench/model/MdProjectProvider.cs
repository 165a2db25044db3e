namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// A model object that knows the project it belongs to.
	/// </summary>
	public interface MdProjectProvider
	{
		MdProject getMdProject();
	}
}
