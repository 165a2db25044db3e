/*
 * Holds one editable mapping from a CLR type name, optionally tied to one database, to its column
 * settings: jdbc type, SQL type, length, scale, nulls, equality test, converter and enabled. Each
 * setting is a string that stays null until the user overrides it. While it is null, the Str and
 * MdValue getters compute a default from the MdDataStore: first the custom mapping for the
 * explicit jdbc type, then the all-databases entry, then the driver mapping. Entries round-trip
 * through a StringList in a fixed field order, can be written as XML, and sort with custom entries
 * first.
 */
using System;
using Telerik.OpenAccess.Data;
using Telerik.OpenAccess.Reflect;
using TeldaTor;
using TeldaTor.util;
using TeldaTor.util.classhelper;
using TeldaTor.Relational.metadata;
using System.Xml;

namespace TeldaTor.DataObjects.tools.workbench.model
{
    using System.Text;
    using Telerik.OpenAccess.Sdk.IDEMetaData;

    public class MdRelationalDotnetTypeMapping : IComparable, IMdRelationalDotnetTypeMapping
    {
        /// <summary>
        /// Value key made of the type name and an optional database, for hashed lookups. Two keys
        /// are equal only when the type names match and both databases are null or both are equal.
        /// </summary>
        public class Key
        {
            private string javaType;
            private string database;

            public Key(string javaType, string database)
            {
                this.javaType = javaType;
                this.database = database;
            }

            /// <summary>
            /// The hash is the type name's hash plus the database's hash when there is one, so a
            /// null database hashes to the type name alone. A null type name makes this throw.
            /// </summary>
            public override int GetHashCode()
            {
                var hash = this.javaType.GetHashCode();
                if (database != null)
                {
                    hash += database.GetHashCode();
                }

                return hash;
            }

            public override bool Equals(object o)
            {
                // The argument must be a non-null Key: any other type fails the cast, and null
                // fails on the field access that follows.
                var key = (Key)o;
                if (!this.javaType.Equals(key.javaType))
                {
                    return false;
                }

                if (this.database == null)
                {
                    return key.database == null;
                }

                return key.database != null && key.database.Equals(this.database);
            }

            public virtual string getJavaType()
            {
                return this.javaType;
            }

            public virtual string getDatabase()
            {
                return this.database;
            }

            /// <summary>
            /// A null database concatenates as empty, so type "System.Int32" with no database gives
            /// "System.Int32 " with a trailing space.
            /// </summary>
            public override string ToString()
            {
                return this.javaType + " " + this.database;
            }
        }

        /// <summary>
        /// Data store that supplies every fallback mapping, the SQL type picklist, the selected
        /// database and the project logger.
        /// </summary>
        private MdDataStore ds;

        // store string values
        private string javaType;
        /// <summary>
        /// Null means the entry applies to all databases. A non-null value makes most defaults come
        /// from the all-databases entry for the same type.
        /// </summary>
        private string database;
        private string jdbcType;
        /// <summary>
        /// Numeric form of jdbcType, kept in step by setJdbcType. 0 means unset or unparseable and
        /// turns off the custom type mapping lookup.
        /// </summary>
        private int jdbcTypeCode;
        private string sqlType;
        private string length;
        private string scale;
        private string nulls;
        private string equalityTest;
        private string converter;
        private string enabled;
        /// <summary>
        /// Reordered type name from MdUtils.putClassNameFirst, used as the main sort key in
        /// CompareTo.
        /// </summary>
        private string javaTypePackageLast;
        /// <summary>
        /// Cached result of the most recent changed() or isEmpty() call.
        /// </summary>
        private bool empty;
        /// <summary>
        /// Set only from outside. Here it affects only sort order and ToString.
        /// </summary>
        private bool custom;

        public MdRelationalDotnetTypeMapping(MdDataStore ds)
        {
            this.ds = ds;
            // A new entry has no overrides yet.
            this.empty = true;
        }

