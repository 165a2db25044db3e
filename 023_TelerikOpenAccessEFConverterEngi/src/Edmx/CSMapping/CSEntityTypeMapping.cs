/*
 * Maps one entity type to its mapping fragment, optionally with modification function mappings,
 * and offers name-based lookups into that fragment.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping
{
	public class CSEntityTypeMapping : EdmxItem
	{
		public CSEntityTypeMapping(string typeName, CSMappingFragment mappingFragment)
		{
			this.TypeName = typeName;

			this.MappingFragment = mappingFragment;
		}

		public string TypeName
		{
			get;
			protected set;
		}

		public CSMappingFragment MappingFragment
		{
			get;
			protected set;
		}
		
		public CSEntitySetMapping Parent
		{
			get;
			set;
		}

		public CSModificationFunctionMapping ModificationFunctionMapping
		{
			get;
			set;
		}

		/// <summary>
		/// Returns null, not an exception, when the fragment has no scalar property with that name.
		/// </summary>
		public CSScalarProperty GetScalarPropertyByPropertyName(string propertyName)
		{
			return this.MappingFragment.ScalarProperties.FirstOrDefault(p => p.Name == propertyName);
		}

		/// <summary>
		/// Strips an IsTypeOf wrapper: "IsTypeOf(Model.Customer)" gives "Model.Customer",
		/// "Model.Customer" is returned unchanged, and a null or empty TypeName gives null.
		/// </summary>
		public string TypeNameNormalized
		{
			get 
			{
				if(string.IsNullOrEmpty(this.TypeName) == true)
				{
					return null;
				}
				string isTypeOfPattern = "^IsTypeOf\\((?<type>.+)\\)$";
				Match match = Regex.Match(this.TypeName, isTypeOfPattern);
				Group g = match.Groups["type"];
				if(match.Success == true && g != null && g.Success == true)
				{
					return g.Value;
				}
				return this.TypeName;
			}
		}
	}
}
