namespace OpenAccessIntellitrace
{
	using System;
	using System.Collections.Generic;
	using System.Data.Common;
	using Microsoft.HistoricalDebuggerHost;

	/// <summary>
	/// This class is used to pass batch update bits into Intellitrace.
	/// A single instance of this class is used to examine all batch update
	/// calls. The choice of the implementation of the IProgrammableDataQuery
	/// interface is somewhat arbitrary here.
	/// </summary>
	public class UpdateCommandQuery : IProgrammableDataQuery
	{
		public object[] EntryQuery(object thisArg, object[] args)
		{
			object[] query = new object[4];
			// Expects exactly three arguments: the command id, the adapter, and the array of rows
			// being sent.
			DbDataAdapter adapter = args != null && args.Length == 3 ? args[1] as DbDataAdapter : null;

			if (args != null && args.Length == 3 && adapter != null)
			{
				// Insert wins over delete, and delete over update, when more than one command is
				// set.
				string commandText = (adapter.InsertCommand ?? adapter.DeleteCommand ?? adapter.UpdateCommand).CommandText;
				int rowCount = ((Array)args[2]).Length;

				query[0] = commandText;
				query[1] = args[0];
				query[2] = rowCount;
				query[3] = adapter.UpdateBatchSize;
				return query;
			}

			// The fallback still has four items, so the formatters take the four-item branch and
			// show these markers.
			query[0] = "SQL not captured";
			query[1] = "Invalid Connection";
			query[2] = -1;
			query[3] = -1;
			return query;
		}

		/// <summary>
		/// No exit data is collected for batch updates.
		/// </summary>
		public object[] ExitQuery(object returnValue)
		{
			return null;
		}

		public List<CollectedValueTuple> FormatCollectedValues(object[] results)
		{
			if (results != null)
			{
				List<CollectedValueTuple> list = new List<CollectedValueTuple>(results.Length);
				if (4 <= results.Length)
				{
					// Command text, command id, row count, batch size

					list.Add(new CollectedValueTuple("CommandText", results[0].ToString(), "string"));
					list.Add(new CollectedValueTuple("Id", results[1].ToString(), "string"));
					list.Add(new CollectedValueTuple("Number Of Rows", results[2].ToString(), "int"));
					list.Add(new CollectedValueTuple("BatchUpdateSize", results[3].ToString(), "int"));
				}
				else if (1 == results.Length)
				{
					list.Add(new CollectedValueTuple("Return Value", results[0].ToString(), "int"));
				}

				return list;
			}

			return new List<CollectedValueTuple>();
		}

		public string FormatLongDescription(object[] results)
		{
			if (results != null)
			{
				if (1 == results.Length)
				{
					// Exit data - return value
					return "SQL batch finished";
				}
				else if (4 <= results.Length)
				{
					// SQL, command ID, Rows, Batch
					return results[0].ToString();
				}
			}

			return "Failed LongDescription";
		}

		public string FormatShortDescription(object[] results)
		{
			if (results != null)
			{
				if (1 == results.Length)
				{
					return "Batch Returned " + results[0];
				}
				else if (4 <= results.Length)
				{
					// SQL, command ID, Rows
					return "@" + results[1] + " Batch Rows=" + results[2] + " " + results[0];
				}
			}

			return "Failed ShortDescription";
		}

		public List<Location> GetAlternateLocations(object[] results)
		{
			return null;
		}
	}
}
