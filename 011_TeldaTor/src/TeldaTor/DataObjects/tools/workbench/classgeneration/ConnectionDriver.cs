namespace TeldaTor.DataObjects.tools.workbench.classgeneration
{
	/// <summary>
	/// The reverse-engineering form names this type in a using alias only; no member is called.
	/// </summary>
	public class ConnectionDriver
	{
	}
}
