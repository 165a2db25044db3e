/*
 * Chosen for the CMLanguageVJ GUID; it keeps the base syntax defaults but supports "java."- and
 * library-prefixed names instead of "System." ones.
 */
using System;

using Telerik.OpenAccess.Sdk.Design.Core;

namespace Telerik.OpenAccess.Sdk.Addin.Model
{
	internal class LanguageVJ : LanguageSupport
	{

		public override string Language
		{
			get 
			{
				return CMLanguageVJ;
			}
		}

		public override bool IsTypeSupported(string typeName)
		{
			return (typeName.StartsWith(LanguageDefs.JavaStr, StringComparison.Ordinal) || typeName.StartsWith("Telerik.OpenAccess.", StringComparison.Ordinal));
		}
	}
}
