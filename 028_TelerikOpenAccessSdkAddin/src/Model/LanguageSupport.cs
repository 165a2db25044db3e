/*
 * Serves as the base for per-language helpers that read and generate source through the Visual
 * Studio code model. MakeLanguage picks a subclass from the code model's language GUID, and base
 * members supply empty syntax defaults that subclasses override. GetItemTypeKind classifies a
 * field's type as a list, dictionary, generic list or generic dictionary, first by name and then
 * by walking base classes and interfaces. GetAutoValueKind maps integer and date/time fields to
 * auto-value kinds. The item-type parsers pull type names out of attribute argument text such as
 * typeof(X) or GetType(X).
 */
using System;
using System.Collections;
using EnvDTE;
using Microsoft.Win32;
using Microsoft.VisualStudio.Data;

using Telerik.OpenAccess.Sdk.Design.Core;
using Telerik.OpenAccess.Metadata.Relational;

namespace  Telerik.OpenAccess.Sdk.Addin.Model
{
	internal abstract class LanguageSupport
	{
		/// <summary>
		/// CLR short names accepted as system types without a namespace.
		/// </summary>
		private static string[] systemTypes = new string[9] {"DateTime", "Int16", "Int32", "Int64", "SByte", "TimeSpan", 
													 "UInt16", "UInt32", "UInt64"};
		/// <summary>
		/// The library's blob and storage types, in both qualified and short form, which
		/// IsSystemType also accepts.
		/// </summary>
		private static string[] fastObjectsTypes = new string[4] {"Telerik.OpenAccess.Blob",
														"Blob",
														"Telerik.OpenAccess.Storage",
														"Storage"};

		private const string IListLongStr = "System.Collections.IList";
		private const string IListShortStr = "IList";
		private const string ICollectionLongStr = "System.Collections.ICollection";
		private const string ICollectionShortStr = "ICollection";
		private const string ArrayListLongStr = "System.Collections.ArrayList";
		private const string ArrayListShortStr = "ArrayList";
		private const string QueueLongStr = "System.Collections.Queue";
		private const string QueueShortStr = "Queue";
		private const string StackLongStr = "System.Collections.Stack";
		private const string StackShortStr = "Stack";

		private const string GenericIListLongStr = "System.Collections.Generic.IList";
		private const string GenericICollectionLongStr = "System.Collections.Generic.ICollection";
		private const string GenericObservableCollectionLongStr = "System.Collections.ObjectModel.ObservableCollection";

		private const string TrackedBindingList = "Telerik.OpenAccess.TrackedBindingList";
		private const string TrackedList = "Telerik.OpenAccess.TrackedList";

		private const string IDictionaryLongStr = "System.Collections.IDictionary";
		private const string IDictionaryShortStr = "IDictionary";
		private const string HashtableLongStr = "System.Collections.Hashtable";
		private const string HashtableShortStr = "Hashtable";
		private const string SortedListLongStr = "System.Collections.SortedList";
		private const string SortedListShortStr = "SortedList";
		private const string GenericIDictionaryLongStr = "System.Collections.Generic.IDictionary";

		private const string blobLongStr = "Telerik.OpenAccess.Blob";
		private const string blobShortStr = "Blob";
		private const string storageLongStr = "Telerik.OpenAccess.Storage";
		private const string storageShortStr = "Storage";

		protected const string SysDateTimeStr = "DateTime";
		protected const string SysInt16Str = "Int16";
		protected const string SysInt32Str = "Int32";
		protected const string SysInt64Str = "Int64";
		protected const string SysSByteStr = "SByte";
		protected const string SysTimeSpanStr = "TimeSpan";

		protected const string SysByteStr = "Byte";
		protected const string SysUInt16Str = "UInt16";
		protected const string SysUInt32Str = "UInt32";
		protected const string SysUInt64Str = "UInt64";

		protected const string SysSystemDateTimeStr = "System.DateTime";
		protected const string SysSystemInt16Str = "System.Int16";
		protected const string SysSystemInt32Str = "System.Int32";
		protected const string SysSystemInt64Str = "System.Int64";
		protected const string SysSystemSByteStr = "System.SByte";
		protected const string SysSystemTimeSpanStr = "System.TimeSpan";
		
		protected const string SysSystemByteStr = "System.Byte";
		protected const string SysSystemUInt16Str = "System.UInt16";
		protected const string SysSystemUInt32Str = "System.UInt32";
		protected const string SysSystemUInt64Str = "System.UInt64";

