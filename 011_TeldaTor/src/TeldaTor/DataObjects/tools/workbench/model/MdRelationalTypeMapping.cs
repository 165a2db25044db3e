/*
 * Holds one type mapping for a JDBC type code, either for a specific database or, when database is
 * null, for all databases. Each setting is null until overridden. Its default comes from the data
 * store's all-database mapping when database is set, otherwise from the driver mapping for the
 * type code. MdValue getters pair the override with that default text for editing, and setters
 * store the text and refresh the empty flag. The mapping persists as a quoted string list or as an
 * XML typeMapping element, while CompareTo and Key order and identify mappings by type code and
 * database.
 */
namespace TeldaTor.DataObjects.tools.workbench.model
{
	using System;
	using System.Xml;
	using TeldaTor.Relational.metadata;
	using TeldaTor.util;
	using Telerik.OpenAccess.Sdk.IDEMetaData;

	public class MdRelationalTypeMapping:System.IComparable,IMdRelationalTypeMapping
	{
		private MdDataStore ds;

		private string database;
		private int jdbcType;
		private string sqlType;
		private string length;
		private string scale;
		private string nulls;
		private string equalityTest;
		private string converter;

		/// <summary>
		/// changed sets it true only when every setting is null, while isEmpty also treats values
		/// equal to their defaults as not overridden.
		/// </summary>
		private bool empty;

		public MdRelationalTypeMapping(MdDataStore ds)
		{
			this.ds = ds;
			empty = true;
		}

		private void  changed()
		{
			empty = (sqlType == null)
				&& (length == null)
				&& (scale == null)
				&& (nulls == null)
				&& (equalityTest == null)
				&& (converter == null);
		}

		private MdValue createMdValue(string s)
		{
			return new MdValue(s);
		}

		private MdValue createMdClassNameValue(string s)
		{
			return new MdClassNameValue(s);
		}

		private MdValueInt createMdValueInt(string s)
		{
			return new MdValueInt(s);
		}

		/// <summary>
		/// Example: sqlType 'INTEGER' with default 'INTEGER' still counts as empty. The converter
		/// has no default comparison, so any converter override makes the mapping non-empty.
		/// </summary>
		public virtual bool isEmpty()
		{
			empty = (sqlType == null || sqlType.Equals(getDefSqlType()))
				&& (length == null || length.Equals(getDefLength()))
				&& (scale == null || scale.Equals(getDefScale()))
				&& (nulls == null || nulls.Equals(getDefNulls()))
				&& (equalityTest == null || equalityTest.Equals(getDefEqualityTest()))
				&& (converter == null);

			return empty;
		}

		private RelationalTypeMapping getDriverMapping()
		{
			return ds.lookupDriverTypeMapping(jdbcType);
		}

		/// <summary>
		/// The data store's mapping for the same type code with a null database, used as the
		/// default source for database-specific mappings.
		/// </summary>
		private MdRelationalTypeMapping getAllMapping()
		{
			return ds.getTypeMapping(jdbcType, null);
		}

		public virtual string getDatabase()
		{
			return database;
		}

		public virtual void setDatabase(string database)
		{
			this.database = database;
		}

		public virtual int getJdbcType()
		{
			return jdbcType;
		}

		public virtual void setJdbcType(int jdbcType)
		{
			this.jdbcType = jdbcType;
		}

		public virtual string getJdbcTypeStr()
		{
			return RelationalTypes.toString(jdbcType);
		}
		
		public virtual string getSqlTypeStr()
		{
			if (sqlType == null)
			{
				return getDefSqlType();
			}
			else
			{
				return sqlType;
			}
		}
		
		/// <summary>
		/// A database-specific mapping defaults to the all-database mapping's effective value,
		/// which falls back to the driver mapping; null when neither applies.
		/// </summary>
		private string getDefSqlType()
		{
			if (database != null)
			{
				return getAllMapping().getSqlTypeStr();
			}
			else
			{
				RelationalTypeMapping m = getDriverMapping();
				if (m != null) 
				{
					return m.SqlType;
				}
			}
			return null;
		}
		
		public virtual MdValue getSqlType()
		{
			MdValue v = createMdValue(sqlType);
			v.setDefText(getDefSqlType());
			v.setPickList(ds.getSQLTypeList());
			v.setOnlyFromPickList(false);
			return v;
		}
		
		public virtual void setSqlType(MdValue v)
		{
			sqlType = v.getText();
			changed();
		}

		public virtual string getLengthStr()
		{
			if (length == null)
			{
				return getDefLength();
			}
			else
			{
				return length;
			}
		}

