/*
 * Supplies the VB details for LanguageSupport: keyword type names, comment markers, ":=" and
 * GetType syntax, and the GUID MakeLanguage matches. It also parses "Of T" generic text and emits
 * Nullable(Of T).
 */
using System;

using Telerik.OpenAccess.Sdk.Design.Core;

namespace  Telerik.OpenAccess.Sdk.Addin.Model
{
	internal class LanguageVB : LanguageSupport
	{
		private const string VBBooleanStr = "Boolean";
		private const string VBByteStr = "Byte";
		private const string VBCharStr = "Char";
		private const string VBDateTimeStr = "Date";
		private const string VBDecimalStr = "Decimal";
		private const string VBDoubleStr = "Double";
		private const string VBInt16Str = "Short";
		private const string VBInt32Str = "Integer";
		private const string VBInt64Str = "Long";
		private const string VBSingleStr = "Single";
		private const string VBStringStr = "String";

		/// <summary>
		/// Holds the 11 VB keyword type names used by Types and IsSystemType.
		/// </summary>
		private static string[] vbTypes = new string[11] {VBBooleanStr, VBByteStr, VBCharStr, VBDateTimeStr,
													 VBDecimalStr, VBDoubleStr, VBInt16Str, VBInt32Str,
													 VBInt64Str, VBSingleStr, VBStringStr};

		/// <summary>
		/// Adds "DateTime" after the VB keywords, making 12 entries.
		/// </summary>
		private static string[] vbItemTypes = new string[12] {VBBooleanStr, VBByteStr, VBCharStr, VBDateTimeStr,
														 VBDecimalStr, VBDoubleStr, VBInt16Str, VBInt32Str,
														 VBInt64Str, VBSingleStr, VBStringStr, SysDateTimeStr};

		/// <summary>
		/// Holds the apostrophe and "REM " comment markers.
		/// </summary>
		public static string[] vbComment = new string[2] {"'", "REM "};

		public override string Language
		{
			get 
			{
				return CMLanguageVB;
			}
		}

		public override string[] Types
		{
			get 
			{
				return vbTypes;
			}
		}

		public override string[] ItemTypes
		{
			get 
			{
				return vbItemTypes;
			}
		}

		public override string[] Comments
		{
			get 
			{
				return vbComment;
			}
		}

		/// <summary>
		/// Only the exact "String" is true; the check is case-sensitive.
		/// </summary>
		public override bool IsTypeAString(string typeName)
		{
			if (typeName == VBStringStr)
				return true;
			return false;
		}

		/// <summary>
		/// The named-argument assignment operator used in VB attribute arguments.
		/// </summary>
		public override string AssignmentOperator
		{
			get 
			{
				return ":=";
			}
		}

		public override string TypeOfOperatorStart
		{
			get 
			{
				return "GetType(";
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
				return AddinDefs.ImageIndexes.VB;
			}
		}

		public override bool IsSystemType(string typeName)
		{
			bool isSystemType = base.IsSystemType(typeName);
			if (isSystemType)
				return isSystemType;
			foreach (string strType in vbTypes)
			{
				if (strType == typeName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the trimmed text after the first "Of", so "Of Customer" gives "Customer". The
		/// search is case-sensitive, and text without "Of" gives "".
		/// </summary>
		public override string GetTypeNameFromGenericOneItemTypeValue(string itemTypeValue)
		{
			string typeName = "";
			int indexOfOf = itemTypeValue.IndexOf("Of", StringComparison.Ordinal);
			if (indexOfOf > -1)
			{
				typeName = itemTypeValue.Substring(indexOfOf+2);
			}
			return typeName.Trim();
		}

		/// <summary>
		/// For example, "Integer" becomes "Nullable(Of Integer)".
		/// </summary>
		public override string GetNullableDeclaration(string valueTypeName)
		{
			return "Nullable(Of " + valueTypeName + ")";
		}
	}
}