		/// <summary>
		/// Language GUIDs compared exactly, including braces and letter case, against
		/// CodeModel.Language in MakeLanguage.
		/// </summary>
		public const string CMLanguageCSharp = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
		public const string CMLanguageVB = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
		public const string CMLanguageVJ = "{E6FDF8BF-F3D1-11D4-8576-0002A516ECE8}";
		public const string CMLanguageVC = "{B5E9BD32-6D3E-4B5D-925E-8A43B79820B4}";

		public abstract string Language
		{
			get;
		}

		/// <summary>
		/// Uses the code model of the wrapped DTE project.
		/// </summary>
		public static LanguageSupport MakeLanguage(VAProject project)
		{
			return MakeLanguage(project.DteProject.CodeModel);
		}

		/// <summary>
		/// Returns null when the code model is null or its language matches none of the four GUIDs,
		/// so callers must handle a null result.
		/// </summary>
		public static LanguageSupport MakeLanguage(CodeModel codeModel)
		{
			if (codeModel != null)
			{
				String codeModelLanguage = codeModel.Language;
				switch (codeModelLanguage)
				{
					case CMLanguageCSharp:
					{
						return new LanguageCSharp();
					}
					case CMLanguageVB:
					{
						return new LanguageVB();
					}
					case CMLanguageVJ:
					{
						return new LanguageVJ();
					}
					case CMLanguageVC:
					{
						return new LanguageVC();
					}
				}
			}

			return null;
		}

		/// <summary>
		/// The base returns empty arrays, which the VC and VJ subclasses keep because they do not
		/// override these members.
		/// </summary>
		public virtual string[] Types
		{
			get 
			{
				return new string[0];
			}
		}

		public virtual string[] ItemTypes
		{
			get 
			{
				return new string[0];
			}
		}

		public virtual string[] Comments
		{
			get 
			{
				return new string[0];
			}
		}

		public virtual bool IsTypeAString(string typeName)
		{
			return false;
		}

		public virtual string AttributeStart
		{
			get 
			{
				return "";
			}
		}

		public virtual string AttributeEnd
		{
			get 
			{
				return "";
			}
		}

		public virtual string AssignmentOperator
		{
			get 
			{
				return "";
			}
		}

		public virtual string TypeOfOperatorStart
		{
			get 
			{
				return "";
			}
		}

		public virtual string TypeOfOperatorEnd
		{
			get 
			{
				return "";
			}
		}

		public virtual AddinDefs.ImageIndexes ImageIndex
		{
			get 
			{
				return AddinDefs.ImageIndexes.Language;
			}
		}

