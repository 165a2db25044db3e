/*
 * Converts database column type names into Telerik Data Access OpenAccessType values and CLR
 * types, and answers lookups and formatting questions about a MetadataContainer. The conversions
 * rely on two dictionaries filled once in the constructor. One maps a lowercase type name to an
 * OpenAccessType, and the other maps a type name, with '?' in front for a nullable column, to a
 * CLR type. The static Instance property hands out a shared object that is created lazily and can
 * be replaced. The other methods apply fixed rules for the dbo schema, rowversion, predefined
 * lengths and scales, and single-match searches.
 */
namespace Telerik.OpenAccess.Converters.Common.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Metadata.Relational;

    public class OpenAccessMetadataService : IOpenAccessMetadataService
    {
        private const string ID = "ID";

        private const char Plus = '+';

        private const char Dot = '.';

        private const char QuestionMark = '?';

        /// <summary>
        /// The quote character that FormatTableName wraps around each part of a name.
        /// </summary>
        public const string Delim = "'";

        /// <summary>
        /// The schema that FormatTableName and IsSchemaPredefined drop, matched in any letter case.
        /// </summary>
        public const string Dbo = "dbo";

        /// <summary>
        /// These are keys for both maps. They are all lowercase because ConvertDbTypeToAdoType
        /// lowercases its input before the lookup. This first group runs from blob through year.
        /// </summary>
        private const string Blob = "blob";

        private const string Bool = "bool";

        private const string Double = "double";

        private const string Enum = "enum";

        private const string LongBlob = "longblob";

        private const string LongText = "longtext";

        private const string MediumBlob = "mediumblob";

        private const string MediumInt = "mediumint";

        private const string MediumText = "mediumtext";

        private const string Set = "set";

        private const string TinyBlob = "tinyblob";

        private const string TinyText = "tinytext";

        private const string UBigInt = "ubigint";

        private const string Uint = "uint";

        private const string UMediumInt = "umediumint";

        private const string USmallInt = "usmallint";

        private const string UTinyInt = "utinyint";

        private const string Year = "year";

        public const string Uniqueidentifier = "uniqueidentifier";

        /// <summary>
        /// This second group holds SQL Server style names; the (max) forms are separate keys from
        /// their sized counterparts.
        /// </summary>
        private const string Bit = "bit";

        private const string Tinyint = "tinyint";

        private const string Smallint = "smallint";

        private const string Int = "int";

        private const string Nvarchar = "nvarchar";

        private const string Varchar = "varchar";

        private const string Date = "date";

        private const string Time = "time";

        private const string Datetime2 = "datetime2";

        private const string Datetimeoffset = "datetimeoffset";

        private const string Bigint = "bigint";

        private const string Float = "float";

        private const string Decimal = "decimal";

        private const string Money = "money";

        private const string Smallmoney = "smallmoney";

        private const string Real = "real";

        private const string Char = "char";

        private const string NvarcharMax = "nvarchar(max)";

        private const string VarcharMax = "varchar(max)";

        private const string Text = "text";

        private const string Xml = "xml";

        private const string Ntext = "ntext";

        private const string Nchar = "nchar";

        private const string Binary = "binary";

        private const string Image = "image";

        private const string VarbinaryMax = "varbinary(max)";

        private const string Varbinary = "varbinary";

        private const string Datetime = "datetime";

        private const string Smalldatetime = "smalldatetime";

        /// <summary>
        /// Also the replacement name that IsDbTypePredefined returns for rowversion.
        /// </summary>
        public const string Timestamp = "timestamp";

        private const string Numeric = "numeric";

        /// <summary>
        /// The variant key; both maps and IsLengthPredefined match this exact text.
        /// </summary>
        private const string SqlVariant = "variant";

        /// <summary>
        /// ConstructAssocationName joins four parts with underscores using this format.
        /// </summary>
        public const string AssociationFormatName = "{0}_{1}_{2}_{3}";

        /// <summary>
        /// Read only by ConvertDbTypeToAdoType.
        /// </summary>
        private readonly Dictionary<string, OpenAccessType> dbAdoTypeMapping;

        /// <summary>
        /// Every value-type entry has both a plain key and a '?' key that maps to its Nullable
        /// form. String, byte array and object entries have only the plain key.
        /// </summary>
        private readonly Dictionary<string, Type> clrTypeMapping;

        /// <summary>
        /// Null until Instance is first read, or after it is set to null.
        /// </summary>
        private static IOpenAccessMetadataService instance;

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each name can be added only once per map.
        /// </summary>
        protected OpenAccessMetadataService()
        {
            this.dbAdoTypeMapping = new Dictionary<string, OpenAccessType>();
            // Unsigned names map to the same OpenAccessType as their signed counterparts, and enum
            // and set become Char.
            this.dbAdoTypeMapping.Add(Blob, OpenAccessType.LongVarBinary);
            this.dbAdoTypeMapping.Add(Bool, OpenAccessType.Boolean);
            this.dbAdoTypeMapping.Add(Double, OpenAccessType.Double);
            this.dbAdoTypeMapping.Add(Enum, OpenAccessType.Char);
            this.dbAdoTypeMapping.Add(LongBlob, OpenAccessType.LongVarBinary);
            this.dbAdoTypeMapping.Add(LongText, OpenAccessType.LongVarChar);
            this.dbAdoTypeMapping.Add(MediumBlob, OpenAccessType.LongVarBinary);
            this.dbAdoTypeMapping.Add(MediumInt, OpenAccessType.Integer);
            this.dbAdoTypeMapping.Add(MediumText, OpenAccessType.LongVarChar);
            this.dbAdoTypeMapping.Add(Set, OpenAccessType.Char);
            this.dbAdoTypeMapping.Add(TinyBlob, OpenAccessType.Binary);
            this.dbAdoTypeMapping.Add(TinyText, OpenAccessType.VarChar);
            this.dbAdoTypeMapping.Add(UBigInt, OpenAccessType.BigInt);
            this.dbAdoTypeMapping.Add(Uint, OpenAccessType.Integer);
            this.dbAdoTypeMapping.Add(UMediumInt, OpenAccessType.Integer);
            this.dbAdoTypeMapping.Add(USmallInt, OpenAccessType.SmallInt);
            this.dbAdoTypeMapping.Add(UTinyInt, OpenAccessType.TinyInt);
            this.dbAdoTypeMapping.Add(Year, OpenAccessType.Date);

            this.dbAdoTypeMapping.Add(Tinyint, OpenAccessType.TinyInt);
            this.dbAdoTypeMapping.Add(Smallint, OpenAccessType.SmallInt);
            this.dbAdoTypeMapping.Add(Uniqueidentifier, OpenAccessType.Guid);
            this.dbAdoTypeMapping.Add(Bit, OpenAccessType.Bit);
            this.dbAdoTypeMapping.Add(Int, OpenAccessType.Integer);
            this.dbAdoTypeMapping.Add(Nvarchar, OpenAccessType.VarChar);
            this.dbAdoTypeMapping.Add(Varchar, OpenAccessType.VarChar);
            this.dbAdoTypeMapping.Add(Date, OpenAccessType.Date);
            this.dbAdoTypeMapping.Add(Time, OpenAccessType.Time);
            this.dbAdoTypeMapping.Add(Datetime2, OpenAccessType.DateTime);
            this.dbAdoTypeMapping.Add(Datetimeoffset, OpenAccessType.DateTime);
            this.dbAdoTypeMapping.Add(Bigint, OpenAccessType.BigInt);
            // Maps to BigInt, which is also where a rowversion column ends up once
            // IsDbTypePredefined has renamed it.
            this.dbAdoTypeMapping.Add(Timestamp, OpenAccessType.BigInt);
            this.dbAdoTypeMapping.Add(Float, OpenAccessType.Double);
            this.dbAdoTypeMapping.Add(Decimal, OpenAccessType.Decimal);
            this.dbAdoTypeMapping.Add(Money, OpenAccessType.Decimal);
            this.dbAdoTypeMapping.Add(Smallmoney, OpenAccessType.Decimal);
            this.dbAdoTypeMapping.Add(Real, OpenAccessType.Real);
            this.dbAdoTypeMapping.Add(Char, OpenAccessType.Char);
            this.dbAdoTypeMapping.Add(NvarcharMax, OpenAccessType.LongVarChar);
            this.dbAdoTypeMapping.Add(VarcharMax, OpenAccessType.LongVarChar);
            this.dbAdoTypeMapping.Add(Text, OpenAccessType.LongVarChar);
            this.dbAdoTypeMapping.Add(Xml, OpenAccessType.LongVarChar);
            this.dbAdoTypeMapping.Add(Ntext, OpenAccessType.Clob);
            this.dbAdoTypeMapping.Add(Nchar, OpenAccessType.Char);
            this.dbAdoTypeMapping.Add(Binary, OpenAccessType.Binary);
            this.dbAdoTypeMapping.Add(Image, OpenAccessType.LongVarBinary);
            this.dbAdoTypeMapping.Add(VarbinaryMax, OpenAccessType.LongVarBinary);
            this.dbAdoTypeMapping.Add(Varbinary, OpenAccessType.VarBinary);
            this.dbAdoTypeMapping.Add(Datetime, OpenAccessType.DateTime);
            this.dbAdoTypeMapping.Add(Smalldatetime, OpenAccessType.DateTime);
            this.dbAdoTypeMapping.Add(Numeric, OpenAccessType.Decimal);

            this.dbAdoTypeMapping.Add(SqlVariant, OpenAccessType.Other);

            this.clrTypeMapping = new Dictionary<string, Type>();
            this.clrTypeMapping.Add(Blob, typeof(byte[]));
            this.clrTypeMapping.Add(Bool, typeof(bool));
            this.clrTypeMapping.Add(QuestionMark + Bool, typeof(bool?));
            this.clrTypeMapping.Add(Double, typeof(double));
            this.clrTypeMapping.Add(QuestionMark + Double, typeof(double?));
            this.clrTypeMapping.Add(Enum, typeof(string));

            this.clrTypeMapping.Add(LongBlob, typeof(byte[]));
            this.clrTypeMapping.Add(LongText, typeof(string));
            this.clrTypeMapping.Add(MediumBlob, typeof(byte[]));
            this.clrTypeMapping.Add(MediumInt, typeof(int));
            this.clrTypeMapping.Add(QuestionMark + MediumInt, typeof(int?));
            this.clrTypeMapping.Add(MediumText, typeof(string));
            this.clrTypeMapping.Add(Set, typeof(string));
            this.clrTypeMapping.Add(TinyBlob, typeof(byte[]));
            this.clrTypeMapping.Add(TinyText, typeof(string));
            this.clrTypeMapping.Add(UBigInt, typeof(ulong));
            this.clrTypeMapping.Add(QuestionMark + UBigInt, typeof(ulong?));
            this.clrTypeMapping.Add(Uint, typeof(uint));
            this.clrTypeMapping.Add(QuestionMark + Uint, typeof(uint?));
            this.clrTypeMapping.Add(UMediumInt, typeof(uint));
            this.clrTypeMapping.Add(QuestionMark + UMediumInt, typeof(uint?));
            this.clrTypeMapping.Add(USmallInt, typeof(ushort));
            this.clrTypeMapping.Add(QuestionMark + USmallInt, typeof(ushort?));
            this.clrTypeMapping.Add(UTinyInt, typeof(byte));
            this.clrTypeMapping.Add(QuestionMark + UTinyInt, typeof(byte?));
            // Here year becomes short, while the ADO map gives it Date.
            this.clrTypeMapping.Add(Year, typeof(short));
            this.clrTypeMapping.Add(QuestionMark + Year, typeof(short?));

            this.clrTypeMapping.Add(QuestionMark + Uniqueidentifier, typeof(Guid?));
            this.clrTypeMapping.Add(Uniqueidentifier, typeof(Guid));
            this.clrTypeMapping.Add(QuestionMark + Bit, typeof(bool?));
            this.clrTypeMapping.Add(Bit, typeof(bool));
            this.clrTypeMapping.Add(QuestionMark + Tinyint, typeof(byte?));
            this.clrTypeMapping.Add(Tinyint, typeof(byte));
            this.clrTypeMapping.Add(QuestionMark + Smallint, typeof(short?));
            this.clrTypeMapping.Add(Smallint, typeof(short));
            this.clrTypeMapping.Add(QuestionMark + Int, typeof(int?));
            this.clrTypeMapping.Add(Int, typeof(int));
            this.clrTypeMapping.Add(Nvarchar, typeof(string));
            this.clrTypeMapping.Add(Char, typeof(string));
            this.clrTypeMapping.Add(Date, typeof(DateTime));
            this.clrTypeMapping.Add(QuestionMark + Date, typeof(DateTime?));
            this.clrTypeMapping.Add(Datetime2, typeof(DateTime));
            this.clrTypeMapping.Add(QuestionMark + Datetime2, typeof(DateTime?));
            this.clrTypeMapping.Add(Datetimeoffset, typeof(DateTimeOffset));
            this.clrTypeMapping.Add(QuestionMark + Datetimeoffset, typeof(DateTimeOffset?));

            this.clrTypeMapping.Add(Nchar, typeof(string));
            this.clrTypeMapping.Add(Ntext, typeof(string));
            this.clrTypeMapping.Add(NvarcharMax, typeof(string));
            this.clrTypeMapping.Add(Text, typeof(string));
            // time maps to DateTime, not TimeSpan.
            this.clrTypeMapping.Add(Time, typeof(DateTime));
            this.clrTypeMapping.Add(QuestionMark + Time, typeof(DateTime?));
            this.clrTypeMapping.Add(Varchar, typeof(string));
            this.clrTypeMapping.Add(VarcharMax, typeof(string));
            this.clrTypeMapping.Add(Xml, typeof(string));

            this.clrTypeMapping.Add(QuestionMark + Bigint, typeof(long?));
            this.clrTypeMapping.Add(Bigint, typeof(long));
            this.clrTypeMapping.Add(Timestamp, typeof(long));
            this.clrTypeMapping.Add(QuestionMark + Timestamp, typeof(long?));

            this.clrTypeMapping.Add(Binary, typeof(byte[]));
            this.clrTypeMapping.Add(Image, typeof(byte[]));
            this.clrTypeMapping.Add(Varbinary, typeof(byte[]));
            this.clrTypeMapping.Add(VarbinaryMax, typeof(byte[]));

            this.clrTypeMapping.Add(QuestionMark + Datetime, typeof(DateTime?));
            this.clrTypeMapping.Add(Datetime, typeof(DateTime));
            this.clrTypeMapping.Add(QuestionMark + Smalldatetime, typeof(DateTime?));
            this.clrTypeMapping.Add(Smalldatetime, typeof(DateTime));
            this.clrTypeMapping.Add(QuestionMark + Float, typeof(double?));
            this.clrTypeMapping.Add(Float, typeof(double));

            this.clrTypeMapping.Add(QuestionMark + Money, typeof(decimal?));
            this.clrTypeMapping.Add(QuestionMark + Smallmoney, typeof(decimal?));
            this.clrTypeMapping.Add(QuestionMark + Decimal, typeof(decimal?));
            this.clrTypeMapping.Add(QuestionMark + Numeric, typeof(decimal?));
            this.clrTypeMapping.Add(Money, typeof(decimal));
            this.clrTypeMapping.Add(Smallmoney, typeof(decimal));
            this.clrTypeMapping.Add(Decimal, typeof(decimal));
            this.clrTypeMapping.Add(Numeric, typeof(decimal));

            this.clrTypeMapping.Add(QuestionMark + Real, typeof(float?));
            this.clrTypeMapping.Add(Real, typeof(float));

            // A nullable variant column has no '?' key, so ConvertToOAClrType falls back to this
            // plain entry.
            this.clrTypeMapping.Add(SqlVariant, typeof(object));
        }

        /// <summary>
        /// The getter builds the default service when none is set. The setter replaces the shared
        /// object for all later callers, and setting it to null makes the next get build a fresh
        /// default.
        /// </summary>
        public static IOpenAccessMetadataService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OpenAccessMetadataService();
                }

                return instance;
            }

            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Scans every table and compares FullName with ==, which is exact and case-sensitive.
        /// Returns null when no table matches and throws InvalidOperationException when two or more
        /// do, so callers get at most one table.
        /// </summary>
        public MetaTable GetTableByFullName(MetadataContainer metadataContainer, string fullName)
        {
            if (metadataContainer == null)
            {
                throw new ArgumentNullException("metadataContainer", "Cannot be null.");
            }

            List<MetaTable> tables = new List<MetaTable>();
            foreach (MetaTable table in metadataContainer.Tables)
            {
                if (table.FullName == fullName)
                {
                    tables.Add(table);
                }
            }

            if (tables.Count > 1)
            {
                throw new InvalidOperationException(string.Format("More than one table with name '{0}' is found in the Telerik Data Access MetadataContainer.", fullName));
            }

            return tables.FirstOrDefault();
        }

        /// <summary>
        /// Applies the same rule as GetTableByFullName, but to views.
        /// </summary>
        public MetaView GetViewByFullName(MetadataContainer metadataContainer, string fullName)
        {
            if (metadataContainer == null)
            {
                throw new ArgumentNullException("metadataContainer", "Cannot be null.");
            }

            List<MetaView> views = new List<MetaView>();
            foreach (MetaView view in metadataContainer.Views)
            {
                if (view.FullName == fullName)
                {
                    views.Add(view);
                }
            }

            if (views.Count > 1)
            {
                throw new InvalidOperationException(string.Format("More than one view with name '{0}' is found in the Telerik Data Access MetadataContainer.", fullName));
            }

            return views.FirstOrDefault();
        }

        /// <summary>
        /// Despite the Try prefix, this throws on a null table and on duplicate column names. It
        /// returns null only when no column matches; name comparison is exact and case-sensitive.
        /// </summary>
        public MetaColumn TryGetColumnByName(MetaTable metaTable, string columnName)
        {
            if (metaTable == null)
            {
                throw new ArgumentNullException("metaTable", "Cannot be null.");
            }

            var columns = metaTable.Columns.Where(c => c.Name == columnName);
            if (columns.Count() > 1)
            {
                throw new InvalidOperationException(string.Format("Table '{0}' contains more than one column with name '{1}'", metaTable.Name, columnName));
            }

            return columns.FirstOrDefault();
        }

        /// <summary>
        /// For example, ("Order", "Orders", "Customer", "Customers") gives
        /// Order_Orders_Customer_Customers.
        /// </summary>
        public string ConstructAssocationName(string sourceName, string sourceMappedName, string targetName, string targetMappedName)
        {
            return string.Format(AssociationFormatName, sourceName, sourceMappedName, targetName, targetMappedName);
        }

        /// <summary>
        /// For example, ("Sales", "Orders") gives 'Sales'.'Orders', while ("DBO", "Orders") and
        /// ("", "Orders") give 'Orders'. schema must not be null, since ToLower is called on it.
        /// </summary>
        public string FormatTableName(string schema, string tableName)
        {
            string actualSchema = schema;
            if (schema.ToLower() == Dbo)
            {
                actualSchema = string.Empty;
            }

            string fullTableName = !string.IsNullOrEmpty(actualSchema) ? Delim + actualSchema + Delim + Dot + Delim + tableName + Delim : Delim + tableName + Delim;

            return fullTableName;
        }

        /// <summary>
        /// Uses the same dbo test as FormatTableName: dbo in any case returns true with newSchema
        /// empty, and any other schema returns false with newSchema unchanged.
        /// </summary>
        public bool IsSchemaPredefined(string schema, out string newSchema)
        {
            newSchema = schema;

            if (schema.ToLower() == Dbo)
            {
                newSchema = string.Empty;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only rowversion, in any case, is rewritten, to timestamp, which both maps treat as a
        /// 64-bit integer. Any other name comes back unchanged with false.
        /// </summary>
        public bool IsDbTypePredefined(string typeName, out string newType)
        {
            newType = typeName;

            if (typeName.ToLower() == "rowversion")
            {
                newType = Timestamp;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts a type whose simple Name equals one of the listed types. Because only Name is
        /// compared, Nullable&lt;int&gt; (Name Nullable`1) is rejected, as are bool, the unsigned
        /// types and DateTimeOffset.
        /// </summary>
        public bool IsPrimaryKeyAllowed(Type clrType)
        {
            if (clrType == null)
            {
                throw new ArgumentNullException("clrType ", "Cannot be null.");
            }

            if (clrType.Name != typeof(byte).Name &&
                clrType.Name != typeof(sbyte).Name &&
                clrType.Name != typeof(short).Name &&
                clrType.Name != typeof(int).Name &&
                clrType.Name != typeof(long).Name &&
                clrType.Name != typeof(float).Name &&
                clrType.Name != typeof(double).Name &&
                clrType.Name != typeof(string).Name &&
                clrType.Name != typeof(char).Name &&
                clrType.Name != typeof(Guid).Name &&
                clrType.Name != typeof(DateTime).Name &&
                clrType.Name != typeof(decimal).Name)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The name is lowercased before the lookup, so NVARCHAR and nvarchar both give VarChar.
        /// Any name not in the map, including rowversion unless it was renamed first, falls back to
        /// Char. typeName must not be null.
        /// </summary>
        public OpenAccessType ConvertDbTypeToAdoType(string typeName)
        {
            if (!this.dbAdoTypeMapping.ContainsKey(typeName.ToLower()))
            {
                return OpenAccessType.Char;
            }

            return this.dbAdoTypeMapping[typeName.ToLower()];
        }

        /// <summary>
        /// Fixed lengths by lowercase name: variant gives 8000; datetime2 and datetimeoffset give
        /// 7; image, ntext, varbinary(max), nvarchar(max) and xml give 0. Each of these returns
        /// true, and every other name returns false with length 0.
        /// </summary>
        public bool IsLengthPredefined(string typeName, out int length)
        {
            if (typeName == null)
            {
                throw new ArgumentNullException("typeName", "Cannot be null.");
            }

            length = 0;
            string lowerTypeName = typeName.ToLower();
            if (lowerTypeName == SqlVariant)
            {
                length = 8000;
                return true;
            }

            if (lowerTypeName == Datetime2 || lowerTypeName == Datetimeoffset)
            {
                length = 7;
                return true;
            }

            if (lowerTypeName == Image || lowerTypeName == Ntext || lowerTypeName == VarbinaryMax || lowerTypeName == NvarcharMax || lowerTypeName == Xml)
            {
                length = 0;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Always returns a non-null 0.
        /// </summary>
        public int? GetDefaultLength()
        {
            return 0;
        }

        public int? GetDefaultScale()
        {
            return 0;
        }

        /// <summary>
        /// money and smallmoney, in any case, return true with scale 0. Other names return false,
        /// also with scale 0. typeName must not be null.
        /// </summary>
        public bool IsScalePredefined(string typeName, out int scale)
        {
            scale = 0;

            string lowerTypeName = typeName.ToLower();
            if (lowerTypeName == Money || lowerTypeName == Smallmoney)
            {
                scale = 0;
                return true;
            }

            return false;
        }

        /// <summary>
        /// An exact, case-sensitive comparison against five names, so INT or numeric return false.
        /// </summary>
        public bool IsDBTypeNumeric(string dbType)
        {
            return dbType == Bigint || dbType == Decimal || dbType == Int || dbType == Smallint || dbType == Tinyint;
        }

        public Type ConvertToOAClrType(MetaColumn oaColumn, Type type)
        {
            if (oaColumn == null)
            {
                throw new ArgumentNullException("oaColumn");
            }

            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            // Works out whether type is Nullable<T>; for example, int? gives true and string gives
            // false.
            return this.ConvertToOAClrType(oaColumn, type, type.IsGenericType ? type.GetGenericTypeDefinition().Equals(typeof(Nullable<>)) : false);
        }

        public Type ConvertToOAClrType(MetaColumn oaColumn, Type type, bool isNullable)
        {
            // The result depends only on the column: the isNullable argument is replaced by the
            // column's IsNullable, which defaults to true when unset.
            isNullable = oaColumn.IsNullable.HasValue ? oaColumn.IsNullable.Value : true;

            if (oaColumn.IsPrimaryKey)
            {
                isNullable = false;
            }

            // Nullable columns look up '?' plus SqlType. SqlType is not lowercased here, so it
            // must match the lowercase keys exactly.
            var sqlType = isNullable ? QuestionMark + oaColumn.SqlType : oaColumn.SqlType;
            // A nullable int column gives the key ?int and so int?. A nullable nvarchar column has
            // no ?nvarchar key, so it falls back to nvarchar and string. A nullable unknown type
            // gives object.
            if (!this.clrTypeMapping.ContainsKey(sqlType) && isNullable)
            {
                if (!this.clrTypeMapping.ContainsKey(oaColumn.SqlType))
                {
                    return typeof(object);
                }

                return this.clrTypeMapping[oaColumn.SqlType];
            }

            // Reached for non-nullable columns and for nullable keys that exist; a non-nullable
            // type missing from the map makes the indexer throw KeyNotFoundException.
            return this.clrTypeMapping[sqlType];
        }
    }
}
