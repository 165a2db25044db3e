/*
 * Mutable description of a source database object before conversion. The formatter reads its
 * names, table flag, key flag, nullability, SQL type, length and parameter mode, and treats null
 * flags as unknown.
 */
namespace Telerik.OpenAccess.Converters.Common
{
	public class LogSettings
	{
		public string Name
		{
			get;
			set;
		}

		public string FullName
		{
			get;
			set;
		}

		public string DeclaringTypeName
		{
			get;
			set;
		}

		public string DeclaringTypeFullName
		{
			get;
			set;
		}

		public bool? IsDeclaringTypeTable
		{
			get;
			set;
		}

		public bool? IsPrimaryKey
		{
			get;
			set;
		}

		public bool? IsNullable
		{
			get;
			set;
		}

		public string SqlType
		{
			get;
			set;
		}

		public int? Length
		{
			get;
			set;
		}

		public ParameterMode? ParameterMode
		{
			get;
			set;
		}
	}
}
