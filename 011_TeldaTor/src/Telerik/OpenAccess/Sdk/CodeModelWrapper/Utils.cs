/*
 * Helpers that read the Visual Studio code model (EnvDTE) to find persistent and identity classes,
 * resolve the element types of collection fields and parse attribute argument text. Attribute
 * values are parsed as raw strings: identity, version and fetch group settings are located by
 * lowercase keyword search and quote positions, and type names pass through GetItemTypeName,
 * getGenericTypes and getActualItemType to become System.* full names where an alias is known.
 * Type discovery walks code elements recursively through SearchAllTypes and SearchTypes, skipping
 * a few framework namespaces and collecting matches into a Hashtable keyed by full name. Partial
 * classes and structs are handled by enumerating their parts through getCodeTypeParts. The cached
 * list of identity class names is shared static state that GetAllAppIdClasses reuses for a limited
 * time, while the alias tables are filled once by the static constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using EnvDTE;
using EnvDTE80;
using Telerik.OpenAccess.Core;
using Telerik.OpenAccess.Sdk.Core;
using Telerik.OpenAccess.RT.OID;

using Style = Telerik.OpenAccess.Sdk.Core.Style;
using System.Data.SqlClient;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Sdk.CodeModelWrapper
{
	public class Utils
  {
        /// <summary>
        /// Full names of identity classes from the last search by GetAllAppIdClasses; null until
        /// the first search completes.
        /// </summary>
        private static IList cache_allAppIdClasses = null;
        /// <summary>
        /// Millisecond timestamp of the last fill or cache hit, compared with TTL to decide whether
        /// the cached list may be reused.
        /// </summary>
        private static long cacheFillTime = 0;
        /// <summary>
        /// Cache lifetime in milliseconds, that is 20 seconds.
        /// </summary>
        private const long TTL = 20000;
        /// <summary>
        /// Lowercase keywords: extractSingleIdField and extractVersionField search a lowercased
        /// copy of the text, and extractPartialAppIdClassName compares keys ignoring case, so the
        /// spelling in source may use any case.
        /// </summary>
        internal const string APP_ID_OLD = "applicationidentity";
        internal const string APP_ID = "identity";
        internal const string APP_ID_CLS_NAME_OLD = "applicationidentityclassname";
        internal const string APP_ID_CLS_NAME = "identityclassname";
        internal const string APP_ID_FIELD = "identityfield";
        /// <summary>
        /// Prefixes stripped from an identity class value: TYPE_OF for C# attributes, GET_TYPE for
        /// every other language; the prefix test ignores case.
        /// </summary>
        internal const string TYPE_OF = "typeof(";
        internal const string GET_TYPE = "gettype(";
        internal const string VERSION_FIELD = "versionfield";
        /// <summary>
        /// Code model language identifiers compared against the Language property of code types and
        /// attributes to choose language specific parsing.
        /// </summary>
        internal const String CMLanguageCSharp = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
        internal const String CMLanguageVB = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
        internal const String CMLanguageVJ = "{E6FDF8BF-F3D1-11D4-8576-0002A516ECE8}";
        internal const String CMLanguageVC = "{B5E9BD32-6D3E-4B5D-925E-8A43B79820B4}";

        /// <summary>
        /// Blocks instantiation; every member is static and used through the type.
        /// </summary>
        private Utils()
        {
        }

        /// <summary>
        /// Takes a string and try to extract the APP_ID_FIELD value.
        /// works directly with this: used in attributes.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns> 
        public static string extractSingleIdField(string value)
        {
            // Text shorter than the keyword cannot contain it. Example: for IdentityField =
            // "Ns.Order.id" the keyword and '=' are found in the lowercased copy, the quoted text
            // Ns.Order.id is cut from the original value, and only id, after the last dot, is
            // returned.
            if (value == null || value.Length < APP_ID_FIELD.Length)
                return null;
            string ctemp = value.ToLower();
            int index = ctemp.IndexOf(APP_ID_FIELD, StringComparison.Ordinal);
            if (index == -1)
                return null;
            // The '=' is searched from the end of the keyword, so an '=' appearing before the
            // keyword is not taken.
            index = ctemp.IndexOf('=', index + APP_ID_FIELD.Length);
            if (index == -1)
                return null;

            // Extract the string identifying the type between quotations marks
            index = ctemp.IndexOf('\"', index + 1);
            // The closing quote is the next quote after the opening one; everything between them,
            // commas included, becomes the value.
            int ind2 = ctemp.IndexOf('\"', index + 1);
            if (index == -1 || ind2 == -1)
                return null;
            // Indices found in the lowercased copy are applied to the original value so the
            // returned name keeps its case.
            string temp = value.Substring(index + 1, ind2 - (index + 1)).Trim();
            // Now remove the namespace prefix (if any).
            //
            index = temp.LastIndexOf('.');
            // A value without a dot is returned as it is, only trimmed.
            if (index != -1) temp = temp.Substring(index + 1);
            return temp;
        }

        /// <summary>
        /// Takes a string and try to extract the APP_ID_VERSION value.
        /// works directly with this: used in attributes.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string extractVersionField(string value)
        {
            // Same keyword, '=' and quote parsing as extractSingleIdField, but the quoted text is
            // returned whole with its dots kept; VersionField="Ver" gives Ver.
            if (value == null || value.Length < VERSION_FIELD.Length)
                return null;

            string ctemp = value.ToLower();
            int index = ctemp.IndexOf(VERSION_FIELD, StringComparison.Ordinal);
            if (index == -1)
                return null;

            index = ctemp.IndexOf('=', index + VERSION_FIELD.Length);
            if (index == -1)
                return null;

            index = ctemp.IndexOf('\"', index + 1);
            int ind2 = ctemp.IndexOf('\"', index + 1);
            if (index == -1 || ind2 == -1)
                return null;

            string temp = value.Substring(index + 1, ind2 - (index + 1)).Trim();

            return temp;
        }

        /// <summary>
        /// Takes a string and try to extract the GROUP_NAME value (as in Java).
        /// works directly with this: used in attributes.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string extractFetchGroup(string value)
        {
            // No keyword is needed here: the first pair of double quotes decides the result, so
            // FetchGroup("detail") gives detail, and text with fewer than two quotes gives null.
            if (value == null)
                return null;
            string ctemp = value.ToLower();

            // Extract the string between quotations marks
            int index = ctemp.IndexOf('\"');
            if (index == -1)
                return null;

            int ind2 = ctemp.IndexOf('\"', index + 1);
            if (ind2 == -1)
                return null;

            // An empty pair of quotes gives an empty string, not null.
            string temp = value.Substring(index + 1, ind2 - (index + 1)).Trim();

            return temp;
        }

        /// <summary>
        /// Takes a string and try to extract the APP_ID_CLS_NAME value.
        /// works indirectly with attributes: extracts it from the query,
        /// since the query is set as the value of an attribute.
        /// </summary>
        /// <param name="attributeValue"></param>
        /// <returns></returns>    
        public static string extractPartialAppIdClassName(CMWClass cls, string attributeValue)
        {
            // The minimum length is that of identity, the shortest of the four accepted
            // identifiers.
            if (attributeValue == null || attributeValue.Length < APP_ID.Length)
                return null;
            // Lets try to extract an SingleId, if we can the loosen.

            string idField = Utils.extractSingleIdField(attributeValue);
            // A single-field identity takes precedence: the declared field's type is mapped to an
            // identity class and that full name is returned. If the named field is not declared,
            // null is returned without trying the key/value entries below.
            if (idField != null)
            {
                CMWField fld = cls.getDeclaredField(idField, true);
                if (fld != null)
                {
                    // MapFieldType receives the field's type name and the qualified Class.field
                    // name.
                    String name = SingleFieldIdentity.MapFieldType(fld.getType().getName(), cls.getName() + "." + fld.getName()).FullName;
                    return name;
                }
                else return null;
            }
            string retVal = null;

            // Split into entries on the form expression:expression
            string[] entries = attributeValue.Split(',');

            // Non-C# attributes also split on ':' so a named argument written key := value yields
            // the same two tokens; RemoveEmptyEntries drops the empty pieces between adjacent
            // separators.
            char[] splitters;
            if (!cls.Language.Equals(CMLanguageCSharp))
            {
                splitters = new char[] { ':', '=', ' ' };
            }
            else
            {
                splitters = new char[] { '=', ' ' };
            }
            
            List<string> oldAppIdIdentifiers = new List<string>();
            oldAppIdIdentifiers.AddRange(new string[] {APP_ID, APP_ID_OLD, APP_ID_CLS_NAME, APP_ID_CLS_NAME_OLD});
            foreach (string pairS in entries)
            {
                // Only entries that split into exactly two tokens are considered; a value
                // containing spaces, such as typeof( OrderId ), splits into more tokens and is
                // skipped.
                string[] pair = pairS.Split(splitters, StringSplitOptions.RemoveEmptyEntries);
                if (pair.Length == 2)
                {
                    string key = pair[0].Trim();
                    string value = pair[1].Trim();
                    // Keys are matched ignoring case against all four identifiers; the first entry
                    // whose key matches also ends the outer loop.
                    foreach (string identifier in oldAppIdIdentifiers)
                    {
                        if (key.Equals(identifier, StringComparison.OrdinalIgnoreCase))
                        {
                            retVal = value;
                            break;
                        }
                    }
                    if (!String.IsNullOrEmpty(retVal))
                    {

                        break;
                    }
                }
            }
            // Example: C# text Identity=typeof(OrderId) gives the pair Identity and
            // typeof(OrderId); the prefix typeof( is removed and the trailing ) trimmed, leaving
            // OrderId. A value without the prefix is returned as found.
            if (!String.IsNullOrEmpty(retVal))
            {
                string typeOf = cls.Language.Equals(CMLanguageCSharp) ? Utils.TYPE_OF : Utils.GET_TYPE;
                if (retVal.StartsWith(typeOf, StringComparison.OrdinalIgnoreCase))
                {

                    // typeof(
                    retVal = retVal.Remove(0, typeOf.Length).Trim(')');
                }
            }

            return retVal;
        }

        // Language specific levels.
        private static bool CompareCaseInsensitive(EnvDTE.CodeType codeType)
        {
            // Only Visual Basic code gets case-insensitive field name matching on the non-partial
            // path of getCodeVariable.
            return codeType.Language.Equals(CMLanguageVB);
        }

        internal static string[] getItemTypeArray(CodeType codeType, string fldName)
        {

            // Every failure path yields an empty array: a null type, an exception while reading
            // the field, or a field that is neither generic nor carries an ItemType attribute.
            if (codeType == null)
            {
                return emptyArr;
            }
            CodeAttribute itemTypeAttribute = null;
            string typeName = null;
            bool isGeneric = false;
            try
            {
                // This attribute may not be correct in case of bi-directional associations.
                CodeVariable cvar = getCodeVariable(codeType, fldName);
                // getCodeVariable also searches the parts of partial types. A field that is not
                // found leaves isGeneric false and the attribute null, so the method returns
                // empty.
                if (cvar != null)
                {
                    // CodeTypeRef2 from EnvDTE80 exposes IsGeneric; a failed cast or a COM error
                    // lands in the catch below and gives an empty array.
                    CodeTypeRef2 typeRef = (CodeTypeRef2)cvar.Type;
                    if (typeRef.IsGeneric)
                    {
                        // For a generic field the whole type name, such as
                        // System.Collections.Generic.IList<Ns.Order>, is kept for getGenericTypes
                        // to split.
                        typeName = typeRef.AsFullName;
                        isGeneric = true;
                    }
                    else
                    {
                        itemTypeAttribute = GetItemTypeAttribute(cvar);
                    }
                }
            }
            catch (Exception) { return emptyArr; }

            if (!isGeneric && itemTypeAttribute == null)
            {
                return emptyArr;
            }
            String itemTypeValue1 = null;
            String itemTypeValue2 = null;
            String itemLanguage = null;
            if (isGeneric == false)
            {
                // The attribute text may name two types separated by its first comma; each half is
                // reduced to a bare type name by GetItemTypeName. Example: typeof(Order),
                // typeof(Line) becomes Order and Line.
                itemTypeValue1 = itemTypeAttribute.Value;
                if (itemTypeValue1 == null)
                    return new string[] { };
                itemTypeValue2 = null;
                int index = itemTypeValue1.IndexOf(',');
                if (index != -1)
                {
                    itemTypeValue2 = itemTypeValue1.Substring(index + 1);
                    itemTypeValue1 = itemTypeValue1.Substring(0, index);
                }
                // The attribute's own language decides whether typeof or GetType is looked for in
                // its text.
                itemLanguage = itemTypeAttribute.Language;
                itemTypeValue1 = Utils.GetItemTypeName(itemTypeValue1, itemLanguage);
                itemTypeValue2 = Utils.GetItemTypeName(itemTypeValue2, itemLanguage);
            }
            if (isGeneric == true)
            {
                // On the generic path the language is taken from the containing type.
                itemLanguage = codeType.Language;
                // getGenericTypes puts the generic type name at index 0 and the type arguments
                // after it, so index 1 is the first argument and index 2, when present, the
                // second.
                IList<string> parts = getGenericTypes(typeName, itemLanguage);
                if (parts == null)
                {
                    return new string[] { };
                }
                itemTypeValue1 = parts[1];
                if (parts.Count >= 3)
                    itemTypeValue2 = parts[2];
                else
                    itemTypeValue2 = null;
            }
            // Both names are normalized to System.* full names where an alias is known; a null
            // second name stays null.
            itemTypeValue1 = getActualItemType(itemTypeValue1, itemLanguage);
            itemTypeValue2 = getActualItemType(itemTypeValue2, itemLanguage);
            // One entry is returned for a single element type and two when a second type was
            // found; an empty first name gives an empty array even if a second exists.
            if (itemTypeValue1 == null || itemTypeValue1.Length == 0)
            {
                return new string[] { };
            }
            if (itemTypeValue2 == null || itemTypeValue2.Length == 0)
            {
                return new string[] { itemTypeValue1 };
            }
            else
            {
                return new string[] { itemTypeValue1, itemTypeValue2 };
            }
        }

        public static CodeVariable getCodeVariable(CodeType classCodeType, String fldName)
        {
            // Result is the first member variable named fldName, or null when none exists.
            CodeVariable var = null;
            // Have to take partial classes into account
            System.Collections.IEnumerator iter = getCodeTypeParts(classCodeType);
            // A non-null enumerator means a partial class or struct; its parts are searched in
            // order and the first part declaring the field wins. Names in parts are compared
            // ignoring case whatever the language.
            if (iter != null)
            {
                while (iter.MoveNext())
                {
                    CodeType type = (CodeType)iter.Current;
                    System.Collections.IEnumerator en1 = type.Members.GetEnumerator();
                    while (en1.MoveNext())
                    {
                        Object elem1 = en1.Current;
                        CodeVariable candidate = elem1 as CodeVariable;
                        if (candidate != null && candidate.Name.Equals(fldName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            var = candidate;
                            break;
                        }
                    }
                    // break on first partial classes who has the field.
                    if (var != null)
                        break;
                }
            }
            else
            {
                // Single-part types: only the direct members of the type are scanned.
                System.Collections.IEnumerator en1 = classCodeType.Members.GetEnumerator();
                while (en1.MoveNext())
                {
                    Object elem1 = en1.Current;
                    if (elem1 is CodeVariable)
                    {
                        CodeVariable candidate = (CodeVariable)elem1;
                        // Visual Basic ignores case here; every other language needs an exact
                        // ordinal match.
                        if (CompareCaseInsensitive(classCodeType))
                        {
                            if (candidate.Name.Equals(fldName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                var = candidate;
                                break;
                            }
                        }
                        else
                        {
                            if (candidate.Name.Equals(fldName))
                            {
                                var = candidate;
                                break;
                            }
                        }
                    }
                }
            }
            return var;
        }

        public static String getActualItemType(String itemTypeValue, String itemLanguage)
        {
            String dataTypeAlias;
            String dataType = itemTypeValue;
            // Null and names already starting with System. are returned unchanged, and unknown
            // names such as Order come back as given.
            if (itemTypeValue == null || itemTypeValue.StartsWith("System.", StringComparison.Ordinal))
                return itemTypeValue;

            if (itemLanguage != null)
            {
                // C# keys are case-sensitive, so int maps to System.Int32 while Int32 falls
                // through to the shared table.
                if (itemLanguage.Equals(CMLanguageCSharp))
                {
                    dataTypeAlias = (String)csharpDataTypeAliasMap[itemTypeValue];
                    if (dataTypeAlias != null)
                        return dataTypeAlias;
                }
                else if (itemLanguage.Equals(CMLanguageVB))
                {
                    // VB names are lowercased before lookup, so Integer and INTEGER both give
                    // System.Int32. The lowercased name also feeds the shared table below, so VB
                    // Decimal becomes decimal and resolves to System.Decimal.
                    dataType = itemTypeValue.ToLower();
                    dataTypeAlias = (String)vbDataTypeAliasMap[dataType];
                    if (dataTypeAlias != null)
                        return dataTypeAlias;
                }
            }
            // The shared table serves every language, and a null language too; outside Visual
            // Basic the name is looked up exactly as given.
            dataTypeAlias = (String)dataTypeAliasMap[dataType];
            if (dataTypeAlias != null)
                return dataTypeAlias;
            return itemTypeValue;
        }

        public static IList GetAllAppIdClasses(CodeModel[] codeModels)
        {
            // DateTime ticks are 100 ns each, so dividing by 10000 gives milliseconds on the same
            // scale as TTL.
            long currentTime = (DateTime.Now.Ticks - 621355968000000000) / 10000;
            // A cached list younger than TTL is returned, and each hit resets the fill time, so
            // calls that keep arriving within 20 seconds of each other keep reusing the same list.
            if (cache_allAppIdClasses != null && currentTime < cacheFillTime + TTL)
            {
                cacheFillTime = currentTime;
                return cache_allAppIdClasses;
            }
            // Keys are full names, so a class found in several code models or along several paths
            // is listed once; the list order follows Hashtable enumeration and is not defined.
            Hashtable foundCodeElements = new Hashtable();
            for (int i = 0; i < codeModels.Length; i++)
            {
                Utils.SearchAllTypes(codeModels[i].CodeElements, foundCodeElements, Utils.IDCLASSES);
            }
            ArrayList result = new ArrayList();

            foreach (String fullName in foundCodeElements.Keys)
            {
                result.Add(fullName);
            }
            // The fill time is taken after the search, so the TTL counts from when the list was
            // ready.
            cacheFillTime = (DateTime.Now.Ticks - 621355968000000000) / 10000;
            cache_allAppIdClasses = result;
            return result;
        }

        /// <summary>
        /// Selectors for SearchTypes: PERSCLASSES collects types carrying the Persistent attribute,
        /// IDCLASSES collects classes implementing IObjectId.
        /// </summary>
        public const int PERSCLASSES = 0;
        public const int IDCLASSES = 1;
        public static void SearchTypes(EnvDTE.CodeElement element, Hashtable foundCodeElements, int what)
        {
            // Functions, variables and properties end the recursion without looking at their
            // members.
            EnvDTE.vsCMElement kind = element.Kind;
            if (kind == vsCMElement.vsCMElementFunction ||
                 kind == vsCMElement.vsCMElementVariable ||
                 kind == vsCMElement.vsCMElementProperty)
            {
                // Functions, variables and properties hold no types.
                return;

            }
            // Namespaces whose full name is in disabledNamespaces are skipped along with
            // everything reached through them; other namespaces are searched member by member.
            if (kind == vsCMElement.vsCMElementNamespace)
            {
                String nsName = element.FullName;
                if (!disabledNamespaces.Contains(nsName))
                    Utils.SearchAllTypes(((CodeNamespace)element).Members, foundCodeElements, what);
                return;
            }
            switch (kind)
            {
                case vsCMElement.vsCMElementClass:
                case vsCMElement.vsCMElementStruct:
                case vsCMElement.vsCMElementInterface:
                    // Members are searched before the type itself is tested, so nested types are
                    // found as well as their container.
                    Utils.SearchAllTypes(((CodeType)element).Members, foundCodeElements, what);
                    switch (what)
                    {
                        case PERSCLASSES:
                            if (Utils.CheckPersClassStruct(element, kind))
                            {
                                String elementFullName = element.FullName;
                                // The Contains guard keeps the first element seen for a full name;
                                // Hashtable.Add would throw on a duplicate key.
                                if (!foundCodeElements.Contains(elementFullName))
                                {
                                    foundCodeElements.Add(elementFullName, element);
                                }
                            }
                            break;
                        case IDCLASSES:
                            if (Utils.CheckIdClass(element))
                            {
                                String elementFullName = element.FullName;
                                if (!foundCodeElements.Contains(elementFullName))
                                {
                                    foundCodeElements.Add(elementFullName, element);
                                }
                            }
                            break;
                        default:
                            // The selector is checked only here, when a class, struct or interface
                            // is reached; an unknown value throws.
                            throw new ArgumentOutOfRangeException("what", what, "Internal error, illegal enum value");
                    }
                    break;
                default:
                    // Other code types are searched for nested types; delegates and elements that
                    // are not code types end the branch.
                    if (!element.IsCodeType || element.Kind == vsCMElement.vsCMElementDelegate)
                    {
                        return;
                    }
                    Utils.SearchAllTypes(((CodeType)element).Members, foundCodeElements, what);
                    break;
            }


        }

        public static void SearchAllTypes(CodeElements elements, Hashtable foundCodeElements, int what)
        {
            // Each element is visited in collection order through SearchTypes, which calls back
            // here for members.
            IEnumerator iter = elements.GetEnumerator();
            while (iter.MoveNext())
            {
                Utils.SearchTypes((CodeElement)iter.Current, foundCodeElements, what);
            }
        }

        private static bool CheckIdClass(EnvDTE.CodeElement element)
        {
            // Only classes declared in the project qualify; structs, interfaces and external
            // classes return false.
            if (element is EnvDTE.CodeClass)
            {
                // Is this an id class?
                if (element.InfoLocation == vsCMInfoLocation.vsCMInfoLocationProject)
                {
                    try
                    {
                        IEnumerator ifElem = ((EnvDTE.CodeClass)element).ImplementedInterfaces.GetEnumerator();
                        // Implemented interfaces are compared by exact full name against
                        // IObjectId; COM and cast errors while reading them make the result false.
                        String fullName = typeof(IObjectId).FullName;
                        while (ifElem.MoveNext())
                        {
                            if (fullName.Equals(((EnvDTE.CodeInterface)ifElem.Current).FullName))
                                return true;
                        }
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                        // Item not there: external reference most likely.
                    }
                    catch (System.InvalidCastException)
                    {
                        // This is probably Win32 code.
                    }
                }
            }
            return false;
        }

        private static bool CheckPersClassStruct(EnvDTE.CodeElement element, EnvDTE.vsCMElement k)
        {
            switch (k)
            {
                case vsCMElement.vsCMElementClass:
                case vsCMElement.vsCMElementStruct:
                case vsCMElement.vsCMElementInterface:
                    // Only types declared in the project can qualify; external types and any other
                    // location return false.
                    if (element.InfoLocation == vsCMInfoLocation.vsCMInfoLocationProject)
                    {
                        if (GetPersistentAttribute(element) != null)
                        {
                            return true;
                        }
                    }
                    else if (element.InfoLocation == vsCMInfoLocation.vsCMInfoLocationExternal)
                    {
                        return false;
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// Handles partial classes.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static CodeAttribute GetPersistentAttribute(EnvDTE.CodeElement element)
        {
            if (!(element is EnvDTE.CodeType))
            {
                return null;
            }
            return GetPersistentAttribute((EnvDTE.CodeType)element);
        }
        /// <summary>
        /// Handles partial classes.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static CodeAttribute GetPersistentAttribute(EnvDTE.CodeType element)
        {
            // An instance is created only to obtain the attribute's Type, whose full name is
            // compared below.
            object persAttr = new Telerik.OpenAccess.PersistentAttribute();
            Type persType = persAttr.GetType();
            // For partial types every part's attributes are searched, so the attribute may sit on
            // any part.
            IEnumerator iter = getCodeTypeParts(element);
            if (iter != null)
            {
                while (iter.MoveNext())
                {
                    CodeType type = (CodeType)iter.Current;
                    IEnumerator it2 = type.Attributes.GetEnumerator();
                    while (it2.MoveNext())
                    {
                        Object elem = it2.Current;
                        if (elem is CodeAttribute)
                        {
                            try
                            {
                                EnvDTE.CodeAttribute ca = (EnvDTE.CodeAttribute)elem;
                                // When FullName is null the short Name is compared instead; the
                                // comparison ignores case but still needs the whole
                                // Telerik.OpenAccess.PersistentAttribute text to match.
                                string name = ca.FullName ?? ca.Name;
                                if (persType != null && name.Equals(persType.FullName, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return ca;
                                }
                            }
                            catch (System.Runtime.InteropServices.COMException) { }
                        }
                    }
                }

            }
            else
            {
                // Non-partial types read attributes from the type itself with the same comparison,
                // skipping attributes that raise COM errors.
                EnvDTE.CodeElements attrs = element.Attributes;
                IEnumerator i1 = attrs.GetEnumerator();
                while (i1.MoveNext())
                {
                    Object elem = i1.Current;
                    if (elem is CodeAttribute)
                    {
                        try
                        {
                            EnvDTE.CodeAttribute ca = (EnvDTE.CodeAttribute)elem;
                            string name = ca.FullName ?? ca.Name;
                            if (persType != null && name.Equals(persType.FullName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                return ca;
                            }
                        }
                        catch (System.Runtime.InteropServices.COMException) { }
                    }
                }
            }
            return null;
        }


        public static ArrayList GetFetchFieldAttribute(EnvDTE.CodeVariable field)
        {
            // Collects the Value text of every FetchField attribute on the field in enumeration
            // order; the list is empty, not null, when none is present.
            String fullName = typeof(OpenAccess.FetchFieldAttribute).FullName;

            ArrayList result = new ArrayList();

            EnvDTE.CodeElements attrs = field.Attributes;
            IEnumerator i1 = attrs.GetEnumerator();
            while (i1.MoveNext())
            {
                Object elem = i1.Current;
                if (elem is CodeAttribute)
                {
                    EnvDTE.CodeAttribute ca = (EnvDTE.CodeAttribute)elem;
                    string name = ca.FullName ?? ca.Name;
                    if (name.Equals(fullName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result.Add(ca.Value);
                    }
                }
            }
            return result;
        }

        public static EnvDTE.CodeAttribute GetItemTypeAttribute(EnvDTE.CodeVariable field)
        {
            // Returns the first ItemType attribute on the field or null; getItemTypeArray treats
            // null as a field without a declared element type.
            String itemTypeAttribName = typeof(OpenAccess.ItemTypeAttribute).FullName;

            EnvDTE.CodeElements attrs = field.Attributes;
            IEnumerator i1 = attrs.GetEnumerator();
            while (i1.MoveNext())
            {
                Object elem = i1.Current;
                if (elem is EnvDTE.CodeAttribute)
                {
                    EnvDTE.CodeAttribute ca = (EnvDTE.CodeAttribute)elem;
                    string name = ca.FullName ?? ca.Name;
                    if (name.Equals(itemTypeAttribName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return ca;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the whole code model depth first and returns the first type whose full name
        /// ends with name, or null.
        /// </summary>
        public static CodeType searchCodeTypePartialMatch(String name, CodeModel codeModel)
        {
            return searchCodeTypePartialMatch(name, codeModel.CodeElements);
        }

        public static CodeAttribute GetTransientAttribute(EnvDTE.CodeVariable field)
        {
            // Same first-match search as GetItemTypeAttribute, for the Transient attribute.
            String fullName = typeof(OpenAccess.TransientAttribute).FullName;

            EnvDTE.CodeElements attrs = field.Attributes;
            IEnumerator i1 = attrs.GetEnumerator();
            while (i1.MoveNext())
            {
                Object elem = i1.Current;
                if (elem is EnvDTE.CodeAttribute)
                {
                    CodeAttribute ca = (CodeAttribute)elem;
                    string name = ca.FullName ?? ca.Name;
                    if (name.Equals(fullName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return ca;
                    }
                }
            }
            return null;
        }

        private static CodeType searchCodeTypePartialMatch(String name, CodeElement element)
        {
            if (element is CodeType)
            {
                CodeType etype = (CodeType)element;
                // Suffix match with ordinal, case-sensitive comparison: any full name ending in
                // the given text matches, such as Ns.Customer for Customer.
                if (etype.FullName.EndsWith(name, StringComparison.Ordinal))
                {
                    return etype;
                }
            }
            // A type that does not match is searched for nested types; namespaces are descended,
            // while delegates and other elements end the branch.
            if (element.Kind == vsCMElement.vsCMElementNamespace)
            {
                return searchCodeTypePartialMatch(name, ((CodeNamespace)element).Members);
            }
            else if (element.IsCodeType)
            {
                if (element.Kind == vsCMElement.vsCMElementDelegate)
                {
                    return null;
                }
                return searchCodeTypePartialMatch(name, ((CodeType)element).Members);
            }
            return null;
        }

        private static CodeType searchCodeTypePartialMatch(String name, CodeElements elements)
        {
            // Stops at the first element whose subtree yields a match, so earlier elements win
            // over later ones.
            IEnumerator iter = elements.GetEnumerator();
            while (iter.MoveNext())
            {
                CodeElement e = (CodeElement)iter.Current;
                CodeType res = searchCodeTypePartialMatch(name, e);
                if (res != null)
                    return res;
            }
            return null;
        }

        public static String GetItemTypeName(String itemTypeValue, String attribLanguage)
        {
            // Null stays null, which lets getItemTypeArray pass an absent second half of the
            // attribute value.
            if (itemTypeValue == null)
                return null;
            String retVal = itemTypeValue;
            // Only Visual Basic switches to GetType; C#, Java and C++ attributes keep the typeof
            // default.
            String typeOf = "typeof";
            if (attribLanguage.Equals(CMLanguageVB))
            {
                typeOf = "GetType";
            }
            else if (attribLanguage.Equals(CMLanguageVJ))
            {
                // Java gets type from class: Customer.class.
            }
            else if (attribLanguage.Equals(CMLanguageVC))
            {
                // In C++ customer::getClassObject()
            }
            // When the keyword is present the text between the first '(' and the first ')' is
            // taken, so typeof(Ns.Order) becomes Ns.Order; otherwise the whole value goes on to
            // quote trimming.
            int startInd = itemTypeValue.IndexOf(typeOf, StringComparison.Ordinal);
            if (startInd > -1)
            {
                int fromIdx = itemTypeValue.IndexOf('(');
                int endIdx = itemTypeValue.IndexOf(')');
                if (endIdx > fromIdx)
                {
                    retVal = itemTypeValue.Substring(fromIdx + 1, endIdx - fromIdx - 1);
                }
            }
            retVal = TrimQuotesAndSpaces(retVal);

            return retVal;
        }

        private static String TrimQuotesAndSpaces(String stringIn)
        {
            // Removes double quotes at both ends, then, if a quote remains inside, removes it
            // together with the character before it, then trims whitespace. Example: a space
            // followed by "B" keeps its opening quote after the first trim because the space
            // precedes it; that quote and the space are then removed, leaving B.
            String trimChars = "\"";
            string temp = stringIn.Trim(trimChars.ToCharArray());
            int index = temp.IndexOf(trimChars, StringComparison.Ordinal);
            if (index >= 0)
                temp = temp.Remove(index - 1, 2);
            return temp.Trim();
        }


        public static String[] getGenericTypes(String name, String language)
        {
            // '<' marks C# generic syntax and '(' the Visual Basic form; for names in
            // System.Collections.Generic, System.Nullable or System.Collections.ObjectModel the
            // search starts right after the namespace text instead.
            int startInd = name.IndexOf('<');
            if (startInd == -1)
                startInd = name.IndexOf('(');
            String nullable = typeof(System.Nullable).FullName;
            if (name.StartsWith("System.Collections.Generic", StringComparison.Ordinal))
            {
                startInd = "System.Collections.Generic".Length;
            }
            else if (name.StartsWith(nullable, StringComparison.Ordinal))
            {
                startInd = nullable.Length;
            }
            else if (name.StartsWith("System.Collections.ObjectModel", StringComparison.Ordinal))
            {
                startInd = "System.Collections.ObjectModel".Length;
            }
            List<string> retList = new List<string>();
            if (startInd > -1)
            {
                // C# form first: System.Collections.Generic.Dictionary<int, Order> gives
                // Dictionary's full name, then int and Order. If no '<' follows, the Visual Basic
                // form with '(' and the Of keyword is tried.
                char fromIdx = '<';
                char endIdx = '>';
                bool wasParen = false;
                int typeStart = name.IndexOf(fromIdx, startInd);
                if (typeStart == -1)
                {
                    fromIdx = '(';
                    endIdx = ')';
                    typeStart = name.IndexOf(fromIdx, startInd);
                    wasParen = typeStart > 0;
                }
                if (typeStart > 0)
                {
                    retList.Add(name.Substring(0, typeStart));
                    // The last closing bracket ends the argument list, so brackets of nested
                    // arguments stay inside the extracted text.
                    int typeEnd = name.LastIndexOf(endIdx);
                    // Example: System.Collections.Generic.List(Of Order) finds '(' after the
                    // namespace, skips Of and its following space, and yields List's full name and
                    // Order. A parenthesized name without Of throws.
                    int idx2 = name.IndexOf("Of " /*Parentheses based generic type def in VB.NET*/, typeStart);
                    if (wasParen && idx2 == -1)
                    {
                        throw new Exception("'Of' keyword expected in type declaration.");
                    }
                    typeStart = wasParen ? idx2 + 3 : typeStart + 1;
                    String typeNames = name.Substring(typeStart, typeEnd - typeStart);
                    String[] types = typeNames.Split(',');

                    foreach (String t in types)
                    {
                        retList.Add(TrimQuotesAndSpaces(t));
                    }
                    // For System.Nullable<int> the argument is resolved through getActualItemType,
                    // so a C# name gives System.Nullable and System.Int32.
                    if (startInd == nullable.Length)
                    {
                        // The argument of a nullable type may be a language alias.
                        retList[1] = getActualItemType(retList[1], language);
                    }
                }
                else if (startInd == "System.Collections.Generic".Length)
                {
                    // Generic type name with the argument count only.
                    int postP = name.IndexOf('`', startInd);
                    // Open generic names carry only the argument count after a backtick:
                    // System.Collections.Generic.List`1 yields two entries, the name and a null
                    // slot for the unknown argument.
                    if (postP > 0)
                    {
                        String d = name.Substring(postP + 1);
                        int dims = Int32.Parse(d);
                        String[] result = new string[dims + 1];// Only the type name and the argument count are known.
                        result[0] = name.Substring(0, postP);
                        return result;
                    }
                }
            }

            // Names without an argument list give an empty array.
            return retList.ToArray();
        }

        /// <summary>
        /// Shared empty result returned by getItemTypeArray on its early failure paths.
        /// </summary>
        private static readonly string[] emptyArr = new string[] { };

        internal static IEnumerator getCodeTypeParts(EnvDTE.CodeType codeType)
        {
            // An enumerator over the parts is returned only for partial classes and structs; null
            // for any other type tells callers to read the type directly.
            IEnumerator iter = null;
            if (codeType.Kind == vsCMElement.vsCMElementClass)
            {
                // Class and struct elements are cast to their EnvDTE80 forms to read DataTypeKind
                // and Parts.
                CodeClass2 cc2 = (CodeClass2)codeType;
                if (cc2.DataTypeKind == vsCMDataTypeKind.vsCMDataTypeKindPartial)
                    iter = cc2.Parts.GetEnumerator();
            }
            else if (codeType.Kind == vsCMElement.vsCMElementStruct)
            {
                CodeStruct2 cs2 = (CodeStruct2)codeType;
                if (cs2.DataTypeKind == vsCMDataTypeKind.vsCMDataTypeKindPartial)
                    iter = cs2.Parts.GetEnumerator();
            }
            return iter;
        }

        public static String getCodeElementText(CodeElement codeElement)
        {

            // Returns the source text from the element's start point to its end point, or null if
            // the text cannot be read for any reason.
            String fullText = null;
            try
            {
                TextPoint startPoint = codeElement.StartPoint;
                TextPoint endPoint = codeElement.EndPoint;
                EditPoint ep = startPoint.CreateEditPoint();
                fullText = ep.GetText(endPoint);

            }
            catch (Exception)
            {

            }
            return fullText;
        }

        public static String getTypeDefinitionText(CodeType codeType)
        {
            // The type is treated as a code element so its whole declaration text is read.
            return getCodeElementText((CodeElement)codeType);
        }

        public static String getEnumUnderlyingType(CodeEnum codeEnum)
        {
            // Falls back to System.Int32 when the text cannot be read, no base type is written, or
            // the parsed name is not one of the eight integral System types.
            String retVal = typeof(System.Int32).FullName; // Default is int
            String underlyingType = null;
            String typeDef = getTypeDefinitionText((CodeType)codeEnum);
            String cmLanguage = codeEnum.Language;
            if (typeDef != null)
            {
                if (cmLanguage.Equals(CMLanguageCSharp))
                {
                    // C#: the text between the first ':' and the first '{' is the base type.
                    // Example: enum Color : byte { gives byte, which the shared alias table turns
                    // into System.Byte.
                    int ipos = typeDef.IndexOf(':');
                    if (ipos != -1)
                    {
                        int ipos2 = typeDef.IndexOf('{');
                        if (ipos2 != -1 && ipos < ipos2)
                        {
                            underlyingType = getActualItemType((typeDef.Substring(ipos + 1, ipos2 - (ipos + 1))).Trim(),
                                                               cmLanguage);
                        }
                    }
                }
                else if (cmLanguage.Equals(CMLanguageVB))
                {
                    // Visual Basic: the text after the first " As" up to the first line break.
                    // Example: Enum Color As Byte gives Byte, lowercased to byte and mapped to
                    // System.Byte.
                    int ipos = typeDef.IndexOf(" As", StringComparison.Ordinal);
                    if (ipos != -1)
                    {// jump " As "
                        int ipos2 = typeDef.IndexOf(Environment.NewLine, StringComparison.Ordinal);
                        if (ipos2 != -1)
                        {
                            underlyingType = getActualItemType((typeDef.Substring(ipos + "As ".Length,
                                                                                     ipos2 -
                                                                                     (ipos + "As ".Length))).Trim(),
                                                               cmLanguage);
                        }
                    }
                }
            }
            // IsIntegral is false for null, so a failed parse keeps the default.
            if (IsIntegral(underlyingType))
            {
                retVal = underlyingType;
            }
            return retVal;
        }

        public static Boolean IsIntegral(String type)
        {
            return integralTypes.Contains(type);
        }
        public static string NEXT = "Next";
        public static string KEY_NEXT = "KeyNext";
        public static string PATH = "Path";
        public static string KEY_PATH = "KeyPath";
        public static string DEPTH = "Depth";
        public static string KEY_DEPTH = "KeyDepth";

        /// <summary>
        /// Alias tables filled by the static constructor: per-language tables are consulted first,
        /// and the shared one covers the remaining spellings, java.lang names included.
        /// </summary>
        private static readonly Hashtable dataTypeAliasMap = new Hashtable();
        private static readonly Hashtable csharpDataTypeAliasMap = new Hashtable();
        /// <summary>
        /// VB keys are lowercase because getActualItemType lowercases VB names before lookup.
        /// </summary>
        private static readonly Hashtable vbDataTypeAliasMap = new Hashtable();

        /// <summary>
        /// Full names accepted as enum underlying types by IsIntegral.
        /// </summary>
        private static readonly ArrayList integralTypes = new ArrayList();

        /// <summary>
        /// Static field initializers run before this body regardless of their textual order, so
        /// disabledNamespaces, declared below, already exists here.
        /// </summary>
        static Utils()
        {
            // C# keywords here are matched case-sensitively; keywords such as byte or long are in
            // the shared table instead.
            csharpDataTypeAliasMap["bool"] = "System.Boolean";
            csharpDataTypeAliasMap["float"] = "System.Single";
            csharpDataTypeAliasMap["int"] = "System.Int32";
            csharpDataTypeAliasMap["uint"] = "System.UInt32";

            vbDataTypeAliasMap["boolean"] = "System.Boolean";
            vbDataTypeAliasMap["integer"] = "System.Int32";
            vbDataTypeAliasMap["uinteger"] = "System.UInt32";
            vbDataTypeAliasMap["date"] = "System.DateTime";

            dataTypeAliasMap["Boolean"] = "System.Boolean";
            dataTypeAliasMap["java.lang.Boolean"] = "System.Boolean";
            dataTypeAliasMap["byte"] = "System.Byte";
            dataTypeAliasMap["Byte"] = "System.Byte";
            dataTypeAliasMap["java.lang.Byte"] = "System.Byte";
            dataTypeAliasMap["sbyte"] = "System.SByte";
            dataTypeAliasMap["SByte"] = "System.SByte";
            dataTypeAliasMap["char"] = "System.Char";
            dataTypeAliasMap["Char"] = "System.Char";
            dataTypeAliasMap["decimal"] = "System.Decimal";
            dataTypeAliasMap["Decimal"] = "System.Decimal";
            dataTypeAliasMap["double"] = "System.Double";
            dataTypeAliasMap["Double"] = "System.Double";
            dataTypeAliasMap["java.lang.Double"] = "System.Double";
            dataTypeAliasMap["Int32"] = "System.Int32";
            dataTypeAliasMap["Int16"] = "System.Int16";
            dataTypeAliasMap["short"] = "System.Int16";
            dataTypeAliasMap["UInt32"] = "System.UInt32";
            dataTypeAliasMap["Int64"] = "System.Int64";
            dataTypeAliasMap["long"] = "System.Int64";
            dataTypeAliasMap["UInt64"] = "System.UInt64";
            dataTypeAliasMap["ulong"] = "System.UInt64";
            dataTypeAliasMap["UInt16"] = "System.UInt16";
            dataTypeAliasMap["ushort"] = "System.UInt16";
            dataTypeAliasMap["Single"] = "System.Single";
            dataTypeAliasMap["string"] = "System.String";
            dataTypeAliasMap["DateTime"] = "System.DateTime";
            
            // Setup the int types

            integralTypes.Add("System.Byte");
            integralTypes.Add("System.Int32");
            integralTypes.Add("System.Int64");
            integralTypes.Add("System.SByte");
            integralTypes.Add("System.Int16");
            integralTypes.Add("System.UInt32");
            integralTypes.Add("System.UInt64");
            integralTypes.Add("System.UInt16");


            // Only the keys are read; SearchTypes tests them with Contains against a namespace's
            // full name.
            Object O = "";
            // Setup disabed namespaces.
            disabledNamespaces.Add("System", O);
            disabledNamespaces.Add("Microsoft", O);
            disabledNamespaces.Add("MS.Internal", O);
        }

        /// <summary>
        /// Namespace full names SearchTypes does not enter; matching is exact, so only these three
        /// names are excluded directly.
        /// </summary>
        private static readonly Hashtable disabledNamespaces = new Hashtable(10);
    }
}
