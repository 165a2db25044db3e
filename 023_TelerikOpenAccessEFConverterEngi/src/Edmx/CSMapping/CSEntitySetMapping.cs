/*
 * Names one entity set mapping and lists its entity type mappings; the publicly settable Parent
 * links it back to the containing container mapping.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping
{
	public class CSEntitySetMapping : EdmxItem
    {
		internal CSEntitySetMapping(string name, List<CSEntityTypeMapping> entityTypeMappings)
		{
			this.Name = name;

			this.EntityTypeMappings = entityTypeMappings;
		}

		public List<CSEntityTypeMapping> EntityTypeMappings
		{
			get;
			protected set;
		}

		public CSEntityContainerMapping Parent
		{
			get;
			set;
		}
	}
}
