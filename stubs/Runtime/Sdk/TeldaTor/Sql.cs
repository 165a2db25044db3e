// Stands in for the older core's SQL layer (TeldaTor.Relational.sql: SqlDriver, DDLAction;
// TeldaTor.Relational.metadata: JdbcTypes, RelationalTypes and the name generators): the
// ADO type codes, a database kind's SQL types, name delimiting, DDL scripts and procedure
// interfaces; written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TeldaTor.Relational.metadata;

namespace TeldaTor.Relational.metadata
{
	/// <summary>
	/// ADO type codes (the numbering of the JDBC type codes).
	/// </summary>
	public class JdbcTypes
	{
		public const int BIT = -7;
		public const int TINYINT = -6;
		public const int BIGINT = -5;
		public const int NULL = 0;
		public const int CHAR = 1;
		public const int NUMERIC = 2;
		public const int DECIMAL = 3;
		public const int INTEGER = 4;
		public const int SMALLINT = 5;
		public const int FLOAT = 6;
		public const int REAL = 7;
		public const int DOUBLE = 8;
		public const int VARCHAR = 12;
		public const int DATE = 91;
		public const int TIME = 92;
		public const int TIMESTAMP = 93;
		public const int VARBINARY = -3;
		public const int LONGVARCHAR = -1;
	}
}

namespace TeldaTor.Relational.metadata
{
	public class RelationalTypes
	{
		private static readonly Dictionary<int, string> NAMES = new Dictionary<int, string>();

		static RelationalTypes()
		{
			foreach (System.Reflection.FieldInfo f in typeof(JdbcTypes).GetFields())
				NAMES[(int)f.GetValue(null)] = f.Name;
		}

		/// <summary>
		/// The name of a type code, e.g. "VARCHAR"; an unknown code gives its number.
		/// </summary>
		public static string toString(int jdbcType)
		{
			string s;
			return NAMES.TryGetValue(jdbcType, out s) ? s : jdbcType.ToString();
		}

		/// <summary>
		/// The code of a type name (any case) or number; anything else throws ArgumentException.
		/// </summary>
		public static int parse(string s)
		{
			int code;
			if (int.TryParse(s, out code))
				return code;
			foreach (KeyValuePair<int, string> e in NAMES)
				if (string.Equals(e.Value, s == null ? null : s.Trim(), StringComparison.OrdinalIgnoreCase))
					return e.Key;
			throw new ArgumentException("Unknown type: '" + s + "'");
		}
	}
}

namespace TeldaTor.Relational.sql
{
	/// <summary>
	/// Generates the names of the SQL objects the tools create.
	/// </summary>
	public abstract class RelationalNameGenerator
	{
		/// <summary>
		/// The name of the stored procedure of the given kind ('i' insert, 'u' update, 'd' delete,
		/// 'r' reference update) for a table, e.g. "Orders_insert".
		/// </summary>
		public virtual string generateProcedureName(string className, string tableName, char kind)
		{
			string action = kind == 'i' ? "insert" : kind == 'u' ? "update" : kind == 'd' ? "delete" : kind == 'r' ? "update_ref" : kind.ToString();
			string table = tableName.Substring(tableName.LastIndexOf('.') + 1);
			return table + "_" + action;
		}
	}

	public class DefaultRelationalNameGenerator : RelationalNameGenerator
	{
		private static readonly HashSet<string> ReservedWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"add", "all", "alter", "and", "as", "by", "column", "create", "delete", "drop", "from", "group", "index",
			"insert", "into", "key", "order", "select", "table", "update", "user", "values", "view", "where",
		};

		public Telerik.OpenAccess.Metadata.NamingSourceStrategy SourceStrategy { get; set; }

		public bool RemoveCamelCase { get; set; }

		public bool ResolveReservedWords { get; set; }

