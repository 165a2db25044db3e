/*
 * Splits a LINQ to SQL item name, optionally bracketed and schema-qualified, into schema and bare
 * name, and builds a single-quoted schema.name form returned in a SchemaParserResult.
 */
namespace Telerik.OpenAccess.L2SConverter.Engine {
    using System;

    public class SchemaParser : ISchemaParser {
        public const string Delim = "'";
        public const string Dot = ".";
        public const string Dbo = "dbo";
        public const string CustomDelimeter = "<|>";
        public const string OpenBracket = "[";
        public const string ClosingBracket = "]";

        public SchemaParserResult ParseSchema(string l2sItemFullName, bool keepDefaultSchema)
        {
            if (l2sItemFullName == null)
            {
                throw new ArgumentNullException("l2sItemFullName", "Cannot be null.");
            }

            string parsingName = l2sItemFullName;
            // Escaped brackets "]]" inside names are hidden behind a temporary marker so they are
            // not mistaken for separators, then turned back into a single "]" after splitting.
            parsingName = parsingName.Replace("]]", CustomDelimeter);

            // Separators are tried from most to least bracketed; the first one found is used for
            // the whole name.
            string splitter = "].[";
            int splitterPos = parsingName.IndexOf(splitter);
            if (splitterPos <0)
            {
                splitter = "].";
                splitterPos = parsingName.IndexOf(splitter);
                if (splitterPos < 0)
                {
                    splitter = ".[";
                    splitterPos = parsingName.IndexOf(splitter);
                    if (splitterPos < 0)
                    {
                        splitter = ".";
                        splitterPos = parsingName.IndexOf(splitter);
                    }
                }
            }

            string[] sqlSplit;
            // A position of 0 (a name starting with the separator) or no separator at all falls
            // back to schema dbo with the unmodified input as the name. With three or more parts
            // only the first two are used.
            if (splitterPos > 0)
            {
                sqlSplit = parsingName.Split(new string[] { splitter }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                sqlSplit = new string[] { SchemaParser.Dbo, l2sItemFullName };
            }

            // Trace: "[sales].[a]]b]" becomes "[sales].[a<|>b]", splits at "].[" into "[sales" and
            // "a<|>b]", and ends as schema "sales" and name "a]b".
            string schemaName = sqlSplit[0].Replace(CustomDelimeter, "]");
            if (schemaName.StartsWith(OpenBracket))
            {
                schemaName = schemaName.Substring(1);
            }

            if (schemaName.EndsWith(ClosingBracket))
            {
                schemaName = schemaName.Substring(0, schemaName.Length - 1);
            }

            parsingName = sqlSplit[1].Replace(CustomDelimeter, "]");
            if (parsingName.StartsWith(OpenBracket))
            {
                parsingName = parsingName.Substring(1);
            }

            if (parsingName.EndsWith(ClosingBracket))
            {
                parsingName = parsingName.Substring(0, parsingName.Length - 1);
            }

            // The comparison is case-sensitive, so "DBO" is kept even when keepDefaultSchema is
            // false.
            if (!keepDefaultSchema && schemaName.Equals(SchemaParser.Dbo))
            {
                schemaName = string.Empty;
            }

            // For schema "sales" and name "Orders" this gives 'sales'.'Orders'; with the dbo
            // schema dropped it gives just 'Orders'.
            string l2sItemFullNameWithSchema = (!string.IsNullOrEmpty(schemaName)) ? (Delim + schemaName + Delim + Dot + Delim + parsingName + Delim) : (Delim + parsingName + Delim);
            
            return new SchemaParserResult(l2sItemFullName, parsingName, schemaName, l2sItemFullNameWithSchema);
        }
    }

    public class SchemaParserResult
    {
        public SchemaParserResult(string l2sItemName, string itemNameWithoutSchema, string schemaName, string fullItemName)
        {
            this.L2SItemName = l2sItemName;
            this.ItemNameWithoutSchema = itemNameWithoutSchema;
            this.SchemaName = schemaName;
            this.FullItemName = fullItemName;
        }

        public string L2SItemName { get; set; }

        public string ItemNameWithoutSchema { get; set; }

        public string SchemaName { get; set; }

        /// <summary>
        /// False once the dbo schema has been dropped, since SchemaName is then empty.
        /// </summary>
        public bool HasSchema
        {
            get
            {
                return !string.IsNullOrEmpty(this.SchemaName);
            }
        }

        /// <summary>
        /// Gets or sets the item name that includes the schema and is quoted in '
        /// </summary>
        public string FullItemName { get; set; }
    }
}
