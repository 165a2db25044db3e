/*
 * Turns the columns of a stored procedure's MetaResultSet into shape objects, one per result
 * property. StoredProcedureResultSet builds its list of StoredProcedureParameterResultShape in its
 * constructor. The Parameters getter rebuilds that list only while it is null. A column with no
 * name marks the whole result set invalid. DefaultStoredProcedureResultSet stands for a result set
 * with no metadata, so its list stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telerik.OpenAccess.Common.UI;
using Telerik.VS.Data.Design;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
	/// <summary>
	/// Holds one result column's name, SQL type, resolved CLR type name, sizes and nullability.
	/// Generate starts as true.
	/// </summary>
	public class StoredProcedureParameterResultShape
	{
		private string propertyName;

		private string sqlType;

		private string clrType;

		private int precision;

		private int size;

		private int scale;

		private bool isNullable;

		private TooltipData sqlTypeDescription;

		private bool generate = true;

		public bool Generate
		{
			get
			{
				return this.generate;
			}
			set
			{
				this.generate = value;
			}
		}

		public string PropertyName
		{
			get
			{
				return this.propertyName;
			}
			set
			{
				this.propertyName = value;
			}
		}

		public string SqlType
		{
			get
			{
				return this.sqlType;
			}
			set
			{
				this.sqlType = value;
			}
		}

		public string ClrType
		{
			get
			{
				return this.clrType;
			}
			set
			{
				this.clrType = value;
			}
		}

		public int Precision
		{
			get
			{
				return this.precision;
			}
			set
			{
				this.precision = value;
			}
		}

		public int Size
		{
			get
			{
				return this.size;
			}
			set
			{
				this.size = value;
			}
		}

		public int Scale
		{
			get
			{
				return this.scale;
			}
			set
			{
				this.scale = value;
			}
		}

		public bool IsNullable
		{
			get
			{
				return this.isNullable;
			}
			set
			{
				this.isNullable = value;
			}
		}

		public TooltipData SqlTypeDescription
		{
			get
			{
				// The tooltip is built on the first read and then cached, so it does not show
				// later changes to SqlType, Size, Precision or Scale.
				if (this.sqlTypeDescription == null)
				{
					this.sqlTypeDescription = new TooltipData("SQL Type", string.Format("{0}\nMax Length {1}\nPrecision {2}\nScale {3}", new object[] { this.SqlType, this.Size, this.Precision, this.Scale }));
				}
				return this.sqlTypeDescription;
			}
		}

		public StoredProcedureParameterResultShape()
		{
		}
	}

	public class StoredProcedureResultSet
	{
		protected string resultSetName;

		private const string ResultSetBaseNameFormat = "ResultSet{0}";

		private MetaResultSet resultSet;

		private IList<StoredProcedureParameterResultShape> parameters;

		private int position;

		private ITypeResolver typeResolver;

		private bool isValid = true;

		public IList<StoredProcedureParameterResultShape> Parameters
		{
			get
			{
				// The list is rebuilt on every read while it is null. That is always the case for
				// an invalid result set, because the build returns null.
				if (this.parameters == null)
				{
					this.parameters = this.GetParametersFromResultSet();
				}
				return this.parameters;
			}
		}

		public bool IsValid
		{
			get
			{
				return this.isValid;
			}
		}

		public string ResultSetName
		{
			get
			{
				return this.resultSetName;
			}
		}

		public int Position
		{
			get
			{
				return this.position;
			}
		}

		/// <summary>
		/// The name follows the position, e.g. 2 gives "ResultSet2". Parameters are computed here,
		/// which calls the virtual GetParametersFromResultSet before any derived constructor body
		/// runs.
		/// </summary>
		internal StoredProcedureResultSet(MetaResultSet resultSet, int position, ITypeResolver resolver)
		{
			this.resultSet = resultSet;
			this.resultSetName = string.Format("ResultSet{0}", position);
			this.position = position;
			this.typeResolver = resolver;
			this.parameters = this.GetParametersFromResultSet();
		}

		protected virtual IList<StoredProcedureParameterResultShape> GetParametersFromResultSet()
		{
			// Only DefaultStoredProcedureResultSet is meant to have no metadata, and it overrides
			// this method so the throw is never reached.
			if (this.resultSet == null)
			{
				throw new InvalidOperationException("The data table is not initialized");
			}
			List<StoredProcedureParameterResultShape> shapes = new List<StoredProcedureParameterResultShape>();
			foreach (MetaResultSetColumn column in this.resultSet.Columns)
			{
				// One unnamed column discards the shapes built so far and returns null. It also
				// sets IsValid to false, and nothing ever sets it back to true.
				if (string.IsNullOrEmpty(column.Name))
				{
					this.isValid = false;
					return null;
				}
				StoredProcedureParameterResultShape storedProcedureParameterResultShape = new StoredProcedureParameterResultShape()
				{
					PropertyName = column.Name,
					IsNullable = column.IsNullable.GetValueOrDefault(),
					SqlType = column.SqlType,
					Precision = column.Length.GetValueOrDefault(),
					Scale = column.Scale.GetValueOrDefault(),
					Size = column.Length.GetValueOrDefault()
				};
				Type backendProposedClrType = column.BackendProposedClrType;
				if (backendProposedClrType != null)
				{
					// Nullable types are unwrapped, so Nullable<int> gives "System.Int32", and a
					// plain string column gives "System.String". When the backend proposes no
					// type, ClrType stays null.
					if (!backendProposedClrType.IsGenericType || !(backendProposedClrType.GetGenericTypeDefinition() == typeof(Nullable<>)))
					{
						storedProcedureParameterResultShape.ClrType = backendProposedClrType.FullName;
					}
					else
					{
						Type underlyingType = Nullable.GetUnderlyingType(backendProposedClrType);
						if (underlyingType != null)
						{
							storedProcedureParameterResultShape.ClrType = underlyingType.FullName;
						}
					}
				}
				shapes.Add(storedProcedureParameterResultShape);
			}
			return shapes;
		}
	}

	public class DefaultStoredProcedureResultSet : StoredProcedureResultSet
	{
		/// <summary>
		/// The base is given null metadata and position 0, so the name becomes
		/// "ResultSet0(default)". This works only because the override below replaces the method
		/// that would throw on null metadata.
		/// </summary>
		public DefaultStoredProcedureResultSet() : base(null, 0, null)
		{
			this.resultSetName = string.Concat(base.ResultSetName, "(default)");
		}

		/// <summary>
		/// Returning null keeps Parameters null on every read, while IsValid stays true.
		/// </summary>
		protected override IList<StoredProcedureParameterResultShape> GetParametersFromResultSet()
		{
			return null;
		}
	}
}
