/*
 * Subclass whose hiding ExitQuery wraps the return value exactly like the base ExitQuery.
 */
namespace OpenAccessIntellitrace
{
	using Microsoft.HistoricalDebuggerHost;

	public class CommandQueryReturn : CommandQuery
	{
		public new object[] ExitQuery(object returnValue)
		{
			return new object[] { CommandQuery.CreateValue("ReturnValue", returnValue) };
		}
	}
}
