// Stands in for the older core's SQL driver (TeldaTor.Relational.sql.SqlDriver): the check of a
// live schema against the mapped tables, and the query plan of a statement.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using TeldaTor.Relational.metadata;
using Telerik.OpenAccess.RT.sql;

namespace TeldaTor.Relational.sql
{
	public partial class SqlDriver
	{
		/// <summary>
		/// Compares the tables with the database's: a missing table or column is written to the
		/// action's errors and its DDL added to the action. True when nothing is missing.
		/// </summary>
		public virtual bool checkDDL(List<RelationalTable> tables, Connection conn, ControlParams control, DDLAction action)
		{
			DbConnection db = conn.RealConnection;
			HashSet<string> existing = new HashSet<string>();
			foreach (DataRow row in db.GetSchema("Columns").Rows)
			{
				existing.Add(((string)row["TABLE_NAME"]).ToLowerInvariant());
				existing.Add((row["TABLE_NAME"] + "." + row["COLUMN_NAME"]).ToLowerInvariant());
			}
			bool ok = true;
			foreach (RelationalTable table in tables)
			{
				string name = table.getPlainName();
				bool tableExists = existing.Contains(name.ToLowerInvariant());
				StringBuilder columns = new StringBuilder();
				foreach (RelationalColumn col in table.cols)
				{
					if (tableExists && existing.Contains((name + "." + col.name).ToLowerInvariant()))
					{
						continue;
					}
					ok = false;
					if (tableExists)
					{
						action.Errors?.WriteLine("Column " + name + "." + col.name + " does not exist");
						action.addStatement("ALTER TABLE " + name + " ADD " + col.name + " " + col.sqlType);
					}
					else
					{
						columns.Append(columns.Length == 0 ? "" : ", ").Append(col.name).Append(' ').Append(col.sqlType);
					}
				}
				if (!tableExists)
				{
					action.Errors?.WriteLine("Table " + name + " does not exist");
					action.addStatement("CREATE TABLE " + name + " (" + columns + ")");
				}
			}
			return ok;
		}

		public virtual string prepareForGetQueryPlan(Connection conn, string sql)
		{
			return "EXPLAIN " + sql;
		}

		/// <summary>The rows of the plan, one a line, their values separated by tabs.</summary>
		public virtual string getQueryPlan(Connection conn, PreparedStatement st)
		{
			StringBuilder plan = new StringBuilder();
			using (DbDataReader reader = st.Command.ExecuteReader())
			{
				while (reader.Read())
				{
					for (int i = 0; i < reader.FieldCount; i++)
					{
						plan.Append(i == 0 ? "" : "\t").Append(reader.GetValue(i));
					}
					plan.AppendLine();
				}
			}
			return plan.ToString();
		}

		public virtual void cleanupForGetQueryPlan(Connection conn)
		{
		}
	}
}
