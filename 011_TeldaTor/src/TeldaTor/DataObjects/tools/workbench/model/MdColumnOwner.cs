namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// What owns column mappings (a field, a reference, a link table): it is told when a column's
	/// type changed and gives the driver and connection the column's SQL type is worked out for.
	/// </summary>
	public interface MdColumnOwner
	{
		void columnTypeChanged(MdColumn col);
		string getDriverName();
		string GetUrl();
	}
}
