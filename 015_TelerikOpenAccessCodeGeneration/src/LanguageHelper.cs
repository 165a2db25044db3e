/*
 * Holds the language-neutral logic behind the C# and Visual Basic extension classes, plus a few
 * small per-language lookups. GetCode and GetComparerType follow the same decision order: generic
 * types first, where only nullables are handled, then collections, then a map lookup on the plain
 * type name. The caller supplies the map and, for GetCode, the generic brackets. The remaining
 * helpers switch on ProjectLanguage and treat any value other than VisualBasic as C#.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.CodeGeneration
{
    internal static class LanguageHelper
    {
        internal static string GetCode(CodeTypeElement codeType, Dictionary<string, string> typeMap, string openBracket, string closeBracket)
        {
            if (codeType.IsGeneric)
            {
                // Only a nullable with at least one generic argument is rendered, from its first
                // argument; any other generic type falls through to an empty string.
                if (codeType.IsNullable && codeType.GenericArguments != null && codeType.GenericArguments.Any())
                {
                    string clrType = string.Empty;
                    var clrTypeType = codeType.GenericArguments.First();
                    // The lookup uses the argument's full name; e.g. System.Int32 gives int?,
                    // while an unmapped System.TimeSpan gives System.Nullable<System.TimeSpan>, or
                    // System.Nullable(Of System.TimeSpan) with the Visual Basic brackets.
                    if (typeMap.TryGetValue(clrTypeType.FullName, out clrType))
                    {
                        return string.Format("{0}?", clrType);
                    }
                    else
                    {
                        return string.Format("System.Nullable{0}{1}{2}", openBracket, clrTypeType.FullName, closeBracket);
                    }
                }

                return string.Empty;
            }

            if (codeType.IsIEnumerable)
            {
                // Collections wrap codeType.Type without a map lookup, so the element name appears
                // exactly as stored; IsIQueryable picks IQueryable, and otherwise IList is used.
                if (codeType.IsIQueryable)
                {
                    return string.Format("IQueryable{0}{1}{2}", openBracket, codeType.Type, closeBracket);
                }
                else
                {
                    return string.Format("IList{0}{1}{2}", openBracket, codeType.Type, closeBracket);
                }
            }

            string result = string.Empty;
            // For non-generic, non-collection types this returns the mapped keyword when there is
            // one, and otherwise the stored name unchanged.
            if (typeMap.TryGetValue(codeType.Type, out result))
            {
                return result;
            }
            else
            {
                return codeType.Type;
            }
        }

        internal static string GetComparerType(CodeTypeElement codeType, Dictionary<string, string> typeMap)
        {
            if (codeType.IsGeneric)
            {
                // Mirrors GetCode but returns the bare mapped name with no ? suffix, and Object
                // when the nullable's argument is not in the map.
                if (codeType.IsNullable && codeType.GenericArguments != null && codeType.GenericArguments.Any())
                {
                    string clrType = string.Empty;
                    var clrTypeType = codeType.GenericArguments.First();
                    if (typeMap.TryGetValue(clrTypeType.FullName, out clrType))
                    {
                        return clrType;
                    }
                    else
                    {
                        return "Object";
                    }
                }

                return string.Empty;
            }

            if (codeType.IsIEnumerable)
            {
                return "Object";
            }

            string result = string.Empty;
            if (typeMap.TryGetValue(codeType.Type, out result))
            {
                return result;
            }
            else
            {
                return codeType.Type;
            }
        }
        
        internal static string GetIntAsString(ProjectLanguage language)
        {
            switch (language)
            {
                case ProjectLanguage.VisualBasic: 
                    return "Integer";
                case ProjectLanguage.CSharp:
                default: 
                    return "int";
            }
        }

        internal static string GetByteArrayAsString(ProjectLanguage language)
        {
            switch (language)
            {
                case ProjectLanguage.VisualBasic: 
                    return "Byte()";
                case ProjectLanguage.CSharp:
                default: 
                    return "Byte[]";
            }
        }

        internal static string GetIEnumerableAsString(ProjectLanguage language, string typeName)
        {
            switch (language)
            {
                case ProjectLanguage.VisualBasic:
                    return "IEnumerable(Of " + typeName + ")";
                case ProjectLanguage.CSharp:
                default:
                    return "IEnumerable<" + typeName + ">";
            }
        }

        /// <summary>
        /// Escaping applies only when the statement both starts and ends with a double quote, and
        /// then every quote, including the outer ones, is escaped; e.g. the five characters "abc"
        /// become ""abc"" for Visual Basic and \"abc\" for C#. Null, empty or unquoted text is
        /// returned unchanged.
        /// </summary>
        internal static string EnsureQuotationEscape(ProjectLanguage language, string statement)
        {
            if (!string.IsNullOrEmpty(statement) && statement.StartsWith("\"") && statement.EndsWith("\""))
            {
                if (language == ProjectLanguage.VisualBasic)
                {
                    statement = statement.Replace("\"", "\"\""); //in VB one quotation mark has to be escaped using another quotation mark
                }
                else
                {
                    statement = statement.Replace("\"", "\\\""); //in C# one quotation mark has to be escaped using backslash
                }
            }

            return statement;
        }
    }
}
