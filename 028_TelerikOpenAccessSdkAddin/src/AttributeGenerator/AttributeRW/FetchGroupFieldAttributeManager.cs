/*
 * Writes and reads the FetchField attribute on a member described by a VSMetadata object. Writing
 * turns a dictionary of optional settings into one attribute argument string in the project's
 * language. That string goes to the metadata either to add or update the attribute or to remove
 * it. Reading scans the member's FetchField attributes for one whose fetch group name matches.
 */
using System;
using System.Collections;
using System.Text;
using EnvDTE;
using EnvDTE80;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Core;

namespace Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW
{
    internal class FetchGroupFieldAttributeManager
    {
        public static void WriteFetchFieldAttribute(VSMetadata metadata, bool addFetchFieldAttr, IDictionary fetchFieldProps)
        {
            // A single-element argument array; when no properties are given its element stays null
            // and is passed on that way to both the update and the delete call.
            string[] contents = new string[1];
            if (fetchFieldProps != null)
            {
                contents[0] = FillIndexStringArrayForWriting(metadata, fetchFieldProps);
            }
            AttributeCategory attrCat = AttributeCategory.FetchField;
            if (addFetchFieldAttr)
            {
                metadata.UpdateAttributes(attrCat, contents);
            }
            else
            {
                // remove attributes
                metadata.DeleteFetchFieldAttribute(attrCat, contents);
            }
        }

        /// <summary>
        /// Returns null for a missing key; a present value is cast to string, so a non-string value
        /// throws InvalidCastException.
        /// </summary>
        private static string getProperty(IDictionary d, string key)
        {
            if (d.Contains(key))
                return (string)d[key];
            return null;
        }



        /// <summary>
        /// Builds the argument list with the name first as a quoted positional argument. Next,
        /// Path, Depth, KeyNext, KeyPath and KeyDepth follow as named arguments in that fixed
        /// order, joined with ", " and assigned with the project language's assignment operator.
        /// Null or empty values are left out, and if all are empty the result is "". Depth and
        /// KeyDepth are written unquoted, the rest in quotes. Example with operator "=": Name "g1"
        /// and Depth "2" give "g1" in quotes followed by ", Depth=2".
        /// </summary>
        private static string FillIndexStringArrayForWriting(VSMetadata metadata, IDictionary fetchFieldProps)
        {
            bool somethingAdded = false;

            string name = getProperty(fetchFieldProps, "Name");
            string next = getProperty(fetchFieldProps, "Next");
            string path = getProperty(fetchFieldProps, "Path");
            string depth = getProperty(fetchFieldProps, "Depth");
            string nextKey = getProperty(fetchFieldProps, "KeyNext");
            string keyPath = getProperty(fetchFieldProps, "KeyPath");
            string keyDepth = getProperty(fetchFieldProps, "KeyDepth");


            StringBuilder sb = new StringBuilder();
            sb.Append("");
            if (((name != null) && (name != ""))
                || ((next != null) && (next != ""))
                || ((path != null) && (path != ""))
                || ((depth != null) && (depth != ""))
                || ((nextKey != null) && (nextKey != ""))
                || ((keyPath != null) && (keyPath != ""))
                || ((keyDepth != null) && (keyDepth != "")))
            {
                if ((name != null) && (name != ""))
                {
                    // somethingAdded decides whether a ", " separator goes before the next
                    // argument, so the string never starts with a comma.
                    if (somethingAdded)
                        sb.Append(", ");
                    sb.Append('"');
                    sb.Append(name);
                    sb.Append('"');
                    somethingAdded = true;
                }
                if ((next != null) && (next != ""))
                {
                    if (somethingAdded)
                        sb.Append(", ");
                    sb.Append("Next");
                    sb.Append(metadata.Project.LanguageSupport.AssignmentOperator);
                    sb.Append('"');
                    sb.Append(next);
                    sb.Append('"');
                    somethingAdded = true;
                }
                if ((path != null) && (path != ""))
                {
                    if (somethingAdded)
                        sb.Append(", ");
                    sb.Append("Path");
                    sb.Append(metadata.Project.LanguageSupport.AssignmentOperator);
                    sb.Append('"');
                    sb.Append(path);
                    sb.Append('"');
                    somethingAdded = true;
                }
                if ((depth != null) && (depth != ""))
                {
                    if (somethingAdded)
                        sb.Append(", ");
                    sb.Append("Depth");
                    sb.Append(metadata.Project.LanguageSupport.AssignmentOperator);
                    sb.Append(depth);
                    somethingAdded = true;
                }
                if ((nextKey != null) && (nextKey != ""))
                {
                    if (somethingAdded)
                        sb.Append(", ");
                    sb.Append("KeyNext");
                    sb.Append(metadata.Project.LanguageSupport.AssignmentOperator);
                    sb.Append('"');
                    sb.Append(nextKey);
                    sb.Append('"');
                    somethingAdded = true;
                }
                if ((keyPath != null) && (keyPath != ""))
                {
                    if (somethingAdded)
                        sb.Append(", ");
                    sb.Append("KeyPath");
                    sb.Append(metadata.Project.LanguageSupport.AssignmentOperator);
                    sb.Append('"');
                    sb.Append(keyPath);
                    sb.Append('"');
                    somethingAdded = true;
                }
                if ((keyDepth != null) && (keyDepth != ""))
                {
                    if (somethingAdded)
                        sb.Append(", ");
                    sb.Append("KeyDepth");
                    sb.Append(metadata.Project.LanguageSupport.AssignmentOperator);
                    sb.Append(keyDepth);
                }
            }
            return sb.ToString();
        }

        public static bool ReadFetchFieldAttribute(VSMetadata metadata, string _fetchGroup)
        {
            AttributeCategory attrCat = AttributeCategory.FetchField;
            IEnumerable enumFetchField = metadata.GetAttributes(attrCat);
            foreach (CodeAttribute codeAtt in enumFetchField)
            {
                // The metadata pulls the group name out of each attribute's argument text, and it
                // is compared ordinally and case-sensitively with the requested group. The first
                // match ends the scan with true; no match, or no attributes at all, gives false.
                string _foundFetchGroup = metadata.extractFetchGroupName(codeAtt.Value.ToString());
                if (_fetchGroup.Equals(_foundFetchGroup))
                    return true;
            }
            return false;
        }

    }
}