        /// <summary>
        /// Runs after every setter and after read. It counts the entry as empty only when every
        /// override field is null, so it is stricter than isEmpty, which also accepts values equal
        /// to their defaults.
        /// </summary>
        private void changed()
        {
            this.empty = (this.sqlType == null) &&
                         (this.length == null) &&
                         (this.scale == null) &&
                         (this.nulls == null) &&
                         (this.equalityTest == null) &&
                         (this.converter == null) &&
                         (this.enabled == null) &&
                         (this.jdbcType == null);
        }

        private MdValue createMdValue(string s)
        {
            return new MdValue(s);
        }

        /// <summary>
        /// Converter values are class names, so they get the MdClassNameValue subtype of MdValue.
        /// </summary>
        private MdValue createMdClassNameValue(string s)
        {
            return new MdClassNameValue(s);
        }

        private MdValueInt createMdValueInt(string s)
        {
            return new MdValueInt(s);
        }

        /// <summary>
        /// A field counts as unset when it is null or equals its computed default, so an override
        /// that repeats the default still leaves the entry empty. The converter counts as unset
        /// only when it is null. Each comparison runs a default lookup through the data store.
        /// </summary>
        public virtual bool isEmpty()
        {
            this.empty =
                (this.sqlType == null || this.sqlType.Equals(this.getDefSqlType())) &&
                (this.length == null || this.length.Equals(this.getDefLength())) &&
                (this.scale == null || this.scale.Equals(this.getDefScale())) &&
                (this.nulls == null || this.nulls.Equals(this.getDefNulls())) &&
                (this.equalityTest == null || this.equalityTest.Equals(this.getDefEqualityTest())) &&
                (this.enabled == null || this.enabled.Equals(this.getDefEnabled())) &&
                (this.jdbcType == null || this.jdbcType.Equals(this.getDefJdbcType())) &&
                (this.converter == null);

            return this.empty;
        }

        public virtual string getJavaType()
        {
            return this.javaType;
        }

        public virtual string getJavaTypePackageLast()
        {
            return this.javaTypePackageLast;
        }

        /// <summary>
        /// When DotNetMetaDataHelper resolves the name to a nullable type, the stored name becomes
        /// that class's name as reported by ClassHelper. The sort key is updated only for a
        /// non-null name, so setting null keeps the old sort key.
        /// </summary>
        public virtual void setJavaType(string javaType)
        {
            var allTypesName = DotNetMetaDataHelper.GetDotNetNullableType(javaType);
            if ((object)allTypesName != null)
            {
                javaType = ClassHelper.get().FromClass(allTypesName).getName();
            }

            this.javaType = javaType;
            if (javaType != null)
            {
                this.javaTypePackageLast = MdUtils.putClassNameFirst(javaType);
            }
            else
            {
                javaType = null;
            }
        }

        public virtual string getDatabase()
        {
            return this.database;
        }

        /// <summary>
        /// Does not call changed(), because the database is not part of the empty check.
        /// </summary>
        public virtual void setDatabase(string database)
        {
            this.database = database;
        }

        /// <summary>
        /// Driver-level mapping for this type name. It may be null, and every caller checks for
        /// that.
        /// </summary>
        private TeldaTor.Relational.metadata.RelationalJavaTypeMapping getDriverMapping()
        {
            return this.ds.lookupDriverJavaTypeMapping(this.javaType);
        }

        /// <summary>
        /// The same type's entry with no database. Database-specific entries inherit their defaults
        /// from it, and callers use the result without a null check.
        /// </summary>
        private MdRelationalDotnetTypeMapping getAllMapping()
        {
            return this.ds.getJavaTypeMapping(this.javaType, null);
        }

