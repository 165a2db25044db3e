// Stands in for the older core's relational schema model (TeldaTor.Relational.metadata): tables,
// views, columns, constraints, indexes, procedures and their parameters, user defined types, the
// relational mapping of classes and fields, and the type mappings; written from the callers.
using System;
using System.Collections.Generic;
using TeldaTor.Relational.sql;

namespace TeldaTor.Relational.metadata
{
	/// <summary>
	/// A column as the type resolver sees it.
	/// </summary>
	public interface IDataColumn
	{
		string ResolvedSqlType { get; }
		int? ResolvedLength { get; }
		int? ResolvedScale { get; }
	}

	public class RelationalColumn : IDataColumn
	{
		private static int lastId;

		private readonly int id;
		private bool backendVersion;

		public string name;
		public RelationalTable table;
		public int jdbcType;
		public string sqlType;
		public int length;
		public int scale;
		public bool pk;
		public bool autoinc;
		public bool foreignKey;
		public string comment;
		/// <summary>The primary key column this foreign key column refers to, if any.</summary>
		public RelationalColumn referencedColumn;

		public RelationalColumn()
		{
			id = System.Threading.Interlocked.Increment(ref lastId);
		}

		public RelationalColumn(string name) : this()
		{
			this.name = name;
		}

		/// <summary>The column as the metadata model describes one.</summary>
		public static implicit operator Telerik.OpenAccess.Metadata.Relational.MetaColumn(RelationalColumn c)
		{
			return c == null ? null : new Telerik.OpenAccess.Metadata.Relational.MetaColumn(c.name, c.sqlType, c.IsNullable, c.length, c.scale, null, c.pk, c.autoinc, c.isBackendVersion(), c.jdbcType, c.comment);
		}

		public bool IsNullable { get; set; }

		public RelationalUDT BackingUDT { get; set; }

		/// <summary>The column name without a table qualifier.</summary>
		public virtual string getShortName()
		{
			return name == null ? null : name.Substring(name.LastIndexOf('.') + 1);
		}

		public virtual bool isBackendVersion()
		{
			return backendVersion;
		}

		public virtual void setBackendVersion(bool value)
		{
			backendVersion = value;
		}

		/// <summary>
		/// Identifies the column a key refers to: a foreign key column gives the id of the column
		/// it references, any other column its own id (copies keep it).
		/// </summary>
		public virtual int GetReferenceIdentifier()
		{
			return referencedColumn != null ? referencedColumn.GetReferenceIdentifier() : id;
		}

		/// <summary>
		/// A copy of the column, with the same id, that belongs to no table.
		/// </summary>
		public virtual RelationalColumn copy()
		{
			RelationalColumn c = (RelationalColumn)MemberwiseClone();
			c.table = null;
			return c;
		}

		public string ResolvedSqlType
		{
			get { return BackingUDT != null && !string.IsNullOrEmpty(BackingUDT.BaseSqlType) ? BackingUDT.BaseSqlType : sqlType; }
		}

		public int? ResolvedLength
		{
			get { return BackingUDT != null && BackingUDT.Length != null ? BackingUDT.Length : length; }
		}

		public int? ResolvedScale
		{
			get { return BackingUDT != null && BackingUDT.Scale != null ? BackingUDT.Scale : scale; }
		}

		/// <summary>
		/// The names of the columns, comma separated, e.g. "a, b".
		/// </summary>
		public static string toNameString(RelationalColumn[] cols)
		{
			List<string> names = new List<string>();
			if (cols != null)
				foreach (RelationalColumn c in cols)
					names.Add(c.name);
			return string.Join(", ", names.ToArray());
		}

		public override string ToString()
		{
			return name;
		}
	}

	/// <summary>
	/// A table; tables sort by their canonic names.
	/// </summary>
	public class RelationalTable : IComparable
	{
		private string plainName;
		private string schemaName;
		private string databaseName;

		public SqlDriver sqlDriver;
		public RelationalColumn[] cols = new RelationalColumn[0];
		public RelationalColumn[] pk;
		public RelationalConstraint[] constraints;
		public RelationalIndex[] indexes;
		public string comment;

		public RelationalTable(string name, SqlDriver sqlDriver)
		{
			this.sqlDriver = sqlDriver;
			if (name != null)
				parseTableAndSchemaAndDatabaseName(name);
		}

