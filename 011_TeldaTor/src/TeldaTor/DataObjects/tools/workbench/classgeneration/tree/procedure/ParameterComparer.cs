/*
 * Orders and compares stored-procedure parameters. When built with a required parameter it sorts
 * by how close each name is to that parameter; without one it uses plain ordinal name order. As an
 * equality comparer it matches on name and SQL type, ignoring case.
 */
using System;
using System.Collections.Generic;
using TeldaTor.Relational.metadata;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure
{	
	internal class ParameterComparer : IComparer<RelationalProcedureParameter>, IEqualityComparer<RelationalProcedureParameter>
	{
		private RelationalProcedureParameter requiredParameter;

		public ParameterComparer(RelationalProcedureParameter requiredParam)
		{
			requiredParameter = requiredParam;
		}
		#region IComparer Members

		public int Compare(RelationalProcedureParameter x, RelationalProcedureParameter y)
		{
			string xName = x.Name.Trim(new char[] { '@' });
			string yName = y.Name.Trim(new char[] { '@' });
			if (requiredParameter != null)
			{
				// The absolute ordinal comparison result puts a name equal to the required one,
				// after stripping '@', at 0, so that name sorts first.
				int diffX = Math.Abs(String.CompareOrdinal(xName, requiredParameter.Name));
				int diffY = Math.Abs(String.CompareOrdinal(yName, requiredParameter.Name));
				return diffX-diffY;
			}
			return String.CompareOrdinal(x.Name, y.Name);
		}

		#endregion

		#region IEqualityComparer<RelationalProcedureParameter> Members

		public bool Equals(RelationalProcedureParameter x, RelationalProcedureParameter y)
		{
			return x.Name.Equals(y.Name, StringComparison.OrdinalIgnoreCase) && x.sqlType.Equals(y.sqlType, StringComparison.OrdinalIgnoreCase);
		}

		public int GetHashCode(RelationalProcedureParameter obj)
		{
			// The hash uses the name ignoring case, so parameters that are equal here share a bucket.
			return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Name);
		}

		#endregion

	}
}