        /// <summary>
        /// Mapping chosen by the explicit jdbc type code and database. Most default getters check
        /// it first, so choosing a jdbc type changes the defaults of the other settings.
        /// </summary>
        private MdRelationalTypeMapping getCustomTypeMapping()
        {
            if (this.jdbcTypeCode == 0)
            {
                return null; // not set
            }

            return this.ds.getTypeMapping(this.jdbcTypeCode, this.database);
        }

        /// <summary>
        /// Returns the override when there is one, otherwise the computed default. The other Str
        /// getters follow the same pattern.
        /// </summary>
        public virtual string getJdbcTypeStr()
        {
            if (this.jdbcType == null)
            {
                return this.getDefJdbcType();
            }

            return this.jdbcType;
        }

        /// <summary>
        /// A database-specific entry inherits from the all-databases entry. Otherwise the driver's
        /// numeric jdbc type is turned into its name, or null is returned when there is no driver
        /// mapping. The custom mapping step is left out here, because the jdbc type is what selects
        /// that mapping.
        /// </summary>
        private string getDefJdbcType()
        {
            if (this.database != null)
            {
                return this.getAllMapping().getJdbcTypeStr();
            }

            TeldaTor.Relational.metadata.RelationalJavaTypeMapping driverMapping = this.getDriverMapping();
            return (object)driverMapping != null ? RelationalTypes.toString(driverMapping.getJdbcType()) : null;
        }

        /// <summary>
        /// The MdValue carries the override (possibly null) together with the default text and
        /// picklist, so an editor can show both.
        /// </summary>
        public virtual MdValue getJdbcType()
        {
            MdValue val = this.createMdValue(this.jdbcType);
            val.setDefText(this.getDefJdbcType());
            val.setPickList(PickLists.JDBC_TYPE);
            return val;
        }

        public virtual void setJdbcType(MdValue v)
        {
            this.setJdbcType(v.getText());
        }

        /// <summary>
        /// Keeps jdbcTypeCode in step with the text. When parsing fails, the error is logged and
        /// the text is still stored, but the code stays 0, so no custom mapping is used.
        /// </summary>
        public virtual void setJdbcType(string jdbcType)
        {
            this.jdbcType = jdbcType;
            if (jdbcType == null)
            {
                this.jdbcTypeCode = 0;
            }
            else
            {
                try
                {
                    this.jdbcTypeCode = RelationalTypes.parse(jdbcType);
                }
                catch (ArgumentException ex)
                {
                    this.jdbcTypeCode = 0;
                    this.ds.getProject().getLogger().error(ex);
                }
            }
            this.changed();
        }

        public virtual int getJdbcTypeCode()
        {
            return this.jdbcTypeCode;
        }

        public virtual string getSqlTypeStr()
        {
            if (this.sqlType == null)
            {
                return this.getDefSqlType();
            }
            else
            {
                return this.sqlType;
            }
        }

        /// <summary>
        /// Fallback order: the custom mapping for the explicit jdbc type; then the all-databases
        /// entry if this entry has a database; then the driver's own SQL type; then the type
        /// mapping for the driver's jdbc type in the selected database. Returns null without a
        /// driver mapping. Length, scale, nulls, equality test and converter defaults use the same
        /// order.
        /// </summary>
        private string getDefSqlType()
        {
            var mapping = this.getCustomTypeMapping();
            if (mapping != null)
            {
                return mapping.getSqlTypeStr();
            }

            if (this.database != null)
            {
                return this.getAllMapping().getSqlTypeStr();
            }

            var driverMapping = this.getDriverMapping();
            if ((object)driverMapping != null)
            {
                var str = driverMapping.getSqlType();
                if (str != null)
                {
                    return (str);
                }

                // The data store is expected to return a mapping for the driver's jdbc type. The
                // result is used without a null check.
                mapping = this.ds.getTypeMapping(driverMapping.getJdbcType(), this.ds.getSelectedDBImp());
                return mapping.getSqlTypeStr();
            }

            return null;
        }