		/// <summary>
		/// Splits "database.schema.table", "schema.table" or "table" into its parts.
		/// </summary>
		public virtual void parseTableAndSchemaAndDatabaseName(string name)
		{
			string[] parts = name.Split('.');
			plainName = parts[parts.Length - 1];
			schemaName = parts.Length > 1 ? parts[parts.Length - 2] : null;
			databaseName = parts.Length > 2 ? parts[parts.Length - 3] : null;
		}

		public virtual string getPlainName()
		{
			return plainName;
		}

		public virtual string getSchemaName()
		{
			return schemaName;
		}

		/// <summary>
		/// The table name with its schema, e.g. "dbo.Orders", or the plain name without one.
		/// </summary>
		public virtual string getCanonicName()
		{
			string s = string.IsNullOrEmpty(schemaName) ? plainName : schemaName + "." + plainName;
			return string.IsNullOrEmpty(databaseName) ? s : databaseName + "." + s;
		}

		public virtual void AddColumn(RelationalColumn col)
		{
			cols = Add(cols, col);
			col.table = this;
		}

		public virtual void RemoveColumn(RelationalColumn col)
		{
			cols = Remove(cols, col);
			if (pk != null)
				pk = Remove(pk, col);
			if (col.table == this)
				col.table = null;
		}

		/// <summary>
		/// Adds a constraint of this table; with replace an existing one of the same name goes first.
		/// </summary>
		public virtual void addConstraint(RelationalConstraint c, bool replace)
		{
			if (replace)
			{
				RelationalConstraint old = getJdbcConstraint(c.name);
				if (old != null)
					removeConstraint(old);
			}
			constraints = Add(constraints, c);
			c.src = this;
		}

		public virtual void removeConstraint(RelationalConstraint c)
		{
			if (constraints != null)
				constraints = Remove(constraints, c);
		}

		public virtual void addIndexDirect(RelationalIndex idx)
		{
			indexes = Add(indexes, idx);
		}

		public virtual void removeIndex(RelationalIndex idx)
		{
			if (indexes != null)
				indexes = Remove(indexes, idx);
		}

		public virtual RelationalConstraint getJdbcConstraint(string name)
		{
			if (constraints != null)
				foreach (RelationalConstraint c in constraints)
					if (string.Equals(c.name, name, StringComparison.OrdinalIgnoreCase))
						return c;
			return null;
		}

		public virtual RelationalIndex getJdbcIndex(string name)
		{
			if (indexes != null)
				foreach (RelationalIndex i in indexes)
					if (string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase))
						return i;
			return null;
		}

		internal static T[] Add<T>(T[] items, T item)
		{
			List<T> l = items == null ? new List<T>() : new List<T>(items);
			l.Add(item);
			return l.ToArray();
		}

		internal static T[] Remove<T>(T[] items, T item)
		{
			List<T> l = new List<T>(items);
			l.Remove(item);
			return l.ToArray();
		}

		public int CompareTo(object o)
		{
			return string.Compare(getCanonicName(), ((RelationalTable)o).getCanonicName(), StringComparison.OrdinalIgnoreCase);
		}

