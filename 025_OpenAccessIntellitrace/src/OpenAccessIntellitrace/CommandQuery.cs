namespace OpenAccessIntellitrace
{
	using System;
	using System.Collections.Generic;

	using Microsoft.HistoricalDebuggerHost;


	/// <summary>
	/// This class is used to pass CommandWrapper bits into Intellitrace.
	/// A single instance of this class is used to examine all CommandWrapper
	/// instances. The choice of the implementation of the IProgrammableDataQuery
	/// interface is somewhat arbitrary here.
	/// </summary>
	public class CommandQuery : IProgrammableDataQuery
	{
		/// <summary>
		/// Values travel as "name*type*value", e.g. "Argument0*int*42". Split cuts at the first two
		/// separators, so the value may contain '*' but the name and type must not.
		/// </summary>
		private const char SEPARATOR = '*';
		/// <summary>
		/// Shared static arrays handed back as results; callers must not change their contents.
		/// </summary>
		private static readonly object[] noWrapper = new object[] { "Error" + SEPARATOR + "string" + SEPARATOR + "Not a CommandWrapper instance call." };
		private static readonly object[] wrapperErr = new object[] { "Error" + SEPARATOR + "string" + SEPARATOR + "Error made by CommandWrapper." };

		/// <summary>
		/// Map of typenames into C# language %typename% names.
		/// </summary>
		private static readonly Dictionary<string, string> map;

		/// <summary>
		/// Never lets a formatting exception escape: the exception message becomes the value and
		/// its type name becomes the type. A null value is recorded as "null" of type object.
		/// </summary>
		internal static string CreateValue(string n, object v)
		{
			string d;
			string value;

			if (v != null)
			{
				try
				{
					value = ParameterValueAsString(v, out d);
				}
				catch (Exception e)
				{
					value = e.Message;
					d = e.GetType().FullName;
				}
			}
			else
			{
				value = "null";
				d = "object";
			}

			return n + SEPARATOR + d + SEPARATOR + value;
		}

		/// <summary>
		/// Should return string representation of a value type V.
		/// Should not spend too much CPU time.
		/// </summary>
		/// <param name="o">The value to represent as a string.</param>
		/// <param name="typ">Type region of the result defining the type of the
		/// represented value as its FullName.</param>
		/// <returns>Actual string representation of parameter value</returns>
		private static string ParameterValueAsString(object o, out string typ)
		{
			if (o is string)
			{
				typ = "string";
				return o.ToString();
			}

			// Boxed value types such as int, decimal and DateTime; the type name is shortened
			// through the map.
			ValueType d = o as ValueType;
			if (d != null)
			{
				typ = GetNormalizedTypeName(d.GetType().FullName);

				// Consider  JIT issues. It's better to call a non-boxed method
				// directly rather than via base case, e.g. Decimal.ToString()
				// vs. Object.ToString()
				if (d is DateTime)
				{
					// Format as 2003-04-26T13:21:47.0000000Z
					return ((DateTime)d).ToString("o");
				}

				return d.ToString();
			}

			if (o is DBNull)
			{
				typ = "object";
				return "DBNull";
			}

			if (o is Array)
			{
				typ = "System.Array";
				return "Length=" + ((Array)o).Length;
			}

			// User defined object -- Consider performance when extracting
			// values out of parameters
			typ = o.GetType().FullName;
			// Arbitrary objects are not formatted, only their type name is kept.
			return "<not captured>";
		}

		public object[] EntryQuery(object thisArg, object[] args)
		{
			// Anything whose ToString is not exactly "#CommandWrapper" is reported as a single
			// error entry.
			if (thisArg == null || !"#CommandWrapper".Equals(thisArg.ToString()))
			{
				return noWrapper;
			}

			// The hash code gives the number of leading slots reserved ahead of the arguments. The
			// wrapper's Equals receives the array; only a true result returns it, otherwise the
			// shared error entry is returned.
			int arrLen = thisArg.GetHashCode();
			int argLen = args == null ? 0 : args.Length;
			object[] val = new object[arrLen + argLen];

			// First check for proper token generation
			if (thisArg.Equals(val))
			{
				for (int i = 0; i < argLen; i++)
				{
					// Push arguments into values
					val[i + arrLen] = CreateValue("Argument" + i, args[i]);
				}

				return val;
			}
			else
			{
				return wrapperErr;
			}
		}

		public object[] ExitQuery(object returnValue)
		{
			return new object[] { CreateValue("ReturnValue", returnValue) };
		}

		private static CollectedValueTuple Split(string all)
		{
			if (all != null)
			{
				int i = all.IndexOf(SEPARATOR);
				// The second separator is searched only after a first one at index 1 or later, so
				// an empty name fails the split.
				int j = 0 < i ? all.IndexOf(SEPARATOR, i + 1) : -1;

				// The type part may be empty; only the name must be non-empty.
				if (0 < i && i < j)
				{
					string name = all.Substring(0, i);
					string type = all.Substring(i + 1, j - i - 1);
					string value = all.Substring(j + 1);
					return new CollectedValueTuple(name, value, GetNormalizedTypeName(type));
				}

				return new CollectedValueTuple("SplitError", all, "string");
			}

			return new CollectedValueTuple("SplitError", "null", "string");
		}

		private static CollectedValueTuple Convert(object o)
		{
			if (o == null)
			{
				return new CollectedValueTuple("ConvertError", "<invalid null convert>", "string");
			}

			return Split(o.ToString());
		}

		public List<CollectedValueTuple> FormatCollectedValues(object[] results)
		{
			List<CollectedValueTuple> tupleList = null;

			if (results != null)
			{
				int n = results.Length;
				// Two or more items are entry data; a single item is exit data.
				if (2 <= n)
				{
					// Command text, command id, parameter value tuples
					tupleList = new List<CollectedValueTuple>(n + 2);
					tupleList.Add(new CollectedValueTuple("CommandText", results[0].ToString(), "string"));
					tupleList.Add(new CollectedValueTuple("Id", results[1].ToString(), "string"));
					for (int i = 2; i < n; i++)
					{
						tupleList.Add(Convert(results[i]));
					}
				}
				else if (n == 1)
				{
					tupleList = new List<CollectedValueTuple>(1);

					// Exit data - return value
					tupleList.Add(Convert(results[0]));
				}
			}

			// Never returns null; null or empty input gives an empty list.
			return tupleList ?? new List<CollectedValueTuple>();
		}

		public string FormatLongDescription(object[] results)
		{
			if (2 <= results.Length)
			{
				// SQL and command ID
				return results[0].ToString();
			}
			else if (1 == results.Length)
			{
				// Exit data - return value
				return "SQL execution finished";
			}

			return "Invalid Information";
		}

		public string FormatShortDescription(object[] results)
		{
			if (2 <= results.Length)
			{
				// SQL and command ID
				return "@" + results[1] + " Execute " + results[0];
			}
			else if (results.Length == 1)
			{
				// Exit data - return value
				CollectedValueTuple ctp = Convert(results[0]);
				return "Returned " + ctp.Value;
			}

			return "Invalid Information";
		}

		public List<Location> GetAlternateLocations(object[] results)
		{
			return null;
		}

		/// <summary>
		/// Converts a CLR type name, i.e. "System.String", into its C# name "string".
		/// </summary>
		private static string GetNormalizedTypeName(string typeName)
		{
			string normalizedName;
			// Names missing from the map, and null, are returned unchanged.
			return typeName != null && map.TryGetValue(typeName, out normalizedName) ? normalizedName : typeName;
		}

		static CommandQuery()
		{
			// Language independent names for common CLR types
			map = new Dictionary<string, string>();
			map["System.Object"] = "object";
			map["Object"] = "object";

			map["System.String"] = "string";
			map["System.Int16"] = "short";
			map["System.Int32"] = "int";
			map["System.Int64"] = "long";
			map["System.UInt16"] = "ushort";
			map["System.UInt32"] = "uint";
			map["System.UInt64"] = "ulong";
			map["System.Decimal"] = "decimal";
			map["System.Byte"] = "byte";
			map["System.SByte"] = "sbyte";
			map["System.Single"] = "single";
			map["System.Double"] = "double";
			map["System.Boolean"] = "bool";
		}
	}
}
