/*
 * Holds two lookup tables keyed by lowercase database type name, plus the name rule for identity
 * classes. dbAdoTypeMapping maps a type name to an OpenAccessType. clrTypeMapping maps the same
 * names to CLR types; a key with a leading '?' gives the nullable form. The static constructor
 * fills both dictionaries once, before first use of the class. GetIdentityClassTypeName builds the
 * identity class name from a persistent type's name and namespace, joined with '.' and '+'.
 */
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Provides the CLR and DB type mapping rules for the Telerik OpenAccessORM metadata model.
    /// </summary>
    public sealed class OpenAccessMetadataRules
    {
        #region Constants

        /// <summary>
        /// The pieces used to build identity class names and the nullable keys of clrTypeMapping.
        /// </summary>
        private const string Id = "ID";
        private const char Plus = '+';
        private const char Dot = '.';
        private const char QuestionMark = '?';

        #endregion

        #region Public Static Fields

        /// <summary>
        /// Public so other code can quote names or default to the "dbo" schema through the same
        /// constants.
        /// </summary>
        public const string Delim = "'";
        public const string Dbo = "dbo";

        #endregion

        #region Unchanged

        /// <summary>
        /// Type names outside the SQL Server set, such as mediumint, longtext, year, enum and set.
        /// Both dictionaries contain all of them.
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

        #endregion

        #region MS SQL

        /// <summary>
        /// Public so callers can compare a column's type name against this key directly.
        /// </summary>
        public const string Uniqueidentifier = "uniqueidentifier";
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
        /// <summary>
        /// The "(max)" forms are separate keys, so a lookup must use the whole string, for example
        /// "nvarchar(max)" rather than "nvarchar".
        /// </summary>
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
        /// Public like Uniqueidentifier. Both dictionaries treat it as a 64-bit integer, not a
        /// date.
        /// </summary>
        public const string Timestamp = "timestamp";
        private const string Numeric = "numeric";
        /// <summary>
        /// The key is "variant", so lookups must use this exact text.
        /// </summary>
        private const string SqlVariant = "variant";
        #endregion

        #region Static Fields

        /// <summary>
        /// Maps a type name to its OpenAccess column type. It has no '?' keys, and the keys use the
        /// default case-sensitive comparison.
        /// </summary>
        private static readonly Dictionary<string, OpenAccessType> dbAdoTypeMapping;
        /// <summary>
        /// Maps a type name to a CLR type. For each key whose CLR type is a value type there is
        /// also a '?'-prefixed key for the nullable form.
        /// </summary>
        private static readonly Dictionary<string, Type> clrTypeMapping;

        #endregion

        #region Methods

        /// <summary>
        /// The '+' separates a nested type in CLR type names, so the result names a nested ID
        /// class. Example: name "Order", nameSpace "Shop" gives "Shop.Order+ID"; with a null or
        /// empty namespace it gives "Order+ID".
        /// </summary>
        public static string GetIdentityClassTypeName(string name, string nameSpace)
        {
            if (!string.IsNullOrEmpty(nameSpace))
            {
                return nameSpace + Dot + name + Plus + Id;
            }
            return name + Plus + Id;
        }

        #endregion

        #region Initializations

        /// <summary>
        /// Dictionary.Add throws on a repeated key. Inside a static constructor that surfaces as a
        /// TypeInitializationException on first use of the class, so any new entry needs a key not
        /// already present.
        /// </summary>
        static OpenAccessMetadataRules()
        {
            dbAdoTypeMapping = new Dictionary<string, OpenAccessType>();
            dbAdoTypeMapping.Add(Blob, OpenAccessType.LongVarBinary);
            dbAdoTypeMapping.Add(Bool, OpenAccessType.Boolean);
            dbAdoTypeMapping.Add(Double, OpenAccessType.Double);
            // Enum and set values are stored as character data, as Char.
            dbAdoTypeMapping.Add(Enum, OpenAccessType.Char);
            dbAdoTypeMapping.Add(LongBlob, OpenAccessType.LongVarBinary);
            dbAdoTypeMapping.Add(LongText, OpenAccessType.LongVarChar);
            dbAdoTypeMapping.Add(MediumBlob, OpenAccessType.LongVarBinary);
            dbAdoTypeMapping.Add(MediumInt, OpenAccessType.Integer);
            dbAdoTypeMapping.Add(MediumText, OpenAccessType.LongVarChar);
            dbAdoTypeMapping.Add(Set, OpenAccessType.Char);
            // Tinyblob maps to Binary, while blob, mediumblob and longblob map to LongVarBinary.
            dbAdoTypeMapping.Add(TinyBlob, OpenAccessType.Binary);
            dbAdoTypeMapping.Add(TinyText, OpenAccessType.VarChar);
            dbAdoTypeMapping.Add(UBigInt, OpenAccessType.BigInt);
            dbAdoTypeMapping.Add(Uint, OpenAccessType.Integer);
            dbAdoTypeMapping.Add(UMediumInt, OpenAccessType.Integer);
            dbAdoTypeMapping.Add(USmallInt, OpenAccessType.SmallInt);
            dbAdoTypeMapping.Add(UTinyInt, OpenAccessType.TinyInt);
            // Year maps to Date here but to short in clrTypeMapping.
            dbAdoTypeMapping.Add(Year, OpenAccessType.Date);
            dbAdoTypeMapping.Add(Tinyint, OpenAccessType.TinyInt);
            dbAdoTypeMapping.Add(Smallint, OpenAccessType.SmallInt);
            dbAdoTypeMapping.Add(Uniqueidentifier, OpenAccessType.Guid);
            dbAdoTypeMapping.Add(Bit, OpenAccessType.Bit);
            dbAdoTypeMapping.Add(Int, OpenAccessType.Integer);
            dbAdoTypeMapping.Add(Nvarchar, OpenAccessType.VarChar);
            dbAdoTypeMapping.Add(Varchar, OpenAccessType.VarChar);
            dbAdoTypeMapping.Add(Date, OpenAccessType.Date);
            dbAdoTypeMapping.Add(Time, OpenAccessType.Time);
            // Datetime2, datetimeoffset, datetime and smalldatetime all map to TimeStamp.
            dbAdoTypeMapping.Add(Datetime2, OpenAccessType.TimeStamp);
            dbAdoTypeMapping.Add(Datetimeoffset, OpenAccessType.TimeStamp);
            dbAdoTypeMapping.Add(Bigint, OpenAccessType.BigInt);
            // Timestamp maps to BigInt, matching its long CLR type.
            dbAdoTypeMapping.Add(Timestamp, OpenAccessType.BigInt);
            dbAdoTypeMapping.Add(Float, OpenAccessType.Double);
            dbAdoTypeMapping.Add(Decimal, OpenAccessType.Decimal);
            dbAdoTypeMapping.Add(Money, OpenAccessType.Decimal);
            dbAdoTypeMapping.Add(Smallmoney, OpenAccessType.Decimal);
            dbAdoTypeMapping.Add(Real, OpenAccessType.Real);
            dbAdoTypeMapping.Add(Char, OpenAccessType.Char);
            dbAdoTypeMapping.Add(NvarcharMax, OpenAccessType.LongVarChar);
            dbAdoTypeMapping.Add(VarcharMax, OpenAccessType.LongVarChar);
            dbAdoTypeMapping.Add(Text, OpenAccessType.LongVarChar);
            dbAdoTypeMapping.Add(Xml, OpenAccessType.LongVarChar);
            // Ntext maps to Clob, while text, xml and the "(max)" character types map to
            // LongVarChar.
            dbAdoTypeMapping.Add(Ntext, OpenAccessType.Clob);
            dbAdoTypeMapping.Add(Nchar, OpenAccessType.Char);
            dbAdoTypeMapping.Add(Binary, OpenAccessType.Binary);
            dbAdoTypeMapping.Add(Image, OpenAccessType.LongVarBinary);
            dbAdoTypeMapping.Add(VarbinaryMax, OpenAccessType.LongVarBinary);
            dbAdoTypeMapping.Add(Varbinary, OpenAccessType.VarBinary);
            dbAdoTypeMapping.Add(Datetime, OpenAccessType.TimeStamp);
            dbAdoTypeMapping.Add(Smalldatetime, OpenAccessType.TimeStamp);
            dbAdoTypeMapping.Add(Numeric, OpenAccessType.Decimal);
            // Variant falls back to Other; its CLR type is object.
            dbAdoTypeMapping.Add(SqlVariant, OpenAccessType.Other);

            // Value types have a plain key and a '?'-prefixed key. Reference types (string,
            // byte[], object) have only the plain key.
            clrTypeMapping = new Dictionary<string, Type>();
            clrTypeMapping.Add(Blob, typeof(byte[]));
            clrTypeMapping.Add(Bool, typeof(bool));
            // A char plus a string gives a string, so this key is "?bool".
            clrTypeMapping.Add(QuestionMark + Bool, typeof(bool?));
            clrTypeMapping.Add(Double, typeof(double));
            clrTypeMapping.Add(QuestionMark + Double, typeof(double?));
            // Enum and set columns become strings in the CLR, matching their Char database
            // mapping.
            clrTypeMapping.Add(Enum, typeof(string));
            clrTypeMapping.Add(LongBlob, typeof(byte[]));
            clrTypeMapping.Add(LongText, typeof(string));
            clrTypeMapping.Add(MediumBlob, typeof(byte[]));
            clrTypeMapping.Add(MediumInt, typeof(int));
            clrTypeMapping.Add(QuestionMark + MediumInt, typeof(int?));
            clrTypeMapping.Add(MediumText, typeof(string));
            clrTypeMapping.Add(Set, typeof(string));
            clrTypeMapping.Add(TinyBlob, typeof(byte[]));
            clrTypeMapping.Add(TinyText, typeof(string));
            clrTypeMapping.Add(UBigInt, typeof(ulong));
            clrTypeMapping.Add(QuestionMark + UBigInt, typeof(ulong?));
            clrTypeMapping.Add(Uint, typeof(uint));
            clrTypeMapping.Add(QuestionMark + Uint, typeof(uint?));
            clrTypeMapping.Add(UMediumInt, typeof(uint));
            clrTypeMapping.Add(QuestionMark + UMediumInt, typeof(uint?));
            clrTypeMapping.Add(USmallInt, typeof(ushort));
            clrTypeMapping.Add(QuestionMark + USmallInt, typeof(ushort?));
            clrTypeMapping.Add(UTinyInt, typeof(byte));
            clrTypeMapping.Add(QuestionMark + UTinyInt, typeof(byte?));
            // Year becomes short, and nullable short for "?year".
            clrTypeMapping.Add(Year, typeof(short));
            clrTypeMapping.Add(QuestionMark + Year, typeof(short?));
            // Uniqueidentifier is the only key mapped to Guid.
            clrTypeMapping.Add(QuestionMark + Uniqueidentifier, typeof(Guid?));
            clrTypeMapping.Add(Uniqueidentifier, typeof(Guid));
            clrTypeMapping.Add(QuestionMark + Bit, typeof(bool?));
            clrTypeMapping.Add(Bit, typeof(bool));
            clrTypeMapping.Add(QuestionMark + Tinyint, typeof(byte?));
            clrTypeMapping.Add(Tinyint, typeof(byte));
            clrTypeMapping.Add(QuestionMark + Smallint, typeof(short?));
            clrTypeMapping.Add(Smallint, typeof(short));
            clrTypeMapping.Add(QuestionMark + Int, typeof(int?));
            clrTypeMapping.Add(Int, typeof(int));
            clrTypeMapping.Add(Nvarchar, typeof(string));
            clrTypeMapping.Add(Char, typeof(string));
            clrTypeMapping.Add(Date, typeof(DateTime));
            clrTypeMapping.Add(QuestionMark + Date, typeof(DateTime?));
            clrTypeMapping.Add(Datetime2, typeof(DateTime));
            clrTypeMapping.Add(QuestionMark + Datetime2, typeof(DateTime?));
            clrTypeMapping.Add(Datetimeoffset, typeof(DateTimeOffset));
            clrTypeMapping.Add(QuestionMark + Datetimeoffset, typeof(DateTimeOffset?));
            clrTypeMapping.Add(Nchar, typeof(string));
            clrTypeMapping.Add(Ntext, typeof(string));
            clrTypeMapping.Add(NvarcharMax, typeof(string));
            clrTypeMapping.Add(Text, typeof(string));
            // Time maps to DateTime rather than TimeSpan, nullable under "?time".
            clrTypeMapping.Add(Time, typeof(DateTime));
            clrTypeMapping.Add(QuestionMark + Time, typeof(DateTime?));
            clrTypeMapping.Add(Varchar, typeof(string));
            clrTypeMapping.Add(VarcharMax, typeof(string));
            clrTypeMapping.Add(Xml, typeof(string));
            clrTypeMapping.Add(QuestionMark + Bigint, typeof(long?));
            clrTypeMapping.Add(Bigint, typeof(long));
            // Timestamp becomes long, the same as bigint.
            clrTypeMapping.Add(Timestamp, typeof(long));
            clrTypeMapping.Add(QuestionMark + Timestamp, typeof(long?));
            clrTypeMapping.Add(Binary, typeof(byte[]));
            clrTypeMapping.Add(Image, typeof(byte[]));
            clrTypeMapping.Add(Varbinary, typeof(byte[]));
            clrTypeMapping.Add(VarbinaryMax, typeof(byte[]));
            clrTypeMapping.Add(QuestionMark + Datetime, typeof(DateTime?));
            clrTypeMapping.Add(Datetime, typeof(DateTime));
            clrTypeMapping.Add(QuestionMark + Smalldatetime, typeof(DateTime?));
            clrTypeMapping.Add(Smalldatetime, typeof(DateTime));
            clrTypeMapping.Add(QuestionMark + Float, typeof(double?));
            clrTypeMapping.Add(Float, typeof(double));
            clrTypeMapping.Add(QuestionMark + Money, typeof(decimal?));
            clrTypeMapping.Add(QuestionMark + Smallmoney, typeof(decimal?));
            clrTypeMapping.Add(QuestionMark + Decimal, typeof(decimal?));
            clrTypeMapping.Add(QuestionMark + Numeric, typeof(decimal?));
            clrTypeMapping.Add(Money, typeof(decimal));
            clrTypeMapping.Add(Smallmoney, typeof(decimal));
            clrTypeMapping.Add(Decimal, typeof(decimal));
            clrTypeMapping.Add(Numeric, typeof(decimal));
            clrTypeMapping.Add(QuestionMark + Real, typeof(float?));
            clrTypeMapping.Add(Real, typeof(float));
            // Variant gets object, so it has no '?' entry.
            clrTypeMapping.Add(SqlVariant, typeof(object));
        }
        #endregion
    }
}