		private string getDefLength()
		{
			if (database != null)
			{
				return getAllMapping().getLengthStr();
			}
			else
			{
				RelationalTypeMapping m = getDriverMapping();
				if (m != null) 
				{
					// Driver numbers become text so they compare with the string overrides in
					// isEmpty.
					return m.Length.ToString();	
				}
			}
			return null;
		}

		public virtual MdValue getLength()
		{
			MdValueInt v = createMdValueInt(length);
			v.setDefText(getDefLength());
			return v;
		}

		public virtual void setLength(MdValue v)
		{
			length = v.getText();
			changed();
		}

		public virtual string getScaleStr()
		{
			if (scale == null)
			{
				return getDefScale();
			}
			else
			{
				return scale;
			}
		}

		private string getDefScale()
		{
			if (database != null)
			{
				return getAllMapping().getScaleStr();
			}
			else
			{
				RelationalTypeMapping m = getDriverMapping();
				if (m != null) 
				{
					return m.Scale.ToString();
				}
			}
			return null;
		}

		public virtual MdValue getScale()
		{
			MdValueInt v = createMdValueInt(scale);
			v.setDefText(getDefScale());
			return v;
		}

		public virtual void setScale(MdValue v)
		{
			scale = v.getText();
			changed();
		}

		/// <summary>
		/// Any value other than False or True is shown as '?'.
		/// </summary>
		private string triStateToStr(int v)
		{
            switch (v)
            {
                case (int)TriState.False:
                    return "false";
                case (int)TriState.True:
                    return "true";
                default: /* TriState.Error */
                    return "?";
            } 
		}

		/// <summary>
		/// Falls back to the driver mapping directly, even when a database is set.
		/// </summary>
		public virtual string getNullsStr()
		{
			if (nulls == null)
			{
				if (getDriverMapping() != null) 
				{
					return triStateToStr(getDriverMapping().Nulls);
				}
			}

			return nulls;
		}

		private string getDefNulls()
		{
			if (database != null)
			{
				return getAllMapping().getNullsStr();
			}
			else
			{
				RelationalTypeMapping m = getDriverMapping();
				if (m != null) 
				{
					return triStateToStr(m.Nulls);
				}
			}
			return null;
		}

		public virtual MdValue getNulls()
		{
			MdValue v = createMdValue(nulls);
			v.setDefText(getDefNulls());
			v.setPickList(PickLists.BOOLEAN);
			return v;
		}

		public virtual void setNulls(MdValue v)
		{
			nulls = v.getText();
			changed();
		}

		public virtual string getEqualityTestStr()
		{
			if (equalityTest == null)
			{
				if (getDriverMapping() != null) 
				{
					return triStateToStr(getDriverMapping().EqualityTest);
				}
			}
			
			return equalityTest;
		}

		private string getDefEqualityTest()
		{
			if (database != null)
			{
				return getAllMapping().getEqualityTestStr();
			}
			else
			{
				RelationalTypeMapping m = getDriverMapping();
				if (m != null) 
				{
					return triStateToStr(m.EqualityTest);
				}
			}
			return null;
		}

		public virtual MdValue getEqualityTest()
		{
			MdValue v = createMdValue(equalityTest);
			v.setDefText(getDefEqualityTest());
			v.setPickList(PickLists.BOOLEAN);
			return v;
		}

		public virtual void setEqualityTest(MdValue v)
		{
			equalityTest = v.getText();
			changed();
		}

		public virtual string getConverterStr()
		{
			// An unspecified converter factory counts as no default.
			if (converter == null && getDriverMapping() != null)
			{
				var factory = getDriverMapping().ConverterFactory;
				if (!factory.IsUnspecified) {
					return factory.ToString();
                }
			}

			return converter;
		}

		private string getDefConverter()
		{
			if (database != null)
			{
				return getAllMapping().getConverterStr();
			}
			else
			{
				RelationalTypeMapping m = getDriverMapping();
				if (m != null)
				{
					var factory = m.ConverterFactory;
					if (!factory.IsUnspecified) {
						return factory.ToString();
                    }
				}
			}
			return null;
		}

		public virtual MdValue getConverter()
		{
			MdValue v = createMdClassNameValue(converter);
			v.setPickList(PickLists.JDBC_CONVERTER);
			v.setOnlyFromPickList(false);
			string d = getDefConverter();

			// Shows 'none' when no default converter exists.
			v.setDefText((d == null ? "none" : d));
			return v;
		}

		public virtual void setConverter(MdValue v)
		{
			converter = v.getText();
			changed();
		}

