using System;
using System.Collections.Generic;
using ConnectionString = Telerik.OpenAccess.Sdk.Design.Wizards.ConnectionString;

namespace Telerik.VS.Data.Design
{
	/// <summary>
	/// Two connection strings are the same when they have the same name and the same text (the
	/// text compared as <see cref="ConnectionString.Equals"/> does, ignoring case).
	/// </summary>
	public class ConnectionStringComparer : IEqualityComparer<ConnectionString>
	{
		public bool Equals(ConnectionString x, ConnectionString y)
		{
			if (x == null || y == null)
				return x == y;
			return string.Equals(x.ConnectionStringName, y.ConnectionStringName, StringComparison.Ordinal) && x.Equals(y);
		}

		public int GetHashCode(ConnectionString obj)
		{
			return StringComparer.CurrentCultureIgnoreCase.GetHashCode(obj.Text ?? string.Empty);
		}
	}
}
