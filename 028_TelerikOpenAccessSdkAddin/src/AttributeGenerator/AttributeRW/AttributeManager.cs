/*
 * Translates between AttributeCategory values and the names of the Telerik.OpenAccess attributes
 * they stand for. GetAttributeName builds a name with an optional namespace prefix and an optional
 * "Attribute" suffix. IsAttribute checks a written name against one category, and
 * GetAttributeCategory maps a written name back to a category. Both lookups accept the short,
 * namespaced and suffixed spellings and ignore case.
 */
using System;
using EnvDTE;
using EnvDTE80;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Addin.Model;

namespace Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW
{
    internal class AttributeManager
    {
        public static string GetAttributeName(AttributeCategory category, bool addNS, bool addAttr)
        {
            string result = null;
            switch (category)
            {
                case AttributeCategory.Index: result = "Index"; break;
                case AttributeCategory.Persistent: result = "Persistent"; break;
                case AttributeCategory.ItemType: result = "ItemType"; break;
                case AttributeCategory.Transient: result = "Transient"; break;
                case AttributeCategory.Blob: result = "SerializeToBlob"; break;
                case AttributeCategory.DefaultFetchGroup: result = "DefaultFetchGroup"; break;
                case AttributeCategory.Depend: result = "Depend"; break;
                case AttributeCategory.FetchField: result = "FetchField"; break;
                case AttributeCategory.AutoValue: result = "AutoValue"; break;
                    
            }
            // A category with no name here yields an empty string, and neither the namespace nor
            // the suffix is added to it. Example: Blob with both flags set gives
            // "Telerik.OpenAccess.SerializeToBlobAttribute".
            if (result == null)
                return "";

            // add name space
            if (addNS) result = "Telerik.OpenAccess." + result;
            // add Attribute ending
            if (addAttr) result += "Attribute";

            return result;
        }

        public static bool IsAttribute(AttributeCategory category, string compareAttr)
        {
            bool found = false;
            if (compareAttr != null)
            {
                string attr = AttributeManager.GetAttributeName(category, false, false);
                // The namespace prefix is removed case-insensitively before comparing, so
                // "telerik.openaccess.TransientAttribute", "Transient" and "TransientAttribute"
                // all match Transient; a null name never matches.
                if (compareAttr.StartsWith("Telerik.OpenAccess.", StringComparison.OrdinalIgnoreCase))
                {
                    int len = "Telerik.OpenAccess.".Length;
                    compareAttr = compareAttr.Substring(len);
                }
                if (compareAttr.Equals(attr, StringComparison.OrdinalIgnoreCase) || compareAttr.Equals(attr + "Attribute", StringComparison.OrdinalIgnoreCase))
                {
                    found = true;
                }
            }
            return found;
        }

        public static AttributeCategory GetAttributeCategory(string compareAttr)
        {
            // Stays the enum value 0 when the name is null or matches none of the names below.
            AttributeCategory result = 0;
            if (compareAttr != null)
            {
                // The name is upper-cased and every occurrence of the namespace and of "ATTRIBUTE"
                // is removed. For example, "Telerik.OpenAccess.FetchFieldAttribute" becomes
                // "FETCHFIELD" and maps to FetchField.
                compareAttr = compareAttr.ToUpper();
                compareAttr = compareAttr.Replace("Telerik.OpenAccess.".ToUpper(), "");
                compareAttr = compareAttr.Replace("Attribute".ToUpper(), "");
            }
            if (compareAttr == "Index".ToUpper())
                result = AttributeCategory.Index;
            else if (compareAttr == "Persistent".ToUpper())
                result = AttributeCategory.Persistent;
            else if (compareAttr == "ItemType".ToUpper())
                result = AttributeCategory.ItemType;
            else if (compareAttr == "Transient".ToUpper())
                result = AttributeCategory.Transient;
            else if (compareAttr == "SerializeToBlob".ToUpper())
                result = AttributeCategory.Blob;
            else if (compareAttr == "DefaultFetchGroup".ToUpper())
                result = AttributeCategory.DefaultFetchGroup;
            else if (compareAttr == "Depend".ToUpper())
                result = AttributeCategory.Depend;
            else if( compareAttr == "FetchField".ToUpper())
                result = AttributeCategory.FetchField;
            else if (compareAttr == "AutoValue".ToUpper())
                result = AttributeCategory.AutoValue;
            return result;
        }
    }
}
