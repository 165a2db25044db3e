namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// Marks the stand-in field on the inverse side of a one-to-many mapping that has no real
	/// field, so the editors can tell it from a real one.
	/// </summary>
	public interface IFakeOne2ManyField
	{
	}
}
