/*
 * Base for code generators, with text helpers and builders for extension elements in a metadata
 * DOM tree. fixJavaDoc re-indents multi-line text as doc-comment lines, and getFirstCap derives a
 * capitalised name. createExtElement appends an extension child carrying a key and an optional
 * value to its parent and returns it for nesting. addTable and addColumn build on it to record a
 * table name and a column's type, name, SQL type, length and scale. The SQL driver's type mapping
 * is consulted so a SQL type equal to the driver default is left out.
 */
using System;
using System.Text;
using TeldaTor.Relational;
using TeldaTor.Relational.metadata;
using TeldaTor.Relational.sql;
using TeldaTor.metadata;
using Telerik.OpenAccess.Data;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.IDEMetaData.impl;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen
{

    public abstract class GenBase
    {
        /// <summary>
        /// Each newline becomes a separator of length spaces+3: a newline, the given number of
        /// spaces, '*', then one space. With spaces=2 this is "\n  * ", so "a\nb" becomes "a\n  *
        /// b". Null input yields null.
        /// </summary>
        protected internal virtual String fixJavaDoc(String str, int spaces)
        {
            char[] spareChars = new char[spaces + 3];
            for (int i = 1; i < spareChars.Length; i++)
            {
                spareChars[i] = ' ';
            }
            // java XML doc \n <space> <space> <space> * space
            spareChars[0] = '\n';
            spareChars[spareChars.Length - 2] = '*';
            var newSpare = new string(spareChars);
            if (str != null)
            {
                return Replace(str, "\n", newSpare);
            }
            return null;
        }

        /// <summary>
        /// Replaces occurrences left to right without overlap, resuming the search right after each
        /// match.
        /// </summary>
        static string Replace(string text, string repl, string with)
        {
            if (text == null)
                return null;

            StringBuilder sb = new StringBuilder(text.Length);

            int start = 0;
            int idx;
            // Each pass copies the text between the previous match end and this match, then the
            // replacement; IndexOf returning -1 ends the loop.
            for (; -1 != (idx = text.IndexOf(repl, start)); start = idx + repl.Length)
            {
                sb.Append(text.Substring(start, idx - start)).Append(with);
            }

            // Appends the remainder after the last match, which is the whole text when nothing
            // matched.
            sb.Append(text.Substring(start));

            return sb.ToString();
        }

        /// <summary>
        /// Drops one leading underscore, upper-cases the first character and optionally drops a
        /// trailing lowercase 's': ("_orders", true) gives "Order". The name must be non-empty and
        /// not just "_", otherwise indexing chr[0] fails.
        /// </summary>
        protected internal virtual string getFirstCap(string name, bool removeLastS)
        {
            char[] chr = name.ToCharArray();
            if (chr[0] == '_')
            {
                chr = name.Substring(1).ToCharArray();
            }
            chr[0] = Char.ToUpper(chr[0]);
            if (removeLastS && chr[chr.Length - 1] == 's')
            {
                return new String(chr, 0, chr.Length - 1);
            }
            return new String(chr);
        }

        internal virtual void addTable(Element parent, string tableName)
        {
            createExtElement(parent, MDStatics.DOM_JDBC_TABLE_NAME, tableName);

        }
        /// <summary>
        /// The element is attached to the parent before its attributes are set and is returned, so
        /// callers can nest further extensions under it, as addColumn does.
        /// </summary>
        internal virtual Element createExtElement(Element parent, string key)
        {
            Element ele = new Element(MDStatics.DOM_EXTENSION);
            parent.addContent(ele);
            ele.setAttribute(MDStatics.DOM_KEY, key);
            return ele;
        }

        internal virtual Element createExtElement(Element parent, string key, string value)
        {
            Element ele = new Element(MDStatics.DOM_EXTENSION);
            parent.addContent(ele);
            ele.setAttribute(MDStatics.DOM_KEY, key);
            ele.setAttribute(MDStatics.DOM_VALUE, value);
            return ele;
        }

        /// <summary>
        /// Emits nothing for a null column. It also emits nothing, not even the column element,
        /// when the JDBC type has no name in RelationalTypes.
        /// </summary>
        internal virtual void addColumn(Element fieldEle, RelationalColumn col, SqlDriver sqlDriver, string backend)
        {
            if (col == null)
            {
                return;
            }

            string typeString = string.Empty;
            try
            {
                typeString = RelationalTypes.toString(col.jdbcType);
            }
            catch (ArgumentOutOfRangeException)
            {
                // type was not a core type, skip sql type and length for now
                return;
            }
            // The column element holds the type and column-name extensions, plus the optional SQL
            // type, length and scale.
            Element colEle = createExtElement(fieldEle, MDStatics.DOM_JDBC_COLUMN);

            createExtElement(colEle, MDStatics.DOM_JDBC_TYPE, typeString);
            createExtElement(colEle, MDStatics.DOM_JDBC_COLUMN_NAME, col.name);

            bool forceLength = false;
            bool forceScale = false;
            IDataColumn dataColumn = col;

            // The SQL-type output and the forced length and scale are only considered when the
            // column has an SQL type.
            if (col.sqlType != null)
            {
                bool addsql = true;
                if (sqlDriver != null)
                {
                    RelationalTypeMapping mapping;
                    if (sqlDriver.CreateOpenAccessTypeMapping().TryGetValue(col.jdbcType, out mapping))
                    {
                        // The SQL type is written only when it differs, ignoring case, from the
                        // driver's default for this JDBC type. It is also written when there is no
                        // driver or no mapping for the type.
                        addsql = !(col.sqlType.Equals(mapping.SqlType, StringComparison.OrdinalIgnoreCase));
                    }
                }
                if (addsql)
                {
                    // The value written is the resolved SQL type from the IDataColumn view, while
                    // the comparison above used col.sqlType.
                    createExtElement(colEle, MDStatics.DOM_JDBC_SQL_TYPE, dataColumn.ResolvedSqlType);

                    // backend can theoretically differ
                    if (!String.IsNullOrEmpty(backend))
                    {
                        // Stores the backend as the value attribute of the column element itself.
                        colEle.setAttribute(MDStatics.DOM_VALUE, backend);
                    }
                }
                
                // For these three SQL types a length entry is forced even without a positive
                // length. Convert.ToString of a null length then yields an empty value.
                if (dataColumn.ResolvedSqlType.Equals("nvarchar") || dataColumn.ResolvedSqlType.Equals("cichar") ||
                    dataColumn.ResolvedSqlType.Equals("raw"))
                {
                    forceLength = true;
                }
                else if (dataColumn.ResolvedSqlType.Equals("rowversion"))
                {
                    // This changes the caller's column object, not just the output.
                    col.length = 0;
                }
                RelationalTypeMapping driverMapping;
                if (sqlDriver != null && sqlDriver.CreateOpenAccessTypeMapping().TryGetValue(col.jdbcType, out driverMapping))
                {
                    // Scale is forced when the driver's default scale differs from the resolved
                    // one or none is resolved.
                    if (driverMapping.Scale != dataColumn.ResolvedScale || dataColumn.ResolvedScale == null)
                    {
                        forceScale = true;
                    }
                }
            }

            // Length is written when positive or forced; a resolved length of 50 gives "50", while
            // 0 or null is skipped unless forced.
            if ((dataColumn.ResolvedLength ?? 0) > 0 || forceLength)
            {
                createExtElement(colEle, MDStatics.DOM_JDBC_LENGTH, Convert.ToString(dataColumn.ResolvedLength));
            }

            if ((dataColumn.ResolvedScale ?? 0) > 0 || forceScale)
            {
                createExtElement(colEle, MDStatics.DOM_JDBC_SCALE, Convert.ToString(dataColumn.ResolvedScale));
            }
        }

    }
}