		/// <summary>
		/// The table name of a class: its last name part, split at its camel-case humps with
		/// underscores ("MyTableName" gives "my_table_name") when RemoveCamelCase is set.
		/// </summary>
		public virtual string generateClassTableName(string className)
		{
			string name = className.Substring(className.LastIndexOf('.') + 1);
			if (!RemoveCamelCase)
				return name;
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < name.Length; i++)
			{
				if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]) && name[i - 1] != '_')
					b.Append('_');
				b.Append(char.ToLowerInvariant(name[i]));
			}
			return b.ToString();
		}

		/// <summary>
		/// A name that is an SQL reserved word (delimiters aside) gets a trailing underscore when
		/// ResolveReservedWords is set.
		/// </summary>
		public virtual string CheckForReservedWords(string name)
		{
			return ResolveReservedWords && ReservedWords.Contains(name.Trim('[', ']', '"', '`')) ? name + "_" : name;
		}
	}

	/// <summary>
	/// Collects the output of a DDL run: the script, and the writers for errors, messages and fixes.
	/// </summary>
	public class DDLAction
	{
		public class FinishedInfo
		{
			public string Script;
		}

		private readonly StringBuilder script = new StringBuilder();

		public TextWriter Errors;
		public TextWriter Messages;
		public TextWriter Fixes;

		/// <summary>
		/// Adds a statement to the script; it is also written to the fixes writer if one is set.
		/// </summary>
		public virtual void addStatement(string sql)
		{
			script.Append(sql).Append(";\n");
			if (Fixes != null)
				Fixes.Write(sql + ";\n");
		}

		public virtual FinishedInfo GetFinishedInfo()
		{
			FinishedInfo info = new FinishedInfo();
			info.Script = script.ToString();
			return info;
		}
	}

	/// <summary>
	/// The SQL dialect of one database kind ("mssql", "mysql", "postgresql", "oracle", ...).
	/// </summary>
	public partial class SqlDriver
	{
		public static readonly int[] JDBC_TYPES =
		{
			JdbcTypes.BIT, JdbcTypes.TINYINT, JdbcTypes.SMALLINT, JdbcTypes.INTEGER, JdbcTypes.BIGINT,
			JdbcTypes.FLOAT, JdbcTypes.REAL, JdbcTypes.DOUBLE, JdbcTypes.NUMERIC, JdbcTypes.DECIMAL,
			JdbcTypes.CHAR, JdbcTypes.VARCHAR, JdbcTypes.LONGVARCHAR, JdbcTypes.DATE, JdbcTypes.TIME,
			JdbcTypes.TIMESTAMP, JdbcTypes.VARBINARY
		};

		private readonly string name;
		public readonly char lDelim;
		public readonly char rDelim;
		public bool useDelimiter = true;

		public SqlDriver(string name)
		{
			this.name = name;
			lDelim = name == "mssql" || name == "sqlanywhere" ? '[' : name == "mysql" ? '`' : '"';
			rDelim = lDelim == '[' ? ']' : lDelim;
		}

		public string Name
		{
			get { return name; }
		}

		public string ParameterPrefix
		{
			get { return name == "oracle" ? ":" : name == "postgresql" ? string.Empty : "@"; }
		}

		public virtual string delimit(string identifier)
		{
			return useDelimiter ? lDelim + identifier + rDelim : identifier;
		}

		/// <summary>
		/// Driver URLs have the form "valvirel:&lt;database kind&gt;:&lt;connection string&gt;".
		/// </summary>
		public static string getNameFromURL(string url)
		{
			if (!TeldaTor.common.Utils.isValvirelURL(url))
				return null;
			string rest = url.Substring(TeldaTor.common.Utils.URL_PREFIX.Length);
			int i = rest.IndexOf(':');
			return (i < 0 ? rest : rest.Substring(0, i)).ToLowerInvariant();
		}

		/// <summary>
		/// The ADO.NET provider serving the URL's database kind, or null.
		/// </summary>
		public static string getDriverFromURL(string url)
		{
			switch (getNameFromURL(url))
			{
				case "postgresql":
					return "Npgsql";
				case "mysql":
					return "MySqlConnector";
			}
			return null;
		}


		/// <summary>
		/// The SQL type of each ADO type code in this dialect.
		/// </summary>
		public virtual Dictionary<int, RelationalTypeMapping> CreateOpenAccessTypeMapping()
		{
			Dictionary<int, RelationalTypeMapping> m = new Dictionary<int, RelationalTypeMapping>();
			foreach (int t in JDBC_TYPES)
				m[t] = new RelationalTypeMapping(t, sqlTypeOf(t), t == JdbcTypes.VARCHAR || t == JdbcTypes.CHAR ? 255 : t == JdbcTypes.DECIMAL || t == JdbcTypes.NUMERIC ? 20 : 0, 0);
			return m;
		}

		private string sqlTypeOf(int t)
		{
			switch (t)
			{
				case JdbcTypes.BIT: return name == "postgresql" ? "boolean" : "bit";
				case JdbcTypes.TINYINT: return name == "postgresql" ? "smallint" : "tinyint";
				case JdbcTypes.REAL: return "real";
				case JdbcTypes.FLOAT: return "float";
				case JdbcTypes.DOUBLE: return name == "postgresql" ? "double precision" : name == "mssql" ? "float" : "double";
				case JdbcTypes.VARCHAR: return name == "mssql" ? "nvarchar" : "varchar";
				case JdbcTypes.LONGVARCHAR: return name == "mssql" ? "ntext" : "text";
				case JdbcTypes.TIMESTAMP: return name == "mssql" || name == "mysql" ? "datetime" : "timestamp";
				case JdbcTypes.VARBINARY: return name == "postgresql" ? "bytea" : "varbinary";
			}
			return RelationalTypes.toString(t).ToLowerInvariant();
		}

		/// <summary>
		/// The SQL type names of this dialect, sorted.
		/// </summary>
		public virtual IList GetKnownSQLTypes()
		{
			ArrayList l = new ArrayList();
			foreach (RelationalTypeMapping m in CreateOpenAccessTypeMapping().Values)
				if (!l.Contains(m.SqlType))
					l.Add(m.SqlType);
			l.Sort();
			return l;
		}

		public virtual RelationalNameGenerator createJdbcNameGenerator()
		{
			return new DefaultRelationalNameGenerator();
		}

		// The checks compare a column as mapped (col1) with the column in the database (col2).

		public virtual bool checkSqlType(RelationalColumn col1, RelationalColumn col2)
		{
			return col1.sqlType == null || string.Equals(col1.sqlType, col2.sqlType, StringComparison.OrdinalIgnoreCase);
		}

		public virtual bool checkLenght(RelationalColumn col1, RelationalColumn col2)
		{
			return col1.length == 0 || col1.length == col2.length;
		}

		public virtual bool checkScale(RelationalColumn col1, RelationalColumn col2)
		{
			return col1.scale == col2.scale;
		}

		public virtual bool checkNulls(RelationalColumn col1, RelationalColumn col2)
		{
			return col1.IsNullable == col2.IsNullable;
		}

		public virtual bool CheckAutoInc(RelationalColumn col1, RelationalColumn col2)
		{
			return col1.autoinc == col2.autoinc;
		}

		/// <summary>
		/// Sets the procedure's parameters: one input parameter per column, named after the column.
		/// </summary>
		public virtual void GenerateProcedureInterface(RelationalProcedure procedure, RelationalClass theClass, RelationalTable table, RelationalColumn[] cols, char kind)
		{
			List<RelationalProcedureParameter> ps = new List<RelationalProcedureParameter>();
			for (int i = 0; i < cols.Length; i++)
			{
				RelationalColumn c = cols[i];
				ps.Add(new RelationalProcedureParameter(ParameterPrefix + c.name, RelationalProcedureParameter.IN, c.sqlType, c.scale, c.jdbcType, null, c.length, i, c, c.IsNullable));
			}
			procedure.setParameterDefs(ps, null);
		}


		/// <summary>
		/// The CREATE TABLE statement of a table, with its primary key.
		/// </summary>
		public virtual string createTable(RelationalTable t)
		{
			StringBuilder b = new StringBuilder("CREATE TABLE ");
			b.Append(t.getSchemaName() == null ? delimit(t.getPlainName()) : delimit(t.getSchemaName()) + "." + delimit(t.getPlainName())).Append(" (");
			for (int i = 0; i < t.cols.Length; i++)
			{
				RelationalColumn c = t.cols[i];
				if (i > 0)
					b.Append(", ");
				b.Append(delimit(c.name)).Append(' ').Append(c.sqlType ?? sqlTypeOf(c.jdbcType));
				if (c.length > 0)
					b.Append('(').Append(c.length).Append(c.scale > 0 ? "," + c.scale : "").Append(')');
				b.Append(c.IsNullable ? " NULL" : " NOT NULL");
			}
			if (t.pk != null && t.pk.Length > 0)
			{
				b.Append(", CONSTRAINT ").Append(delimit("pk_" + t.getPlainName())).Append(" PRIMARY KEY (");
				for (int i = 0; i < t.pk.Length; i++)
					b.Append(i > 0 ? ", " : "").Append(delimit(t.pk[i].name));
				b.Append(')');
			}
			return b.Append(')').ToString();
		}
	}
}
