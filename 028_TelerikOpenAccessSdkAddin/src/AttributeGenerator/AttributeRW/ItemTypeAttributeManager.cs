using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Addin.Model;

namespace Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW
{
    /// <summary>
    /// Reads and writes the item types of a collection field: one type for a list, a key and a
    /// value type for a map. Generic fields take them from their type arguments (read-only
    /// kinds), other fields from their ItemType attribute.
    /// </summary>
    internal class ItemTypeAttributeManager
    {
        public static void GetExistingItemTypes(VSMetadata metadata, ref ItemTypeKind itemTypeKind, ref string type1, ref string type2)
        {
            itemTypeKind = ItemTypeKind.None;
            type1 = "";
            type2 = "";
            CodeVariable variable = metadata.DteCodeElement as CodeVariable;
            if (variable == null)
                return;
            bool generic = variable.Type is CodeTypeRef2 && ((CodeTypeRef2)variable.Type).IsGeneric;
            List<string> types = SplitTypes(generic ? metadata.GetItemTypeValue() : metadata.GetAttributeValue(AttributeCategory.ItemType));
            if (types.Count == 0)
                return;
            type1 = types[0];
            if (types.Count > 1)
            {
                type2 = types[1];
                itemTypeKind = generic ? ItemTypeKind.MapKeyValueWithComplex : ItemTypeKind.MapKeyValueAttribute;
            }
            else
                itemTypeKind = generic ? ItemTypeKind.ItemTypeWithComplex : ItemTypeKind.ItemTypeAttribute;
        }

        /// <summary>
        /// An empty item type removes the attribute; a map writes the key type, then the value type.
        /// </summary>
        public static bool WriteItemTypeToFile(VSMetadata metadata, ItemTypeKind itemTypeKind, string type1, string type2)
        {
            string open = metadata.Project != null && metadata.Project.IsVB() ? "GetType(" : "typeof(";
            string value = open + type1 + ")";
            if (itemTypeKind == ItemTypeKind.MapKeyValueAttribute)
                value += ", " + open + type2 + ")";
            return metadata.UpdateAttribute(AttributeCategory.ItemType, String.IsNullOrEmpty(type1) ? null : value);
        }

        /// <summary>
        /// "string, List&lt;int&gt;" gives string and List&lt;int&gt;; "typeof(Order)" gives Order;
        /// a named argument loses its name.
        /// </summary>
        private static List<string> SplitTypes(string value)
        {
            List<string> types = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= value.Length; i++)
            {
                if (i == value.Length || (value[i] == ',' && depth == 0))
                {
                    string type = value.Substring(start, i - start).Trim();
                    int assign = type.IndexOf('=');
                    if (assign >= 0 && type.IndexOf('(') > assign)
                        type = type.Substring(assign + 1).TrimStart(':', '=', ' ');
                    if (type.StartsWith("typeof(") || type.StartsWith("GetType("))
                        type = type.Substring(type.IndexOf('(') + 1).TrimEnd(')');
                    if (type.Length > 0)
                        types.Add(type);
                    start = i + 1;
                }
                else if (value[i] == '<' || value[i] == '(')
                    depth++;
                else if (value[i] == '>' || value[i] == ')')
                    depth--;
            }
            return types;
        }
    }
}