		/// <summary>
		/// Subclasses call this first and then add their own keyword lists.
		/// </summary>
		public virtual bool IsSystemType(string typeName)
		{
			// Only a prefix at position 0 counts: "System.Guid" is true, while "My.System.X" fails
			// this test.
			int index = typeName.IndexOf(LanguageDefs.SystemStr);
			if (index == 0)
				return true;

			foreach (string strType in systemTypes)
			{
				if (strType == typeName)
					return true;
			}

			foreach (string strType in fastObjectsTypes)
			{
				if (strType == typeName)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns Invalid for non-variables, for array or "other" type references, and whenever
		/// the code model throws.
		/// </summary>
		public AddinDefs.ItemTypeKind GetItemTypeKind(VSCodeElement element)
		{
			AddinDefs.ItemTypeKind kind = AddinDefs.ItemTypeKind.Invalid;
			try
			{
				if (element.Kind == vsCMElement.vsCMElementVariable)
				{
					CodeVariable var = element.DteCodeElement as CodeVariable;
					CodeTypeRef type = var.Type;
					if (type.TypeKind == vsCMTypeRef.vsCMTypeRefArray ||
						type.TypeKind == vsCMTypeRef.vsCMTypeRefOther)
						return kind;
					// Builds a namespace-qualified name for the flat lookup; for example,
					// "System.Collections" + "." + "ArrayList" gives IList.
					string typeString = type.CodeType.Namespace.FullName + '.' + type.CodeType.Name;
					kind = GetItemTypeKindFlat(typeString);
					if (kind == AddinDefs.ItemTypeKind.Invalid)
					{
						CodeType codeType = null;
						try
						{
							codeType = type.CodeType;
						}
						catch (Exception)
						{

						}
						if (codeType != null)
						{
							CodeElements bases = null;
							// Classes and interfaces expose Bases, while structs are searched
							// through their implemented interfaces.
							if (codeType.Kind == vsCMElement.vsCMElementClass ||
								codeType.Kind == vsCMElement.vsCMElementInterface)
							{
								bases = codeType.Bases;
							}
							else if (codeType.Kind == vsCMElement.vsCMElementStruct)
							{
								bases = (codeType as CodeStruct).ImplementedInterfaces;
							}
							if (bases != null)
							{
								kind = CheckRecursively4CollectionType(bases);
							}
							// A class's implemented interfaces are checked only after its base
							// chain gives no match, for example a class derived from object that
							// implements IDictionary.
							if (kind == AddinDefs.ItemTypeKind.Invalid &&
								codeType.Kind == vsCMElement.vsCMElementClass)
							{
								kind = CheckRecursively4CollectionType((codeType as CodeClass).ImplementedInterfaces);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				//Getting exception from a CodeTypeRef. This type is not supported
			}
			return kind;
		}

		/// <summary>
		/// Searches depth-first, checking each type element by name, then its bases, then its
		/// implemented interfaces. It returns the first kind found, or Invalid when nothing
		/// matches.
		/// </summary>
		private AddinDefs.ItemTypeKind CheckRecursively4CollectionType(CodeElements elements)
		{
			AddinDefs.ItemTypeKind kind = AddinDefs.ItemTypeKind.Invalid;
			foreach (CodeElement baseElement in elements)
			{
				if (baseElement.IsCodeType)
				{
					CodeType baseType = baseElement as CodeType;
					string baseName = baseType.FullName;
					// Cuts off generic arguments so that "System.Collections.Generic.IList<Foo>"
					// matches the generic IList name; '(' covers the VB "(Of ...)" form.
					int argsIdx = baseName.IndexOfAny(new char[] { '<', '(' });
					if (argsIdx >= 0)
						baseName = baseName.Substring(0, argsIdx);
					kind = GetItemTypeKindFlat(baseName);
					if (kind == AddinDefs.ItemTypeKind.Invalid)
					{
						if (baseType.Kind == vsCMElement.vsCMElementClass ||
							baseType.Kind == vsCMElement.vsCMElementInterface)
						{
							kind = CheckRecursively4CollectionType(baseType.Bases);
							if (kind == AddinDefs.ItemTypeKind.Invalid)
							{
								CodeElements ifaces = null;
								if (baseType.Kind == vsCMElement.vsCMElementClass)
								{
									ifaces = (baseType as CodeClass).ImplementedInterfaces;
								}
								else if (baseType.Kind == vsCMElement.vsCMElementStruct)
								{
									ifaces = (baseType as CodeStruct).ImplementedInterfaces;
								}
								if (ifaces != null)
								{
									kind = CheckRecursively4CollectionType(ifaces);
								}
							}
						}
					}
					// Stopping at the first match keeps later sibling elements from overwriting it
					// with Invalid.
					if (kind != AddinDefs.ItemTypeKind.Invalid)
						 break;
				}
			}
			return kind;
		}

		/// <summary>
		/// Uses exact name matches; short names cover unqualified types. The tracked list types are
		/// matched by prefix so that any generic suffix is ignored.
		/// </summary>
		private AddinDefs.ItemTypeKind GetItemTypeKindFlat(string type)
		{
			AddinDefs.ItemTypeKind itemKind = AddinDefs.ItemTypeKind.Invalid;
			switch (type)
			{
				case IListLongStr:
				case IListShortStr:
				case ICollectionLongStr:
				case ICollectionShortStr:
				case ArrayListLongStr:
				case ArrayListShortStr:
				case QueueLongStr:
				case QueueShortStr:
				case StackLongStr:
				case StackShortStr:
				{
					itemKind = AddinDefs.ItemTypeKind.IList;
					break;
				}
				case IDictionaryLongStr:
				case IDictionaryShortStr:
				case HashtableLongStr:
				case HashtableShortStr:
				case SortedListLongStr:
				case SortedListShortStr:
				{
					itemKind = AddinDefs.ItemTypeKind.IDictionary;
					break;
				}
				case GenericIListLongStr:
				case GenericICollectionLongStr:
				case GenericObservableCollectionLongStr:
				{
					itemKind = AddinDefs.ItemTypeKind.GenericIList;
					break;
				}
				case GenericIDictionaryLongStr:
				{
					itemKind = AddinDefs.ItemTypeKind.GenericIDictionary;
					break;
				}
				default:
				{
					if (type.StartsWith(TrackedBindingList, StringComparison.Ordinal))
					{
						itemKind = AddinDefs.ItemTypeKind.GenericIList;
						break;
					}
					else if (type.StartsWith(TrackedList, StringComparison.Ordinal))
					{
						itemKind = AddinDefs.ItemTypeKind.GenericIList;
						break;
					}
					else
					{
						itemKind = AddinDefs.ItemTypeKind.Invalid;
						break;
					}
				}
			}
			return itemKind;
		}

		/// <summary>
		/// "typeof(Foo.Bar)" gives "Foo.Bar", and "GetType(Foo)" gives "Foo". Text with neither
		/// keyword is trimmed of quotes and spaces. If no ')' follows the first '(', the result is
		/// "".
		/// </summary>
		public string GetTypeNameFromOneItemTypeValue(string itemTypeValue)
		{
			string typeName = "";
			int indexOfType = itemTypeValue.IndexOf("typeof", StringComparison.Ordinal);
			int indexOfGetType = itemTypeValue.IndexOf("GetType", StringComparison.Ordinal);
			// typeof takes precedence when both keywords appear.
			if (indexOfType == -1 && indexOfGetType != -1)
				indexOfType = indexOfGetType;
			if (indexOfType == -1)
			{
				typeName = Telerik.OpenAccess.Sdk.Addin.Utility.StringHelper.TrimQuotesAndSpaces(itemTypeValue);
			}
			else
			{
				int braceIdx = itemTypeValue.IndexOf('(');
				int lastBraceIdx = itemTypeValue.LastIndexOf(')');
				if (lastBraceIdx > braceIdx)
				{
					// Takes the text between the first '(' and the last ')'.
					typeName = itemTypeValue.Substring(braceIdx+1, lastBraceIdx-braceIdx-1);
				}
			}
			return typeName;
		}

		public virtual string GetTypeNameFromGenericOneItemTypeValue(string itemTypeValue)
		{
			return itemTypeValue.Trim();
		}

		/// <summary>
		/// Splits on commas: two parts fill both names, one part fills only typeName1, and three or
		/// more parts leave both as "".
		/// </summary>
		public void GetTypeNameFromTwoItemTypeValue(string itemTypeValue, ref string typeName1, ref string typeName2)
		{
			string delimiter = ",";
			string[] strings = itemTypeValue.Split(delimiter.ToCharArray());
			typeName1 = "";
			typeName2 = "";
			if (strings.Length == 2)
			{
				typeName1 = GetTypeNameFromOneItemTypeValue(strings[0]);
				typeName2 = GetTypeNameFromOneItemTypeValue(strings[1]);
			}
			else if (strings.Length == 1)
			{
				typeName1 = GetTypeNameFromOneItemTypeValue(strings[0]);
			}
		}

		/// <summary>
		/// Returns Number for the eight integer types and TimeStamp for DateTime/TimeSpan. Anything
		/// else, or any exception, gives NotSupported.
		/// </summary>
		public AddinDefs.AutoValueKind GetAutoValueKind(VSCodeElement element)
		{
			AddinDefs.AutoValueKind autoValueKind = AddinDefs.AutoValueKind.NotSupported;
			try
			{
				if (element.Kind == vsCMElement.vsCMElementVariable)
				{
					CodeVariable var = element.DteCodeElement as CodeVariable;
					CodeTypeRef type = var.Type;
					string typeString = type.CodeType.Namespace.FullName + '.' + type.CodeType.Name;
					switch (typeString)
					{
						case SysSystemSByteStr:
						case SysSystemInt16Str:
						case SysSystemInt32Str:
						case SysSystemInt64Str:
						case SysSystemByteStr:
						case SysSystemUInt16Str:
						case SysSystemUInt32Str:
						case SysSystemUInt64Str:
						{
							autoValueKind = AddinDefs.AutoValueKind.Number;
							break;
						}
						case SysSystemDateTimeStr:     
						case SysSystemTimeSpanStr:   
						{
							autoValueKind = AddinDefs.AutoValueKind.TimeStamp;
							break;
						}
					}
				}
			}
			catch (Exception)
			{

			}
			return autoValueKind;
		}

		/// <summary>
		/// The base returns the name unchanged; C# and VB wrap it in their nullable syntax.
		/// </summary>
		public virtual string GetNullableDeclaration(string valueTypeName)
		{
			return valueTypeName;
		}

		/// <summary>
		/// Uses a prefix test: "System.Int32" and names under the library's own namespace pass,
		/// while an unqualified "int" fails.
		/// </summary>
		public virtual bool IsTypeSupported(string typeName)
		{
			return (typeName.StartsWith("System.", StringComparison.Ordinal) || typeName.StartsWith("Telerik.OpenAccess.", StringComparison.Ordinal));
		}
	}
}
