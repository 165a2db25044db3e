/*
 * Edits one column's mapping settings, which are stored as extensions on an MdElement, and shows
 * each setting's default from the attached relational column or a Defaults object. After
 * construction, init switches to the column element for the datastore's selected database and
 * attaches the relational column, table and owner. Each setting has a raw string getter that reads
 * an extension key, an MdValue getter that adds pick lists and default text for editors, and a
 * setter that writes the text back. The IMdColumn members forward to these, and getSqlDDL and
 * getColumnName fall back from explicit values to the relational column and then to Defaults.
 */
using System;
using System.Collections;
using System.Text;
using TeldaTor.metadata;
using TeldaTor.Relational;
using TeldaTor.Relational.metadata;
using TeldaTor.Relational.sql;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace TeldaTor.DataObjects.tools.workbench.model
{

    public sealed class MdColumn : GraphColumn, IMdColumn
    {
        /// <summary>
        /// Holds the explicit settings as extensions; every getter and setter reads or writes this
        /// element.
        /// </summary>
        MdElement element;
        /// <summary>
        /// May be null; setType then notifies no one, and getSqlType builds no SQL type pick list.
        /// </summary>
        MdColumnOwner owner;
        /// <summary>
        /// Used by getSqlDDL only when relationalColumn is null, and it is the only source of the
        /// converter's default text.
        /// </summary>
        Defaults def;
        /// <summary>
        /// Supplies default name, types, length, scale, nullability and comment; when it is null
        /// most MdValue getters give null default text.
        /// </summary>
        RelationalColumn relationalColumn;
        GraphTable table;
        /// <summary>
        /// An explicit comment that getComment prefers over the relational column's comment.
        /// </summary>
        string help;
        bool primaryKey;

        public MdColumn(MdElement element)
        {
            this.element = element;
        }

        /// <summary>
        /// Creates a new extension element with key 104 and a null parent, so the column can exist
        /// before init attaches it to a container.
        /// </summary>
        public MdColumn()
            : this(XmlUtils.createExtension(104, (MdElement)null))
        {
        }

        /// <summary>
        /// Only the cloned element is carried over; owner, relational column, table, defaults, help
        /// and the primary-key flag start unset.
        /// </summary>
        public MdColumn(MdColumn c)
            : this((MdElement)c.getElement().Clone())
        {
        }

        public void init(MdDataStore store, MdElement container, RelationalColumn relationalColumn,
                  GraphTable table, MdColumnOwner owner)
        {
            this.owner = owner;
            // Replaces the constructor's element with the one found or created under container for
            // the store's selected database, so later reads and writes go there. store must be
            // non-null.
            MdElement typeElement = XmlUtils.findOrCreateColElement(container, store.getSelectedDBImp());
            setElement(typeElement);
            setJdbcColumn(relationalColumn);
            setTable(table);
        }

        public MdElement getElement()
        {
            return element;
        }

        public void setElement(MdElement element)
        {
            this.element = element;
        }

        public MdColumnOwner getOwner()
        {
            return owner;
        }

        public void setOwner(MdColumnOwner owner)
        {
            this.owner = owner;
        }

        public RelationalColumn getJdbcColumn()
        {
            return relationalColumn;
        }

        public void setJdbcColumn(RelationalColumn relationalColumn)
        {
            this.relationalColumn = relationalColumn;
        }

        public Defaults getDef()
        {
            return def;
        }

        public void setDef(Defaults def)
        {
            this.def = def;
        }

        public string getDefName()
        {
            if (relationalColumn != null)
            {
                return relationalColumn.name;
            }
            return null;
        }

        public string getJdbcConverterStr()
        {
            return XmlUtils.getExtension(element, 112);
        }

        public MdValue getJdbcConverter()
        {
            // Free text is allowed as well as the converter pick list. The default text comes from
            // def even when a relational column is attached.
            MdValue v = new MdClassNameValue(getJdbcConverterStr());
            v.setPickList(PickLists.JDBC_CONVERTER);
            v.setOnlyFromPickList(false);
            v.setDefText(def == null ? null : def.getConverter());
            return v;
        }

        public void setJdbcConverter(MdValue v)
        {
            XmlUtils.setExtension(element, 112, v.getText());
        }

        public string getDb()
        {
            return element.getAttributeValue(MDStatics.DOM_VALUE);
        }

        public void setDb(string db)
        {
            // A null db removes the attribute instead of storing an empty value, and the element
            // is marked dirty either way.
            if (db == null)
            {
                element.removeAttribute(MDStatics.DOM_VALUE);
            }
            else
            {
                element.setAttribute(MDStatics.DOM_VALUE, db);
            }
            XmlUtils.makeDirty(element);
        }

        public string getNameStr()
        {
            return XmlUtils.getExtension(element, 105);
        }

        public MdValue getName()
        {
            MdValue v = new MdValue(getNameStr());
            v.setOnlyFromPickList(false);
            // The pick list is applied only when the relational column has a table with a canonic
            // name, database metadata is available, and it returns column names for that table. In
            // that case matching is case-insensitive and limited to the list, with
            // warning-on-error enabled; otherwise any text is accepted.
            if (relationalColumn != null)
            {
                RelationalTable table = relationalColumn.table;
                if (table != null)
                {
                    String tableSQLName = table.getCanonicName();
                    DatabaseMetaData dmd = MdClass.getDatabaseMetaData();
                    if (tableSQLName != null && dmd != null)
                    {
                        IList tables = dmd.getAllColumnNames(tableSQLName);
                        if (tables != null)
                        {
                            v.setCaseSensitive(false);
                            v.setWarningOnError(true);
                            v.setOnlyFromPickList(true);
                            v.setPickList(tables);
                        }
                    }
                }
            }
            // The default shown is the relational column's name, or null when none is attached.
            v.setDefText(getDefName());
            return v;
        }

        public void setName(MdValue v)
        {
            XmlUtils.setExtension(element, 105, v.getText());
        }



        // getter/setter JdbcType

        public string getTypeStr()
        {
            return XmlUtils.getExtension(element, 127);
        }

        public MdValue getType()
        {
            MdValue v = new MdValue(getTypeStr());
            v.setPickList(PickLists.JDBC_TYPE);
            // The default text is the relational column's JDBC type code converted to text by
            // RelationalTypes.toString.
            v.setDefText(relationalColumn == null ? null :
                         RelationalTypes.toString(relationalColumn.jdbcType));
            return v;
        }

        public void setType(MdValue v)
        {
            XmlUtils.setExtension(element, 127, v.getText());
            // The owner is notified after the extension is written, so it reads the new type if it
            // queries this column.
            if (owner != null)
            {
                owner.columnTypeChanged(this);
            }
        }

        // getter/setter SqlType

        public string getSqlTypeStr()
        {
            return XmlUtils.getExtension(element, 142);
        }

        public MdValue getSqlType()
        {
            MdValue v = new MdValue(getSqlTypeStr());
            // set the pick list according to the jdbcTypes
            String driverName = null;
            if (owner != null)
            {
                driverName = owner.getDriverName();
            }
            // The driver name only decides whether to look up types; the driver itself is
            // initialized from the owner's URL on each call. Without a driver name, or if
            // InitializeFor returns null, there is no pick list.
            if (driverName != null)
            {
                Telerik.OpenAccess.RT.Adonet2Generic.Impl.DBDriver driver;
                Telerik.OpenAccess.RT.sql.Connection out_conn;
                SqlDriver sqlDriver = SqlDriver.InitializeFor(owner.GetUrl(), true, new Telerik.OpenAccess.SPI.PropertySet(), out driver, out out_conn, default(Telerik.OpenAccess.ConnectionPoolType));
                if (sqlDriver != null)
                {
                    v.setPickList(sqlDriver.GetKnownSQLTypes());
                }
            }

            v.setDefText(relationalColumn == null ? null : relationalColumn.sqlType);
            return v;
        }

        public void setSqlType(MdValue v)
        {
            XmlUtils.setExtension(element, 142, v.getText());
        }

        /// <summary>
        /// The SQL Type is a string like VARCHAR(30), which is the value of
        /// SqlType plus, optionally, the value of Length. If no value is
        /// specified, SqlType and Length are taken from the default.
        /// </summary>
        /// <returns></returns>
        public string getSqlDDL()
        {
            // Each part falls back from the explicit extension to the relational column, then to
            // def. Example: with no explicit values and a relational column of sqlType "DECIMAL",
            // length 10 and scale 2, the result is "DECIMAL(10,2)". With length 0 the result is
            // just "DECIMAL". With neither a relational column nor def the type is "?".
            string t = getSqlTypeStr();
            if (t == null)
            {
                if (relationalColumn == null)
                {
                    t = def == null ? "?" : def.getSqlType();
                }
                else
                {
                    t = relationalColumn.sqlType;
                }
            }

            String l = getLengthStr();
            if (l == null)
            {
                if (relationalColumn == null)
                {
                    l = def == null ? null : def.getLength();
                }
                else
                {
                    // The relational length and scale are always turned into text, so a zero from
                    // them is caught by the "0" checks below instead of being printed.
                    l = relationalColumn.length.ToString();
                }
            }

            String s = getScaleStr();
            if (s == null)
            {
                if (relationalColumn == null)
                {
                    s = def == null ? null : def.getScale();
                }
                else
                {
                    s = relationalColumn.scale.ToString();
                }
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(t);
            // A null or "0" length drops the parentheses entirely, so a scale is printed only
            // together with a non-zero length.
            if ((l != null) && !l.Equals("0"))
            {
                sb.Append('(');
                sb.Append(l);
                if ((s != null) && !s.Equals("0"))
                {
                    sb.Append(',');
                    sb.Append(s);
                }
                sb.Append(')');
            }

            return sb.ToString();
        }

        // getter/setter Length

        public string getLengthStr()
        {
            return XmlUtils.getExtension(element, 117);
        }

        public MdValue getLength()
        {
            // The default text is the relational column's length, or null without one; getScale
            // follows the same pattern.
            MdValue v = new MdValueInt(getLengthStr());
            v.setDefText(
              relationalColumn == null ?
              null :
              relationalColumn.length.ToString());
            return v;
        }

        public void setLength(MdValue v)
        {
            XmlUtils.setExtension(element, 117, v.getText());
        }

        // getter/setter Scale

        public string getScaleStr()
        {
            return XmlUtils.getExtension(element, 136);
        }

        public MdValue getScale()
        {
            MdValue v = new MdValueInt(getScaleStr());
            v.setDefText(
              relationalColumn == null ?
              null :
              relationalColumn.scale.ToString());
            return v;
        }

        public void setScale(MdValue v)
        {
            XmlUtils.setExtension(element, 136, v.getText());
        }

        // getter/setter Nulls

        public string getNullsStr()
        {
            return XmlUtils.getExtension(element, 137);
        }

        public MdValue getNulls()
        {
            MdValue v = new MdValue(getNullsStr());
            v.setPickList(PickLists.BOOLEAN);
            // The default text is the true or false constant taken from the relational column's
            // nullability.
            v.setDefText(
              relationalColumn == null ?
              null :
                (relationalColumn.IsNullable ? MDStatics.DOM_TRUE : MDStatics.DOM_FALSE));
            return v;
        }

        public void setNulls(MdValue v)
        {
            XmlUtils.setExtension(element, 137, v.getText());
        }

        public override string ToString()
        {
            // Summarises only explicit extension values, using the same keys as the name, JDBC
            // type, length, scale and nulls getters, and shows no defaults. Example: name "ID",
            // type "INTEGER", length "10" and nulls "false" give "ID INTEGER(10) not null"; any
            // nulls value other than "true" prints " not null".
            StringBuilder b = new StringBuilder();
            appendNotNull(b, XmlUtils.getExtension(element, 105));
            appendNotNull(b, XmlUtils.getExtension(element, 127));
            String l = XmlUtils.getExtension(element, 117);
            String s = XmlUtils.getExtension(element, 136);
            if (l != null || s != null)
            {
                b.Append('(');
                b.Append(l);
                if (s != null)
                {
                    b.Append(',');
                    b.Append(s);
                }
                b.Append(')');
            }
            String n = XmlUtils.getExtension(element, 137);
            if (n != null)
            {
                if (n.Equals("true"))
                {
                    b.Append(" null");
                }
                else
                {
                    b.Append(" not null");
                }
            }
            return b.ToString();
        }

        void appendNotNull(StringBuilder s, String v)
        {
            // Null values add nothing, and a single space separates the parts after the first.
            if (v == null)
            {
                return;
            }
            if (s.Length > 0)
            {
                s.Append(' ');
            }
            s.Append(v);
        }

        public void writeNameToMetaData()
        {
            // Makes the default name explicit only when no name is stored; with no relational
            // column the text passed on is null.
            if (getNameStr() == null)
            {
                setName(new MdValue(getDefName()));
            }
        }

        /// <summary>
        /// Returns the column name.
        /// </summary>
        public string getColumnName()
        {
            // An explicit name wins over the relational column's name, and the result is null when
            // there is neither.
            string t = getNameStr();
            if (t != null)
            {
                return t;
            }
            return getDefName();
        }

        public GraphTable getTable()
        {
            return table;
        }

        public void setTable(GraphTable table)
        {
            this.table = table;
        }

        public string getComment()
        {
            // help takes precedence over the relational comment, and the result is null when
            // neither is present.
            if (help != null)
            {
                return help;
            }
            if (relationalColumn != null)
            {
                return relationalColumn.comment;
            }
            return null;
        }

        public string getHelp()
        {
            return help;
        }

        public void setHelp(string help)
        {
            this.help = help;
        }

        public bool isPrimaryKey()
        {
            // Set only through setPrimaryKey; nothing in this class derives it.
            return primaryKey;
        }

        public void setPrimaryKey(bool primaryKey)
        {
            this.primaryKey = primaryKey;
        }

        #region IMdColumn Members

        public IMdValue _getColumnName()
        {
            return getName();
        }

        /// <summary>
        /// The IMdValue setters cast to MdValue, so passing another IMdValue implementation throws
        /// InvalidCastException.
        /// </summary>
        public void _setColumnName(IMdValue v)
        {
            this.setName((MdValue)v);
        }

        public IMdValue _getJdbcType()
        {
            return getType();
        }

        public void _setJdbcType(IMdValue v)
        {
            this.setType((MdValue)v);
        }

        public IMdValue _getLength()
        {
            return getLength();
        }

        public void _setLength(IMdValue v)
        {
            this.setLength((MdValue)v);
        }

        public IMdValue _getScale()
        {
            return getScale();
        }

        public void _setScale(IMdValue v)
        {
            this.setScale((MdValue)v);
        }

        public IMdValue _getSqlType()
        {
            return getSqlType();
        }

        public void _setSqlType(IMdValue v)
        {
            this.setSqlType((MdValue)v);
        }

        public void _setOwner(IMdField mdField)
        {
            // mdField must also be an MdColumnOwner, or the cast throws.
            this.setOwner((MdColumnOwner)mdField);
        }
        #endregion

        /// <summary>
        /// Fallback strings for a column's settings, consulted where no relational column is
        /// attached.
        /// </summary>
        public abstract class Defaults
        {
            public abstract string getType();
            public abstract string getSqlType();
            public abstract string getLength();
            public abstract string getScale();
            public abstract string getNulls();
            public abstract string getConverter();
        }

        public class SimpleDefaults : Defaults
        {
            String defType;
            String defSqlType;
            String defLength;
            String defScale;
            String defNulls;
            String defConverter;

            public SimpleDefaults(String defType,
                           String defSqlType,
                           String defLength,
                           String defScale,
                           String defNulls,
                           String defConverter)
            {
                this.defType = defType;
                this.defSqlType = defSqlType;
                this.defLength = defLength;
                this.defScale = defScale;
                this.defNulls = defNulls;
                this.defConverter = defConverter;
            }

            public override string getType()
            {
                return defType;
            }

            public override string getSqlType()
            {
                return defSqlType;
            }

            public override string getLength()
            {
                return defLength;
            }

            public override string getScale()
            {
                return defScale;
            }

            public override string getNulls()
            {
                return defNulls;
            }

            public override string getConverter()
            {
                return defConverter;
            }
        }

        public class ColDefaults : Defaults
        {
            /// <summary>
            /// Defaults are read live from this other column on each call, through ToString of its
            /// MdValue getters, so later edits to it show through.
            /// </summary>
            MdColumn c;

            public ColDefaults(MdColumn c)
            {
                this.c = c;
            }

            public override string getType()
            {
                return c.getType().ToString();
            }

            public override String getSqlType()
            {
                return c.getSqlType().ToString();
            }

            public override String getLength()
            {
                return c.getLength().ToString();
            }

            public override String getScale()
            {
                return c.getScale().ToString();
            }

            public override String getNulls()
            {
                return c.getNulls().ToString();
            }

            public override string getConverter()
            {
                return c.getJdbcConverter().ToString();
            }

        }
    }
}