        public virtual MdValue getSqlType()
        {
            MdValue val = this.createMdValue(this.sqlType);
            val.setDefText(this.getDefSqlType());
            // The picklist comes from the data store, not a fixed list, so the available SQL types
            // follow the store.
            val.setPickList(this.ds.getSQLTypeList());
            return val;
        }

        public virtual void setSqlType(MdValue v)
        {
            this.sqlType = v.getText();
            this.changed();
        }

        public virtual string getLengthStr()
        {
            if (this.length == null)
            {
                return this.getDefLength();
            }
            else
            {
                return this.length;
            }
        }

        /// <summary>
        /// A driver length of -1 means unspecified and falls through to the selected database's
        /// type mapping. A driver length of 255 returns "255".
        /// </summary>
        private string getDefLength()
        {
            var mapping = this.getCustomTypeMapping();
            if (mapping != null)
            {
                return mapping.getLengthStr();
            }

            if (this.database != null)
            {
                return this.getAllMapping().getLengthStr();
            }

            var driverMapping = this.getDriverMapping();
            if ((object)driverMapping != null)
            {
                var length = driverMapping.getLength();
                if (length != -1)
                {
                    return (Convert.ToString(length));
                }

                mapping = this.ds.getTypeMapping(driverMapping.getJdbcType(), this.ds.getSelectedDBImp());
                return mapping.getLengthStr();
            }

            return null;
        }

        public virtual MdValue getLength()
        {
            // Length and scale use MdValueInt, unlike the string-valued settings.
            MdValueInt val = this.createMdValueInt(this.length);
            val.setDefText(this.getDefLength());
            return val;
        }

        public virtual void setLength(MdValue v)
        {
            this.length = v.getText();
            this.changed();
        }

        public virtual string getScaleStr()
        {
            if (this.scale == null)
            {
                return this.getDefScale();
            }
            else
            {
                return this.scale;
            }
        }

        /// <summary>
        /// Driver scale uses -1 for unspecified in the same way as length. A scale of 2 returns
        /// "2".
        /// </summary>
        private string getDefScale()
        {
            var mapping = this.getCustomTypeMapping();
            if (mapping != null)
            {
                return mapping.getScaleStr();
            }

            if (this.database != null)
            {
                return this.getAllMapping().getScaleStr();
            }

            var driverMapping = this.getDriverMapping();
            if ((object)driverMapping != null)
            {
                var scale = driverMapping.getScale();
                if (scale != -1)
                {
                    return (Convert.ToString(scale));
                }

                mapping = this.ds.getTypeMapping(driverMapping.getJdbcType(), this.ds.getSelectedDBImp());
                return mapping.getScaleStr();
            }

            return null;
        }

        public virtual MdValue getScale()
        {
            MdValueInt val = this.createMdValueInt(this.scale);
            val.setDefText(this.getDefScale());
            return val;
        }

        public virtual void setScale(MdValue v)
        {
            this.scale = v.getText();
            this.changed();
        }

        public virtual string getNullsStr()
        {
            if (this.nulls == null)
            {
                return this.getDefNulls();
            }
            else
            {
                return this.nulls;
            }
        }

        /// <summary>
        /// The driver stores a three-state code: 1 becomes "false", 2 becomes "true", and any other
        /// value is unspecified and falls through to the type mapping for the selected database.
        /// </summary>
        private string getDefNulls()
        {
            var mapping = this.getCustomTypeMapping();
            if (mapping != null)
            {
                return mapping.getNullsStr();
            }

            if (this.database != null)
            {
                return this.getAllMapping().getNullsStr();
            }

            var driverMapping = this.getDriverMapping();
            if ((object)driverMapping != null)
            {
                var nulls = driverMapping.getNulls();

                switch (nulls)
                {
                    case 1:
                        {
                            return ("false");
                        }

                    case 2:
                        {
                            return ("true");
                        }
                }

                mapping = this.ds.getTypeMapping(driverMapping.getJdbcType(), this.ds.getSelectedDBImp());
                return mapping.getNullsStr();
            }

            return null;
        }

