namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// A table as the class diagram draws it.
	/// </summary>
	public interface GraphTable
	{
		string getName();
		GraphColumn[] getPkCols();
	}

	/// <summary>
	/// A column line of a table in the class diagram.
	/// </summary>
	public interface GraphColumn
	{
		string getColumnName();
		string getSqlDDL();
		GraphTable getTable();
		string getComment();
		bool isPrimaryKey();
	}

	/// <summary>
	/// A reference from one table to another in the class diagram.
	/// </summary>
	public interface GraphColumnRef
	{
		GraphTable getDestTable();
	}
}
