/*
 * Offers the property-type choices for the designer. A fixed set of 20 CLR types is turned into
 * display names in the current provider's language and sorted, and GetValues returns the matching
 * full type names in the same order. Because the list is not exclusive, values outside it can
 * still be typed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Telerik.Data.Dsl
{
	class PropertyTypeConverter : LanguageDependentConverter
	{
		private static Type[] supportedTypes = new Type[]
		{
			typeof(bool),
			typeof(byte),
			typeof(System.Byte[]),
			typeof(char),
			typeof(DateTime),
			typeof(DateTimeOffset),
			typeof(decimal),
			typeof(double),
			typeof(Guid),
			typeof(short),
			typeof(int),
			typeof(long),
			typeof(object),
			typeof(sbyte),
			typeof(float),
			typeof(string),
            typeof(TimeSpan),
			typeof(ushort),
			typeof(uint),
			typeof(ulong)
		};

		List<string> displayNames;
		Dictionary<string, Type> displayNameToType;

		protected override string[] GetNames(ITypeDescriptorContext context)
		{
			LoadTypeData();

			return displayNames.ToArray();
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return false;
		}

		protected override object[] GetValues(ITypeDescriptorContext context)
		{
			LoadTypeData();

			List<string> values = new List<string>();

			foreach (string displayName in displayNames)
			{
				if (displayNameToType.ContainsKey(displayName))
				{
					Type t = displayNameToType[displayName];
					values.Add(t.FullName);
				}
			}
			return values.ToArray();
		}

		private void LoadTypeData()
		{
			// The cache is rebuilt whenever either cache is null or there is no Provider, so
			// without a provider it is rebuilt on every call.
			if (this.Provider == null || displayNames == null || displayNameToType == null)
			{
				//load supported types...
				displayNames = new List<string>();
				displayNameToType = new Dictionary<string, Type>();

				foreach (Type type in this.SupportedTypes)
				{
					string displayName = string.Empty;

					if (this.Provider != null)
					{
						string outputText = this.Provider.GetTypeOutput(new System.CodeDom.CodeTypeReference(type));

						// For example, a provider that renders System.Int32 as int gives "int
						// (System.Int32)", while one whose output EqualValue matches to the type's
						// own name gives "Int32 (System.Int32)".
						if (EqualValue(type.ToString(), outputText))
							displayName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} ({1})", type.Name, type.ToString());
						else
							displayName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} ({1})", outputText, type.ToString());
					}
					else
					{
						displayName = type.FullName;
					}

					displayNames.Add(displayName);
					// The full type name in each display name keeps the keys distinct, so Add
					// never meets a duplicate.
					displayNameToType.Add(displayName, type);
				}

				displayNames.Sort();
			}
		}

		protected virtual Type[] SupportedTypes
		{
			get
			{
				return supportedTypes;
			}
		}
	}
}