        public virtual MdValue getNulls()
        {
            MdValue val = this.createMdValue(this.nulls);
            val.setDefText(this.getDefNulls());
            val.setPickList(PickLists.BOOLEAN);
            return val;
        }

        public virtual void setNulls(MdValue v)
        {
            this.nulls = v.getText();
            this.changed();
        }

        public virtual string getEqualityTestStr()
        {
            if (this.equalityTest == null)
            {
                return this.getDefEqualityTest();
            }
            return this.equalityTest;
        }

        private string getDefEqualityTest()
        {
            var mapping = this.getCustomTypeMapping();
            if (mapping != null)
            {
                return mapping.getEqualityTestStr();
            }

            if (this.database != null)
            {
                return this.getAllMapping().getEqualityTestStr();
            }

            var driverMapping = this.getDriverMapping();
            if ((object)driverMapping != null)
            {
                // Same three-state code as nulls: 1 is "false", 2 is "true", other values fall
                // through.
                switch (driverMapping.getEqualityTest())
                {
                    case 1:
                        {
                            return ("false");
                        }

                    case 2:
                        {
                            return ("true");
                        }
                }

                mapping = this.ds.getTypeMapping(driverMapping.getJdbcType(), this.ds.getSelectedDBImp());
                return mapping.getEqualityTestStr();
            }

            return null;
        }

        public virtual MdValue getEqualityTest()
        {
            MdValue val = this.createMdValue(this.equalityTest);
            val.setDefText(this.getDefEqualityTest());
            val.setPickList(PickLists.BOOLEAN);
            return val;
        }

        public virtual void setEqualityTest(MdValue v)
        {
            this.equalityTest = v.getText();
            this.changed();
        }

        public virtual string getEnabledStr()
        {
            if (this.enabled == null)
            {
                return this.getDefEnabled();
            }
            else
            {
                return this.enabled;
            }
        }

        /// <summary>
        /// Has no custom mapping step and no selected-database step. Driver codes 1 and 2 map to
        /// "false" and "true". Any other code, or no driver mapping, gives null.
        /// </summary>
        private string getDefEnabled()
        {
            if (this.database != null)
            {
                return this.getAllMapping().getEnabledStr();
            }

            var driverMapping = this.getDriverMapping();
            if ((object)driverMapping != null)
            {
                switch (driverMapping.getEnabled())
                {
                    case 1:
                        {
                            return ("false");
                        }

                    case 2:
                        {
                            return ("true");
                        }
                }
            }

            return null;
        }

        public virtual MdValue getEnabled()
        {
            MdValue val = this.createMdValue(this.enabled);
            val.setDefText(this.getDefEnabled());
            val.setPickList(PickLists.BOOLEAN);
            return val;
        }

        public virtual void setEnabled(MdValue v)
        {
            this.enabled = v.getText();
            this.changed();
        }

        /// <summary>
        /// An override counts only when it is exactly "true", so "TRUE" gives false because Equals
        /// is case-sensitive. With no override, a null default counts as enabled.
        /// </summary>
        public virtual bool getEnabledBool()
        {
            if (this.enabled != null)
            {
                return this.enabled.Equals("true");
            }

            var defEnabled = this.getDefEnabled();
            return defEnabled == null || defEnabled.Equals("true");
        }

        public virtual string getConverterStr()
        {
            if (this.converter == null)
            {
                return this.getDefConverter();
            }
            else
            {
                return this.converter;
            }
        }

