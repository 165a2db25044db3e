/*
 * Supplies the C# details for LanguageSupport: keyword type names, comment openers, attribute and
 * typeof syntax, the image index, and the code-model language GUID that MakeLanguage matches to
 * choose this class. IsSystemType extends the base test with the C# keywords.
 * GetNullableDeclaration wraps names in System.Nullable<>.
 */
using System;

using Telerik.OpenAccess.Sdk.Design.Core;

namespace  Telerik.OpenAccess.Sdk.Addin.Model
{
	internal class LanguageCSharp : LanguageSupport
	{
		private const string CSBooleanStr = "bool";
		private const string CSByteStr = "byte";
		private const string CSCharStr = "char";
		private const string CSDecimalStr = "decimal";
		private const string CSDoubleStr = "double";
		private const string CSInt16Str = "short";
		private const string CSInt32Str = "int";
		private const string CSInt64Str = "long";
		private const string CSSByteStr = "sbyte";
		private const string CSSingleStr = "float";
		private const string CSUInt16Str = "ushort";
		private const string CSUInt32Str = "uint";
		private const string CSUInt64Str = "ulong";
		private const string CSLowerStringStr = "string";

		private const string CSUpperStringStr = "String";

		/// <summary>
		/// Holds the 14 C# keywords plus "String"; used by the Types property and IsSystemType.
		/// </summary>
		private static string[] csTypes = new string[15] {CSBooleanStr, CSByteStr, CSCharStr, CSDecimalStr,
													 CSDoubleStr, CSInt16Str, CSInt32Str, CSInt64Str,
													 CSSByteStr, CSSingleStr, CSUInt16Str, CSUInt32Str, CSUInt64Str, 
													 CSLowerStringStr, CSUpperStringStr};

		/// <summary>
		/// Matches csTypes except that the last entry is "DateTime" (the base's SysDateTimeStr)
		/// instead of "String".
		/// </summary>
		private static string[] csItemTypes = new string[15] {CSBooleanStr, CSByteStr, CSCharStr, CSDecimalStr,
														 CSDoubleStr, CSInt16Str, CSInt32Str, CSInt64Str,
														 CSSByteStr, CSSingleStr, CSUInt16Str, CSUInt32Str, CSUInt64Str, 
														 CSLowerStringStr, SysDateTimeStr};

		/// <summary>
		/// Holds the line-comment and block-comment openers.
		/// </summary>
		public static string[] csComment = new string[2] {"//", "/*"};

		public override string Language
		{
			get 
			{
				return CMLanguageCSharp;
			}
		}

		public override string[] Types
		{
			get 
			{
				return csTypes;
			}
		}

		public override string[] ItemTypes
		{
			get 
			{
				return csItemTypes;
			}
		}

		public override string[] Comments
		{
			get 
			{
				return csComment;
			}
		}

		/// <summary>
		/// The check is case-sensitive and exact: "string" and "String" are true, while
		/// "System.String" is false here.
		/// </summary>
		public override bool IsTypeAString(string typeName)
		{
			if (typeName == CSLowerStringStr || typeName == CSUpperStringStr)
				return true;
			return false;
		}

		public override string AttributeStart
		{
			get 
			{
				return "[";
			}
		}

		public override string AttributeEnd
		{
			get 
			{
				return "]";
			}
		}

		public override string AssignmentOperator
		{
			get 
			{
				return "=";
			}
		}

		public override string TypeOfOperatorStart
		{
			get 
			{
				return "typeof(";
			}
		}

		public override string TypeOfOperatorEnd
		{
			get 
			{
				return ")";
			}
		}

		public override AddinDefs.ImageIndexes ImageIndex
		{
			get 
			{
				return AddinDefs.ImageIndexes.CS;
			}
		}

		/// <summary>
		/// Runs the base test first (a "System." prefix, CLR short names, blob/storage names), then
		/// the C# keywords. For example, "int" is true only through csTypes.
		/// </summary>
		public override bool IsSystemType(string typeName)
		{
			bool isSystemType = base.IsSystemType(typeName);
			if (isSystemType)
				return isSystemType;
			foreach (string strType in csTypes)
			{
				if (strType == typeName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// For example, "int" becomes "System.Nullable&lt;int&gt;".
		/// </summary>
		public override string GetNullableDeclaration(string valueTypeName)
		{
			return "System.Nullable<" + valueTypeName + ">";
		}
	}
}
