using System;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
    /// <summary>
    /// Singleton that turns a SQL type declaration from a LINQ to SQL mapping into a DbType holding
    /// the name, ADO type, length and scale.
    /// </summary>
    public sealed class DbTypeService : IDbTypeService
    {
        private const string Max = "max";
        private const string OpenBracket = "(";
        private const string ClosingBracket = ")";
        private const string Space = " ";
        private const char Comma = ',';

        public const string Uniqueidentifier = "uniqueidentifier";
        public const string Bit = "bit";
        public const string Tinyint = "tinyint";
        public const string Smallint = "smallint";
        public const string Int = "int";
        public const string Nvarchar = "nvarchar";
        public const string Varchar = "varchar";
        public const string Date = "date";
        public const string Time = "time";
        public const string Datetime2 = "datetime2";
        public const string Datetimeoffset = "datetimeoffset";
        public const string Bigint = "bigint";
        public const string Float = "float";
        public const string Decimal = "decimal";
        public const string Money = "money";
        public const string Smallmoney = "smallmoney";
        public const string Real = "real";
        public const string Char = "char";
        public const string NvarcharMax = "nvarchar(max)";
        public const string VarcharMax = "varchar(max)";
        public const string Text = "text";
        public const string Xml = "xml";
        public const string Ntext = "ntext";
        public const string Nchar = "nchar";
        public const string Binary = "binary";
        public const string Image = "image";
        public const string VarbinaryMax = "varbinary(max)";
        public const string Varbinary = "varbinary";
        public const string Datetime = "datetime";
        public const string Smalldatetime = "smalldatetime";
        public const string Timestamp = "timestamp";
        public const string RowVersion = "rowversion";
        public const string Numeric = "numeric";
        public const string SqlVariant = "variant";

        private static IDbTypeService instance;
        private DbTypeService() { }

        /// <summary>
        /// Created on first read. The setter replaces the shared instance for every caller,
        /// including L2SMetadataService.
        /// </summary>
        public static IDbTypeService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DbTypeService();
                }

                return instance;
            }

            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// The expression must be in format nvarchar(max), decimal(10,0), nchar(10), etc...
        /// or without brackets. in this case length and scale are not set
        /// </summary>
        /// <param name="expressionParam">This param could be a full type declaration (inlcude the size and are permited only with those types for which this are applicable) or just a database type name</param>
        /// <returns>Returns data format type with the correct fields set depending on the type type (Length, scale).</returns>
        public DbType ParseExpression(string expressionParam)
        {
            if (string.IsNullOrEmpty(expressionParam))
            {
                throw new ArgumentNullException("expressionParam", "Cannot be null or empty.");
            }

            var dbType = new DbType();
            
            // Only the text before the first space is parsed, so trailing modifiers are dropped.
            // For example, "Int NOT NULL" becomes "int".
            int firstBracketPosition = expressionParam.IndexOf(Space, StringComparison.CurrentCultureIgnoreCase);
            firstBracketPosition = firstBracketPosition < 0 ? expressionParam.Length : firstBracketPosition;
            // Lowercased so the name matches the lowercase constants and the dictionary keys in
            // OAUtility.
            string typeName = expressionParam.Substring(0, firstBracketPosition).ToLower();
            
            int bracketPosition = typeName.IndexOf(OpenBracket, StringComparison.CurrentCultureIgnoreCase);
            // A bracket at index 0 is not read as a size.
            if (bracketPosition > 0)
            {
                // "decimal(10,2)" gives values "10,2", so Length is 10 and Scale is 2. "nchar(10)"
                // gives Length 10. For "max" the brackets stay in the name, so "nvarchar(max)"
                // matches NvarcharMax.
                string values = typeName.Substring(bracketPosition).Replace(OpenBracket, string.Empty).Replace(ClosingBracket, string.Empty);

                // Exception for nvarchar(max), varchar(max).
                if (values != Max)
                {
                    string[] valueArray = values.Split(new[] { Comma }, StringSplitOptions.RemoveEmptyEntries);

                    int length;
                    // A first value that is not a number leaves Length unset, and it becomes 0
                    // further down.
                    if (int.TryParse(valueArray[0], out length))
                    {
                        dbType.Length = length;
                    }

                    int scale;
                    // Scale is read only when exactly two values are given.
                    if (valueArray.Length == 2 && int.TryParse(valueArray[1], out scale))
                    {
                        dbType.Scale = scale;
                    }

                    typeName = typeName.Substring(0, bracketPosition);
                }
            }

            // Rowversion is not supported in DML, so it needs to be mapped to timestamp.
            if (typeName == RowVersion)
            {
                typeName = Timestamp;
            }

            dbType.TypeName = typeName;
            // Names missing from the OAUtility mapping get OpenAccessType.Char.
            dbType.AdoType = OAUtility.Instance.ConvertDbTypeToAdoType(typeName);

            // Sql variant is not supported in DML, therefore its length is set to 8000.
            if (dbType.TypeName == SqlVariant)
            {
                // This and the datetime2 and datetimeoffset assignments overwrite any parsed
                // length. For example, "datetime2(3)" still ends with Length 7.
                dbType.Length = 8000;
            }
            
            // Datatime2 and Datetimeoffset are not supported in DML, therefore their length is set to 7 by default.
            if (dbType.TypeName == Datetime2)
            {
                dbType.Length = 7;
            }
            
            if (dbType.TypeName == Datetimeoffset)
            {
                dbType.Length = 7;
            }

            // The method never returns a null Length or Scale. A declaration without a size, such
            // as "int", yields 0 for both.
            if (dbType.Scale == null)
            {
                dbType.Scale = 0;
            }

            if (dbType.Length == null)
            {
                dbType.Length = 0;
            }

            return dbType;
        }

        /// <summary>
        /// Exact, case-sensitive comparison. Numeric, money, float and real are not counted as
        /// numeric here.
        /// </summary>
        public bool IsDBTypeNumeric(string dbType)
        {
            return dbType == Bigint || dbType == Decimal || dbType == Int || dbType == Smallint || dbType == Tinyint;
        }
    }
}
