using System;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Design;
using Telerik.OpenAccess.Sdk.Design.BackendConfiguration;
using Telerik.OpenAccess.Sdk.Design.Helper;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.BackendConfiguration.TypeMapping
{
	/// <summary>
	/// Builds the rows shown in TypeMappingForm from project metadata. Null entries are skipped,
	/// and an empty source gives an empty list.
	/// </summary>
	internal class TypeMappingHelper
	{
		/// <summary>
		/// Create a ADO Type mapping
		/// </summary>
		public static System.Collections.ArrayList getADOTypeMappings(IMdProject project)
		{
			System.Collections.ArrayList mappings = new System.Collections.ArrayList();
			foreach (IMdRelationalTypeMapping type in project.getTypeMappings())
			{
				if (type != null)
				{
					TypeMapping _adoType = new TypeMapping(type);
					mappings.Add(_adoType);
				}
			}
			return mappings;
		}

		/// <summary>
		/// Create a CLR type mapping
		/// </summary>
		/// <returns>A list of TypeMapping entries</returns>
		public static System.Collections.ArrayList getCLRTypeMappings(IMdProject project, Model.LanguageSupport _language)
		{
			System.Collections.ArrayList mappings = new System.Collections.ArrayList();

			// Only types that _language supports become rows.
			foreach (IMdRelationalDotnetTypeMapping dotnettype in project.getJavaTypeMappings())
			{
				if (dotnettype != null)
				{
					string clsName = dotnettype.getJavaType();
					if (_language.IsTypeSupported(clsName))
					{
						string langName = GetLanguageSpecificName(clsName, _language);
						TypeMapping _adoType = new TypeMapping(dotnettype, langName);
						mappings.Add(_adoType);
					}
				}
			}
			return mappings;
		}

		/// <summary>
		/// Only System.Nullable generics are rewritten, into the language's nullable declaration.
		/// Any other name comes back unchanged. Example: "System.Nullable`1[[System.Int32,
		/// mscorlib]]" gives the declaration for "System.Int32".
		/// </summary>
		private static string GetLanguageSpecificName(string _clsName, LanguageSupport _language)
		{
			string langClsName = _clsName;
			string[] _typeGenerics = handleGenerics(langClsName);
			if (_typeGenerics != null && _typeGenerics[0].StartsWith("System.Nullable", StringComparison.Ordinal))
			{
				langClsName = _language.GetNullableDeclaration(_typeGenerics[1]);
			}
			return langClsName;
		}

		/// <summary>
		/// Adjusts the a class name according to what format needs to go
		/// to the Backend Configuration. If the class contains generics,
		/// assumes that it is in the Java format, i.e. Generic`1[[Type]],
		/// where the Type may not have a namespace specified if it is
		/// in System namespace. The signature contains a `nunber, where the number
		/// is the number of generic types that the generic class uses.
		/// This is converted to a .Net format Generic(Of Type)
		/// If no generics, then this method just returns the string.
		/// </summary>
		/// <param name="dotNetClsName"></param>
		/// <returns>A string[] array of the conversions. The zero index
		/// has the converted class name, the rest are the specific generics.
		/// 
		/// Returns null if no generics involved.</returns>
		private static string[] handleGenerics(string dotNetClsName)
		{
			// int.Parse throws a FormatException if the text between the backtick and the first
			// '[' is not a number.
			int firstGenericIndx = dotNetClsName.IndexOf('`');
			if (firstGenericIndx != -1)
			{
				int end = dotNetClsName.Length;
				int start = dotNetClsName.IndexOf('[', firstGenericIndx);
				// With no '[' the whole tail is the count and index 0 gets the full name.
				if (start == -1) { start = end; }
				int numGenerics = int.Parse(dotNetClsName.Substring(firstGenericIndx + 1,
					start - firstGenericIndx - 1));
				string[] namespaces = new string[numGenerics + 1];
				namespaces[0] = dotNetClsName.Substring(0, start);
				bool hasArrayBrackets = false;
				if (start + 1 < end)
				{
					hasArrayBrackets = dotNetClsName[start + 1] == '[';
					// If there's only one set of brackets, just ignore them
					if (!hasArrayBrackets && dotNetClsName[start + 1] == ']')
					{
						// [] are just consumed, don't keep them
						string arrayBrackets =
							dotNetClsName.Substring(firstGenericIndx, end - firstGenericIndx);
					}
				}
				// Only the double-bracket form fills the generic slots. Otherwise they stay null,
				// while the array still has numGenerics + 1 entries.
				if (hasArrayBrackets)
				{
					// Hibernate says there are definitely more than one set of brackets,
					// So, only need to look for two brackets here
					// .NET arrays have specific signatures, that we do not need to worry about here
					for (int i = 0; start < end && i < numGenerics; )
					{
						while (start < end && dotNetClsName[start] == '[')
						{
							start++;
						}
						string className = dotNetClsName.Substring(start);
						int endClsName = className.IndexOf(',');
						i++;
						if (endClsName < 0)
						{
							int closeIndx = className.IndexOf(']');
							namespaces[i] = closeIndx < 0 ? className : className.Substring(0, closeIndx);
						}
						else
						{
							// Text from the first comma on is dropped, such as "mscorlib" in
							// "System.Int32, mscorlib".
							namespaces[i] = className.Substring(0, endClsName);
						}
					}
				}
				return namespaces;
			}
			return null;
		}
	}
}