		/// <summary>
		/// The order of fields here must match the order in which read consumes them.
		/// </summary>
		public virtual void write(StringList s)
		{
			s.append(RelationalTypes.toString(jdbcType));
			s.appendQuoted(database);
			s.appendQuoted(sqlType);
			s.appendQuoted(length);
			s.appendQuoted(scale);
			s.appendQuoted(nulls);
			s.appendQuoted(equalityTest);
			s.appendQuoted(converter);
		}

		public virtual void read(StringListParser p)
		{
			jdbcType = RelationalTypes.parse(p.nextString());
			database = p.nextQuotedString();
			sqlType = p.nextQuotedString();
			length = p.nextQuotedString();
			scale = p.nextQuotedString();
			nulls = p.nextQuotedString();
			equalityTest = p.nextQuotedString();
			converter = p.nextQuotedString();
			// Refreshes the empty flag from the loaded values.
			changed();
		}

		/// <summary>
		/// Orders by type code, then puts the all-database mapping (null database) before
		/// database-specific ones, then by ordinal database name; for the same type, null against
		/// 'x' gives -1.
		/// </summary>
		public virtual int CompareTo(object o)
		{
			MdRelationalTypeMapping that = (MdRelationalTypeMapping) o;
			int d = jdbcType - that.jdbcType;

			if (d != 0)
			{
				return d;
			}

			if (database == null)
			{
				return (that.database == null ? 0 : -1);
			}
			else if (that.database == null)
			{
				return 1;
			}
			else
			{
				return String.CompareOrdinal(database, that.database);
			}
		}

		public virtual Key getKey()
		{
			return new Key(jdbcType, database);
		}

		public virtual IMdValue _getJdbcType()
		{
			return new MdValue(this.getJdbcTypeStr());
		}

		public virtual IMdValue _getSqlType()
		{
			return this.getSqlType();
		}

		public virtual void _setSqlType(IMdValue v)
		{
			this.setSqlType((MdValue)v);
		}

		public virtual IMdValue _getLength()
		{
			return this.getLength();
		}

		public virtual void _setLength(IMdValue v)
		{
			this.setLength((MdValue)v);
		}

		public virtual IMdValue _getScale()
		{
			return this.getScale();
		}

		public virtual void _setScale(IMdValue v)
		{
			this.setScale((MdValue)v);
		}

		public virtual IMdValue _getNulls()
		{
			return this.getNulls();
		}

		public virtual void _setNulls(IMdValue v)
		{
			this.setNulls((MdValue)v);
		}

		/// <summary>
		/// Emits a typeMapping element with the ADO type and only the overridden SQL type, length,
		/// scale and nulls; database, equality test and converter are not written in this form.
		/// </summary>
		public virtual void write(XmlNode parentNode)
		{
			XmlDocument xd = parentNode.OwnerDocument;
			string               ns = parentNode.NamespaceURI;
			XmlElement           tme = xd.CreateElement("typeMapping", ns);
			XmlElement           tye = xd.CreateElement("ADOType", ns);
			tye.AppendChild(xd.CreateTextNode(RelationalTypes.toString(jdbcType)));
			tme.AppendChild(tye);

			if (sqlType != null)
			{
				XmlElement sle = xd.CreateElement("SQLType", ns);
				sle.AppendChild(xd.CreateTextNode(sqlType));
				tme.AppendChild(sle);
			}

			if (length != null)
			{
				XmlElement ln = xd.CreateElement("Length", ns);
				ln.AppendChild(xd.CreateTextNode(length));
				tme.AppendChild(ln);
			}

			if (scale != null)
			{
				XmlElement le = xd.CreateElement("Scale", ns);
				le.AppendChild(xd.CreateTextNode(scale));
				tme.AppendChild(le);
			}

			if (nulls != null)
			{
				XmlElement nle = xd.CreateElement("Nulls", ns);
				nle.AppendChild(xd.CreateTextNode(nulls));
				tme.AppendChild(nle);
			}

			parentNode.AppendChild(tme);
		}

		/// <summary>
		/// Hash key with the same identity as CompareTo: equal when the type codes match and the
		/// databases are both null or equal strings.
		/// </summary>
		public class Key
		{
			private int jdbcType;
			private string database;

			public Key(int jdbcType, string database)
			{
				this.jdbcType = jdbcType;
				this.database = database;
			}

			public override int GetHashCode()
			{
				// A null database hashes to the bare type code, consistent with Equals.
				if (database==null)
				{
					return jdbcType;
				}
				else
				{
					return database.GetHashCode() + jdbcType;
				}
			}
			
			public override bool Equals(object o)
			{
				Key that = (Key) o;
				
				if (jdbcType != that.jdbcType)
				{
					return false;
				}
				
				if (database==null)
				{
					return that.database==null;
				}
				else
				{
					return that.database != null && that.database.Equals(database);
				}
			}
		}
	}
}
