/*
 * Holds the lookup tables that turn Linq to SQL names into OpenAccess metadata: SQL type names to
 * OpenAccessType values and to CLR types, and modifier strings to access and inheritance
 * modifiers. The private constructor of the lazily created singleton fills every table once, and
 * afterwards they are only read. Type keys are the lowercased names that
 * DbTypeService.ParseExpression produces, and every lookup is case-sensitive. An unknown key falls
 * back to a fixed default instead of failing: Char, Public, Normal or object.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
    /// <summary>
    /// OpenAccess Utility that converts the database, type, member modifiers types to clr type and calculates the field and property name.
    /// </summary>
    public class OAUtility : IOAUtility
    {
        /// <summary>
        /// Prefix that marks the nullable variant of a CLR type key, as in "?int".
        /// </summary>
        private const char QuestionMark = '?';

        /// <summary>
        /// Typed as the interface, so a different IOAUtility can be installed through the setter.
        /// </summary>
        private static IOAUtility instance;
        /// <summary>
        /// Maps type names to ADO types, with several names sharing a target; for example, varchar
        /// and nvarchar both give NVarChar, and timestamp gives BigInt.
        /// </summary>
        private readonly Dictionary<string, OpenAccessType> dbAdoTypeMapping;
        /// <summary>
        /// Keys are the exact capitalized modifier words, so "public" in lower case is not found.
        /// </summary>
        private readonly Dictionary<string, MemberAccessModifier> accessModifierMapping;
        private readonly Dictionary<string, TypeAccessModifier> typeAccessModifierMapping;
        private readonly Dictionary<string, TypeInheritanceModifier> typeInheritanceModifierMapping;
        /// <summary>
        /// Plain keys give the non-nullable CLR type and "?"-prefixed keys give the
        /// Nullable&lt;T&gt; form. String, byte[] and object targets have only a plain key, which
        /// ConvertToOAClrType falls back to for nullable columns.
        /// </summary>
        private readonly Dictionary<string, System.Type> clrTypeMapping;

        /// <summary>
        /// The first read creates the default instance; assigning null makes the next read build a
        /// new one.
        /// </summary>
        public static IOAUtility Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OAUtility();
                }

                return instance;
            }

            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so a duplicate entry in any table below would
        /// make the first Instance read fail.
        /// </summary>
        private OAUtility()
        {
            this.dbAdoTypeMapping = new Dictionary<string, OpenAccessType>();
            this.dbAdoTypeMapping.Add(DbTypeService.Uniqueidentifier, OpenAccessType.UniqueIdentifier);
            this.dbAdoTypeMapping.Add(DbTypeService.Bit, OpenAccessType.Bit);
            this.dbAdoTypeMapping.Add(DbTypeService.Tinyint, OpenAccessType.TinyInt);
            this.dbAdoTypeMapping.Add(DbTypeService.Smallint, OpenAccessType.SmallInt);
            this.dbAdoTypeMapping.Add(DbTypeService.Int, OpenAccessType.Int);
            this.dbAdoTypeMapping.Add(DbTypeService.Nvarchar, OpenAccessType.NVarChar);
            this.dbAdoTypeMapping.Add(DbTypeService.Varchar, OpenAccessType.NVarChar);
            this.dbAdoTypeMapping.Add(DbTypeService.Date, OpenAccessType.Date);
            this.dbAdoTypeMapping.Add(DbTypeService.Time, OpenAccessType.Time);
            this.dbAdoTypeMapping.Add(DbTypeService.Datetime2, OpenAccessType.DateTime);
            this.dbAdoTypeMapping.Add(DbTypeService.Datetimeoffset, OpenAccessType.DateTime);
            this.dbAdoTypeMapping.Add(DbTypeService.Bigint, OpenAccessType.BigInt);
            // Timestamp becomes BigInt here and long in the CLR table; rowversion reaches this
            // entry because ParseExpression renames it to timestamp.
            this.dbAdoTypeMapping.Add(DbTypeService.Timestamp, OpenAccessType.BigInt);
            this.dbAdoTypeMapping.Add(DbTypeService.Float, OpenAccessType.Float);
            this.dbAdoTypeMapping.Add(DbTypeService.Decimal, OpenAccessType.Decimal);
            this.dbAdoTypeMapping.Add(DbTypeService.Money, OpenAccessType.Decimal);
            this.dbAdoTypeMapping.Add(DbTypeService.Smallmoney, OpenAccessType.Decimal);
            this.dbAdoTypeMapping.Add(DbTypeService.Real, OpenAccessType.Real);
            this.dbAdoTypeMapping.Add(DbTypeService.Char, OpenAccessType.Char);
            // These keys carry the "(max)" suffix because ParseExpression leaves the brackets on
            // max types. So "nvarchar(max)" maps to Text, while "nvarchar(50)" arrives as
            // "nvarchar" and maps to NVarChar.
            this.dbAdoTypeMapping.Add(DbTypeService.NvarcharMax, OpenAccessType.Text);
            this.dbAdoTypeMapping.Add(DbTypeService.VarcharMax, OpenAccessType.Text);
            this.dbAdoTypeMapping.Add(DbTypeService.Text, OpenAccessType.Text);
            this.dbAdoTypeMapping.Add(DbTypeService.Xml, OpenAccessType.Text);
            this.dbAdoTypeMapping.Add(DbTypeService.Ntext, OpenAccessType.NText);
            this.dbAdoTypeMapping.Add(DbTypeService.Nchar, OpenAccessType.Char);
            this.dbAdoTypeMapping.Add(DbTypeService.Binary, OpenAccessType.Binary);
            this.dbAdoTypeMapping.Add(DbTypeService.Image, OpenAccessType.Image);
            this.dbAdoTypeMapping.Add(DbTypeService.VarbinaryMax, OpenAccessType.Image);
            this.dbAdoTypeMapping.Add(DbTypeService.Varbinary, OpenAccessType.VarBinary);
            this.dbAdoTypeMapping.Add(DbTypeService.Datetime, OpenAccessType.DateTime);
            this.dbAdoTypeMapping.Add(DbTypeService.Smalldatetime, OpenAccessType.DateTime);
            this.dbAdoTypeMapping.Add(DbTypeService.Numeric, OpenAccessType.Decimal);
            // ParseExpression gives this same type name a fixed length of 8000.
            this.dbAdoTypeMapping.Add(DbTypeService.SqlVariant, OpenAccessType.Variant);
            
            this.accessModifierMapping = new Dictionary<string, MemberAccessModifier>();
            this.accessModifierMapping.Add("Public", MemberAccessModifier.Public);
            this.accessModifierMapping.Add("Protected", MemberAccessModifier.Protected);
            this.accessModifierMapping.Add("ProtectedInternal", MemberAccessModifier.ProtectedInternal);
            this.accessModifierMapping.Add("Internal", MemberAccessModifier.Internal);
            this.accessModifierMapping.Add("Private", MemberAccessModifier.Private);

            this.typeAccessModifierMapping = new Dictionary<string, TypeAccessModifier>();
            // Only Public and Internal exist for types; any other word, such as "Private", falls
            // back to Public in ConvertTypeAccessModifier.
            this.typeAccessModifierMapping.Add("Public", TypeAccessModifier.Public);
            this.typeAccessModifierMapping.Add("Internal", TypeAccessModifier.Internal);

            this.typeInheritanceModifierMapping = new Dictionary<string, TypeInheritanceModifier>();
            this.typeInheritanceModifierMapping.Add("Abstract", TypeInheritanceModifier.Abstract);
            this.typeInheritanceModifierMapping.Add("Sealed", TypeInheritanceModifier.Sealed);

            this.clrTypeMapping = new Dictionary<string, System.Type>();
            // Value types come in pairs: "?uniqueidentifier" gives Guid? and "uniqueidentifier"
            // gives Guid.
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Uniqueidentifier, typeof(Nullable<Guid>));
            this.clrTypeMapping.Add(DbTypeService.Uniqueidentifier, typeof(Guid));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Bit, typeof(Nullable<bool>));
            this.clrTypeMapping.Add(DbTypeService.Bit, typeof(bool));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Tinyint, typeof(Nullable<byte>));
            this.clrTypeMapping.Add(DbTypeService.Tinyint, typeof(byte));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Smallint, typeof(Nullable<short>));
            this.clrTypeMapping.Add(DbTypeService.Smallint, typeof(short));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Int, typeof(Nullable<int>));
            this.clrTypeMapping.Add(DbTypeService.Int, typeof(int));
            // Nvarchar, char, nchar and the text types all map to string, with no "?" variant.
            this.clrTypeMapping.Add(DbTypeService.Nvarchar, typeof(string));
            this.clrTypeMapping.Add(DbTypeService.Char, typeof(string));
            this.clrTypeMapping.Add(DbTypeService.Date, typeof(DateTime));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Date, typeof(Nullable<DateTime>));
            this.clrTypeMapping.Add(DbTypeService.Datetime2, typeof(DateTime));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Datetime2, typeof(Nullable<DateTime>));            
            this.clrTypeMapping.Add(DbTypeService.Datetimeoffset, typeof(DateTimeOffset));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Datetimeoffset, typeof(Nullable<DateTimeOffset>));
            this.clrTypeMapping.Add(DbTypeService.Nchar, typeof(string));
            this.clrTypeMapping.Add(DbTypeService.Ntext, typeof(string));
            this.clrTypeMapping.Add(DbTypeService.NvarcharMax, typeof(string));
            this.clrTypeMapping.Add(DbTypeService.Text, typeof(string));
            // Time maps to DateTime, not TimeSpan, in both its forms.
            this.clrTypeMapping.Add(DbTypeService.Time, typeof(DateTime));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Time, typeof(Nullable<DateTime>));
            this.clrTypeMapping.Add(DbTypeService.Varchar, typeof(string));
            this.clrTypeMapping.Add(DbTypeService.VarcharMax, typeof(string));
            this.clrTypeMapping.Add(DbTypeService.Xml, typeof(string));            
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Bigint, typeof(Nullable<long>));
            this.clrTypeMapping.Add(DbTypeService.Bigint, typeof(long));
            this.clrTypeMapping.Add(DbTypeService.Timestamp, typeof(long));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Timestamp, typeof(Nullable<long>));
            this.clrTypeMapping.Add(DbTypeService.Binary, typeof(byte[]));
            this.clrTypeMapping.Add(DbTypeService.Image, typeof(byte[]));
            this.clrTypeMapping.Add(DbTypeService.Varbinary, typeof(byte[]));
            this.clrTypeMapping.Add(DbTypeService.VarbinaryMax, typeof(byte[]));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Datetime, typeof(Nullable<DateTime>));
            this.clrTypeMapping.Add(DbTypeService.Datetime, typeof(DateTime));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Smalldatetime, typeof(Nullable<DateTime>));
            this.clrTypeMapping.Add(DbTypeService.Smalldatetime, typeof(DateTime));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Float, typeof(Nullable<double>));
            this.clrTypeMapping.Add(DbTypeService.Float, typeof(double));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Money, typeof(Nullable<decimal>));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Smallmoney, typeof(Nullable<decimal>));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Decimal, typeof(Nullable<decimal>));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Numeric, typeof(Nullable<decimal>));
            this.clrTypeMapping.Add(DbTypeService.Money, typeof(decimal));
            this.clrTypeMapping.Add(DbTypeService.Smallmoney, typeof(decimal));
            this.clrTypeMapping.Add(DbTypeService.Decimal, typeof(decimal));
            this.clrTypeMapping.Add(DbTypeService.Numeric, typeof(decimal));
            this.clrTypeMapping.Add(QuestionMark + DbTypeService.Real, typeof(Nullable<float>));
            this.clrTypeMapping.Add(DbTypeService.Real, typeof(float));
            // Variant maps to object and has no nullable key, so a nullable variant column also
            // resolves to object through the plain-key fallback.
            this.clrTypeMapping.Add(DbTypeService.SqlVariant, typeof(object));
        }

        /// <summary>
        /// Upper-cases only the first character, using the current culture, and keeps the rest:
        /// "orderDate" becomes "OrderDate", and null or empty becomes an empty string.
        /// </summary>
        public string GetOAPropertyName(string l2sPropertyName)
        {
            if (string.IsNullOrEmpty(l2sPropertyName))
            {
                return string.Empty;
            }

            return l2sPropertyName.Substring(0, 1).ToUpper() + l2sPropertyName.Substring(1);
        }

        /// <summary>
        /// Prefixes an underscore without checks: "OrderDate" gives "_OrderDate", and string
        /// concatenation turns null into just "_".
        /// </summary>
        public string GetOAFieldName(string propertyName)
        {
            return "_" + propertyName;
        }

        /// <summary>
        /// Null, empty and unrecognized text all give Public. Because the match is case-sensitive,
        /// "private" in lower case also gives Public, while "Private" gives Private.
        /// </summary>
        public MemberAccessModifier ConvertMemberAccessModifier(string accessModifier)
        {
            if (string.IsNullOrEmpty(accessModifier))
            {
                return MemberAccessModifier.Public;
            }

            if (this.accessModifierMapping.ContainsKey(accessModifier))
            {
                return this.accessModifierMapping[accessModifier];
            }

            return MemberAccessModifier.Public;
        }

        /// <summary>
        /// Same fallback rule as for members, applied to the two-entry type table.
        /// </summary>
        public TypeAccessModifier ConvertTypeAccessModifier(string accessModifier)
        {
            if (string.IsNullOrEmpty(accessModifier))
            {
                return TypeAccessModifier.Public;
            }

            if (this.typeAccessModifierMapping.ContainsKey(accessModifier))
            {
                return this.typeAccessModifierMapping[accessModifier];
            }

            return TypeAccessModifier.Public;
        }

        /// <summary>
        /// Without a recognized "Abstract" or "Sealed", the type is Normal.
        /// </summary>
        public TypeInheritanceModifier ConvertTypeInheritanceModifier(string inheritanceModifier)
        {
            if (string.IsNullOrEmpty(inheritanceModifier))
            {
                return TypeInheritanceModifier.Normal;
            }

            if (this.typeInheritanceModifierMapping.ContainsKey(inheritanceModifier))
            {
                return this.typeInheritanceModifierMapping[inheritanceModifier];
            }

            return TypeInheritanceModifier.Normal;
        }

        /// <summary>
        /// Converts L2S type to clr type that matches OpenAccess convention.
        /// </summary>
        /// <remarks>
        /// L2S does not always respect the default nullability value in the schema.
        /// That is why it is used to determine the correct clr type. OpenAccess has different approach 
        /// and the nullability is part of the database type.
        /// </remarks>
        public System.Type ConvertToOAClrType(MetaColumn oaColumn, System.Type l2sType)
        {
            // Without both inputs no mapping is possible, so object is returned.
            if (l2sType == null || oaColumn == null)
            {
                return typeof(object);
            }

            bool isNullable = l2sType.IsGenericType ? l2sType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)) : false;

            // Nullability comes from the column: an unset IsNullable counts as nullable, and a
            // primary key is forced to non-nullable just below.
            isNullable = oaColumn.IsNullable == null ? true : oaColumn.IsNullable.Value;
            if (oaColumn.IsPrimaryKey)
            {
                isNullable = false;
            }

            // Builds the lookup key: a nullable int column gives "?int" and resolves to int?, and
            // a non-nullable one gives "int" and resolves to int.
            string sqltype = isNullable ? QuestionMark + oaColumn.SqlType : oaColumn.SqlType;
            // A nullable column whose "?" key is missing falls back to the plain key, so a
            // nullable "nvarchar" column still gets string; with neither key the result is object.
            if (!this.clrTypeMapping.ContainsKey(sqltype))
            {
                if (isNullable)
                {
                    if (!this.clrTypeMapping.ContainsKey(oaColumn.SqlType))
                    {
                        return typeof(object);
                    }
                    else
                    {
                        return clrTypeMapping[oaColumn.SqlType];
                    }
                    
                }
            }

            // Reached for keys found directly and for non-nullable columns; an unknown
            // non-nullable type such as "geography" ends in object.
            if (this.clrTypeMapping.ContainsKey(sqltype))
            {
                return this.clrTypeMapping[sqltype];
            }

            return typeof(object);
        }

        /// <summary>
        /// Expects the lowercased name from ParseExpression, so "Int" with a capital letter misses
        /// the table. Unknown names give Char, and a null name makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public OpenAccessType ConvertDbTypeToAdoType(string l2SDbType)
        {
            if (this.dbAdoTypeMapping.ContainsKey(l2SDbType))
            {
                return this.dbAdoTypeMapping[l2SDbType];
            }

            return OpenAccessType.Char;
        }
    }
}