        /// <summary>
        /// Get the default, not user specified converter.
        /// </summary>
        /// <returns></returns>
        private string getDefConverter()
        {
            var mapping = this.getCustomTypeMapping();
            if (mapping != null)
            {
                return mapping.getConverterStr();
            }

            if (this.database != null)
            {
                return this.getAllMapping().getConverterStr();
            }

            var driverMapping = this.getDriverMapping();
            if ((object)driverMapping != null)
            {
                // A converter type that is not unspecified is returned as its string form.
                // Otherwise the lookup falls through to the selected database's mapping.
                var tc = driverMapping.getConverterType();
                if (!tc.IsUnspecified)
                {
                    return (tc.ToString());
                }

                mapping = this.ds.getTypeMapping(driverMapping.getJdbcType(), this.ds.getSelectedDBImp());
                return mapping.getConverterStr();
            }

            return null;
        }

        /// <summary>
        /// The picklist is not restrictive, so any class name can be entered. A null default is
        /// shown as "none".
        /// </summary>
        public virtual MdValue getConverter()
        {
            MdValue val = this.createMdClassNameValue(this.converter);
            val.setPickList(PickLists.JDBC_CONVERTER);
            val.setOnlyFromPickList(false);
            var text = this.getDefConverter();
            val.setDefText(text == null ? "none" : text);
            return val;
        }

        public virtual void setConverter(MdValue v)
        {
            var c = v.getText();
            // An empty string becomes null, so clearing the field brings back the default and the
            // empty checks treat it as unset.
            if (c != null && c.Length == 0)
            {
                c = null;
            }

            this.converter = c;
            this.changed();
        }

        public virtual bool isCustom()
        {
            return this.custom;
        }

        public virtual void setCustom(bool custom)
        {
            this.custom = custom;
        }

        /// <summary>
        /// Field order must match read. The type name is written unquoted and the other fields
        /// quoted. Enabled is written last and only when set, so read finds it with hasNext.
        /// </summary>
        public virtual void write(StringList s)
        {
            s.append(this.javaType);
            s.appendQuoted(this.database);
            s.appendQuoted(this.jdbcType);
            s.appendQuoted(this.sqlType);
            s.appendQuoted(this.length);
            s.appendQuoted(this.scale);
            s.appendQuoted(this.nulls);
            s.appendQuoted(this.equalityTest);
            s.appendQuoted(this.converter);
            if (this.enabled != null)
            {
                s.appendQuoted(this.enabled);
            }
        }

        /// <summary>
        /// The type name and jdbc type go through their setters so the sort key and type code are
        /// recomputed. The other fields are assigned directly, and changed() runs once at the end.
        /// </summary>
        public virtual void read(StringListParser p)
        {
            this.setJavaType(p.nextString());
            this.database = p.nextQuotedString();
            this.setJdbcType(p.nextQuotedString());
            this.sqlType = p.nextQuotedString();
            this.length = p.nextQuotedString();
            this.scale = p.nextQuotedString();
            this.nulls = p.nextQuotedString();
            this.equalityTest = p.nextQuotedString();
            this.converter = p.nextQuotedString();
            // Enabled is an optional trailing field. When it is missing, the current value is left
            // as it is.
            if (p.hasNext())
            {
                this.enabled = p.nextQuotedString();
            }

            this.changed();
        }

        /// <summary>
        /// Order based on custom or not and the name of javatype. Used when sorting.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public virtual int CompareTo(object o)
        {
            // The argument must be another MdRelationalDotnetTypeMapping, or the cast throws.
            var m = (MdRelationalDotnetTypeMapping)o;

            // Custom goes first.
            if (!m.custom && this.custom)
            {
                return -1;
            }

            if (m.custom && !this.custom)
            {
                return 1;
            }

            // Ordinal comparison of the sort keys. CompareOrdinal orders a null key before any
            // non-null key.
            var i = string.CompareOrdinal(this.javaTypePackageLast, m.javaTypePackageLast);
            if (i != 0)
            {
                return i;
            }

            // For the same type, the all-databases entry (null database) sorts before
            // database-specific ones, which then sort by database name in ordinal order.
            if (this.database == null)
            {
                return m.database == null ? 0 : -1;
            }

            if (m.database == null)
            {
                return 1;
            }

            return string.CompareOrdinal(this.database, m.database);
        }