		public override string ToString()
		{
			return getCanonicName();
		}
	}

	public class RelationalView : RelationalTable
	{
		public RelationalView(string name, SqlDriver sqlDriver) : base(name, sqlDriver)
		{
		}
	}

	/// <summary>
	/// A foreign key: the columns of the source table that refer to the destination table.
	/// </summary>
	public class RelationalConstraint
	{
		public string name;
		public RelationalTable src;
		public RelationalTable dest;
		public RelationalColumn[] srcCols = new RelationalColumn[0];

		public RelationalConstraint(string name)
		{
			this.name = name;
		}
	}

	public class RelationalIndexColumnMapping
	{
		public RelationalColumn Column { get; set; }
		public bool Descending { get; set; }

		public RelationalIndexColumnMapping(RelationalColumn column, bool descending)
		{
			Column = column;
			Descending = descending;
		}
	}

	public class RelationalIndex
	{
		public string Name { get; set; }
		public bool Unique { get; set; }
		public bool Clustered { get; set; }
		public RelationalIndexColumnMapping[] ColumnsMapping { get; private set; }

		public RelationalIndex(string name, RelationalColumn[] cols)
		{
			Name = name;
			SetRelationalColumns(cols);
		}

		/// <summary>
		/// The index's columns, each ascending.
		/// </summary>
		public void SetRelationalColumns(RelationalColumn[] cols)
		{
			List<RelationalIndexColumnMapping> l = new List<RelationalIndexColumnMapping>();
			if (cols != null)
				foreach (RelationalColumn c in cols)
					l.Add(new RelationalIndexColumnMapping(c, false));
			ColumnsMapping = l.ToArray();
		}
	}

	/// <summary>
	/// A user defined SQL type and the CLR type and converter it maps to.
	/// </summary>
	public partial class RelationalUDT
	{
		public string FullName { get; private set; }
		public string BaseSqlType { get; private set; }
		public int? Length { get; private set; }
		public int? Scale { get; private set; }
		public string DefaultValue { get; private set; }
		public string AssemblyQualifiedName { get; private set; }
		/// <summary>
		/// Whether the type is a CLR type of an assembly (it names one).
		/// </summary>
		public bool IsAssemblyType
		{
			get { return !string.IsNullOrEmpty(AssemblyQualifiedName); }
		}

	}

	/// <summary>
	/// A parameter of a procedure: a column with a direction.
	/// </summary>
	public class RelationalProcedureParameter : RelationalColumn
	{
		public const int IN = 1;
		public const int OUT = 2;
		public const int INOUT = 3;

		public string Name;
		public int mode;
		public Type ClrType;
		public int position;
		public RelationalColumn ForColumn;

		public RelationalProcedureParameter(string name, int mode, string sqlType, int scale, int jdbcType, Type clrType, int length, int position, RelationalColumn forColumn, bool isNullable)
		{
			this.Name = name;
			this.mode = mode;
			this.sqlType = sqlType;
			this.scale = scale;
			this.jdbcType = jdbcType;
			this.ClrType = clrType;
			this.length = length;
			this.position = position;
			this.ForColumn = forColumn;
			this.IsNullable = isNullable;
		}

		/// <summary>
		/// The parameter that receives the number of affected rows: an OUT parameter bound to no column.
		/// </summary>
		public bool IsRowsAffectedParam
		{
			get { return mode == OUT && ForColumn == null && jdbcType == JdbcTypes.INTEGER; }
		}

		public string ModeString
		{
			get { return mode == OUT ? "OUT" : mode == INOUT ? "INOUT" : "IN"; }
		}

		/// <summary>
		/// "OUT" and "INOUT" (any case) give their modes, anything else IN.
		/// </summary>
		public static int MapMode(string mode)
		{
			if (string.Equals(mode, "OUT", StringComparison.OrdinalIgnoreCase))
				return OUT;
			if (string.Equals(mode, "INOUT", StringComparison.OrdinalIgnoreCase))
				return INOUT;
			return IN;
		}
	}

	public class RelationalProcedure
	{
		private string plainName;
		private string schemaName;

		public SqlDriver sqlDriver;
		public bool isFunction;

		public RelationalProcedureParameter[] ParameterDefinitions { get; private set; }
		public RelationalProcedureParameter[] ParameterDefinitionsOld { get; private set; }

		public RelationalProcedure(string name, string schemaName, SqlDriver sqlDriver, bool isFunction)
		{
			int dot = name.LastIndexOf('.');
			this.plainName = dot < 0 ? name : name.Substring(dot + 1);
			this.schemaName = dot < 0 ? schemaName : name.Substring(0, dot);
			this.sqlDriver = sqlDriver;
			this.isFunction = isFunction;
			this.ParameterDefinitions = new RelationalProcedureParameter[0];
			this.ParameterDefinitionsOld = new RelationalProcedureParameter[0];
		}

		public virtual void setParameterDefs(List<RelationalProcedureParameter> parameters, List<RelationalProcedureParameter> oldParameters)
		{
			ParameterDefinitions = parameters == null ? new RelationalProcedureParameter[0] : parameters.ToArray();
			ParameterDefinitionsOld = oldParameters == null ? new RelationalProcedureParameter[0] : oldParameters.ToArray();
		}

		public virtual RelationalProcedureParameter FindParameter(string name)
		{
			foreach (RelationalProcedureParameter p in ParameterDefinitions)
				if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
					return p;
			return null;
		}

		public virtual string getPlainName()
		{
			return plainName;
		}

		public virtual string getSchemaName()
		{
			return schemaName;
		}

		public virtual string getCanonicName()
		{
			return string.IsNullOrEmpty(schemaName) ? plainName : schemaName + "." + plainName;
		}

		/// <summary>
		/// The name as SQL writes it: each part delimited when the driver delimits names.
		/// </summary>
		public virtual string correctName()
		{
			if (sqlDriver == null)
				return getCanonicName();
			return string.IsNullOrEmpty(schemaName) ? sqlDriver.delimit(plainName) : sqlDriver.delimit(schemaName) + "." + sqlDriver.delimit(plainName);
		}
	}

	/// <summary>
	/// The relational mapping of a persistent class: its table(s), class id and version handling.
	/// </summary>
	public class RelationalClass
	{
		public SqlDriver sqlDriver;
		public RelationalTable table;
		public RelationalTable[] allTables;
		public RelationalColumn ClassIdColumn;
		public string jdbcClassId;
		public bool doNotCreateTable;
		public int optimisticLocking;
		public RelationalSimpleField optimisticLockingField;
		public object relationalKeyGenerator;

		public RelationalClass(SqlDriver sqlDriver)
		{
			this.sqlDriver = sqlDriver;
		}
	}

	/// <summary>
	/// The relational mapping of a persistent field: its columns in the class's table.
	/// </summary>
	public class RelationalField
	{
		public TeldaTor.metadata.FieldMetaData fmd;
		public RelationalColumn[] mainTableCols;
	}

	public class RelationalSimpleField : RelationalField
	{
		public RelationalColumn col;
	}

	/// <summary>
	/// A reference to any of several classes: the class id and key columns.
	/// </summary>
	/// <summary>
	/// A reference to one persistent class, stored in the main table's columns.
	/// </summary>
	public class RelationalRefField : RelationalField
	{
	}

	public class RelationalPolyRefField : RelationalField
	{
		public RelationalColumn[] cols;
	}

	/// <summary>
	/// A collection: the owner's primary key columns and the optional sequence (order) column.
	/// </summary>
	public class RelationalCollectionField : RelationalField
	{
		public RelationalColumn[] ourPkColumns;
		public RelationalColumn sequenceColumn;
	}

	/// <summary>
	/// A collection stored in a link table and its value columns.
	/// </summary>
	public class RelationalLinkCollectionField : RelationalCollectionField
	{
		public RelationalTable linkTable;
		public RelationalColumn[] valueColumns;
	}

	public class RelationalMapField : RelationalLinkCollectionField
	{
		public RelationalColumn[] keyColumns;
	}

	/// <summary>
	/// Generates keys from the table's auto increment column.
	/// </summary>
	public class AutoIncRelationalKeyGenerator
	{
		public RelationalTable table;
		public RelationalColumn column;

		public AutoIncRelationalKeyGenerator(RelationalTable table, RelationalColumn column)
		{
			this.table = table;
			this.column = column;
		}

		public class Factory : Telerik.OpenAccess.Runtime.KeyGenerator.RelationalKeyGeneratorFactory
		{
			public object createArgsBean()
			{
				return new object();
			}
		}
	}

	/// <summary>
	/// A driver's mapping of an ADO type to its SQL type; tri-states are 0 unset, 1 false, 2 true.
	/// </summary>
	public partial class RelationalTypeMapping
	{
		public int JdbcType { get; set; }
		public string SqlType { get; set; }
		public int Length { get; set; }
		public int Scale { get; set; }
		public int Nulls { get; set; }
		public int EqualityTest { get; set; }

		public RelationalTypeMapping(int jdbcType, string sqlType, int length, int scale)
		{
			JdbcType = jdbcType;
			SqlType = sqlType;
			Length = length;
			Scale = scale;
		}
	}

	/// <summary>
	/// A driver's mapping of a CLR type to its ADO and SQL type; -1 means unspecified.
	/// </summary>
	public partial class RelationalJavaTypeMapping
	{
		private readonly int jdbcType;
		private readonly string sqlType;
		private readonly int length;
		private readonly int scale;
		private readonly int nulls;
		private readonly int equalityTest;
		private readonly int enabled;

		public RelationalJavaTypeMapping(int jdbcType, string sqlType, int length, int scale, int nulls, int equalityTest, int enabled)
		{
			this.jdbcType = jdbcType;
			this.sqlType = sqlType;
			this.length = length;
			this.scale = scale;
			this.nulls = nulls;
			this.equalityTest = equalityTest;
			this.enabled = enabled;
		}

		public int getJdbcType() { return jdbcType; }
		public string getSqlType() { return sqlType; }
		public int getLength() { return length; }
		public int getScale() { return scale; }
		public int getNulls() { return nulls; }
		public int getEqualityTest() { return equalityTest; }
		public int getEnabled() { return enabled; }
	}
}