        /// <summary>
        /// A new Key is built from the current type and database on each call. If either is changed
        /// after a key has been stored in a hashed collection, the stored key no longer matches
        /// this entry.
        /// </summary>
        public virtual Key getKey()
        {
            return new Key(this.javaType, this.database);
        }

        /// <summary>
        /// Lists only the non-null fields, each as "name: value " with a trailing space.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            if (this.javaType != null)
            {
                sb.Append("javaType: " + this.javaType + " ");
            }

            if (this.database != null)
            {
                sb.Append("database: " + this.database + " ");
            }

            if (this.jdbcType != null)
            {
                sb.Append("jdbcType: " + this.jdbcType + " ");
            }

            if (this.sqlType != null)
            {
                sb.Append("sqlType: " + this.sqlType + " ");
            }

            if (this.length != null)
            {
                sb.Append("length: " + this.length + " ");
            }

            if (this.scale != null)
            {
                sb.Append("scale: " + this.scale + " ");
            }

            if (this.nulls != null)
            {
                sb.Append("nulls: " + this.nulls + " ");
            }

            if (this.converter != null)
            {
                sb.Append("converter: " + this.converter + " ");
            }

            if (this.equalityTest != null)
            {
                sb.Append("equalityTest: " + this.equalityTest + " ");
            }

            if (this.equalityTest != null)
            {
                sb.Append("custom: " + this.custom);
            }

            return sb.ToString();
        }

        #region SMARTTAG

        /// <summary>
        /// The underscore members forward to the typed accessors. Their setters cast IMdValue to
        /// MdValue, so any other IMdValue implementation throws.
        /// </summary>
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

        public virtual IMdValue _getJdbcType()
        {
            return this.getJdbcType();
        }

        public virtual void _setJdbcType(IMdValue v)
        {
            this.setJdbcType((MdValue)v);
        }

        /// <summary>
        /// Builds a typeMapping element in the parent's namespace. CLRType is always written;
        /// ADOType, SQLType, Length, Scale and Nulls are written only when overridden. The
        /// database, equality test, converter and enabled are not written.
        /// </summary>
        public virtual void write(XmlNode parentNode)
        {
            var document = parentNode.OwnerDocument;
            var ns = parentNode.NamespaceURI;
            var node = document.CreateElement("typeMapping", ns);

            // Everything from the first comma on is cut from the stored field itself, not only
            // from the output: "System.Int32, mscorlib" becomes "System.Int32".
            if (this.javaType.IndexOf(",") > -1)
            {
                this.javaType = this.javaType.Substring(0, this.javaType.IndexOf(","));
            }

            var child = document.CreateElement("CLRType", ns);

            child.AppendChild(document.CreateTextNode(this.javaType));
            node.AppendChild(child);

            if (this.jdbcType != null)
            {
                child = document.CreateElement("ADOType", ns);
                child.AppendChild(document.CreateTextNode(this.jdbcType));
                node.AppendChild(child);
            }

            if (this.sqlType != null)
            {
                child = document.CreateElement("SQLType", ns);
                child.AppendChild(document.CreateTextNode(this.sqlType));
                node.AppendChild(child);
            }

            if (this.length != null)
            {
                child = document.CreateElement("Length", ns);
                child.AppendChild(document.CreateTextNode(this.length));
                node.AppendChild(child);
            }

            if (this.scale != null)
            {
                child = document.CreateElement("Scale", ns);
                child.AppendChild(document.CreateTextNode(this.scale));
                node.AppendChild(child);
            }

            if (this.nulls != null)
            {
                child = document.CreateElement("Nulls", ns);
                child.AppendChild(document.CreateTextNode(this.nulls));
                node.AppendChild(child);
            }

            // The element is attached only after all its children are in place.
            parentNode.AppendChild(node);
        }

        #endregion
    }
}
