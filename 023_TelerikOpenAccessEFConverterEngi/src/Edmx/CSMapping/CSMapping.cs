/*
 * Top node of one mapping in a catalog: it keeps the Space attribute value and the single entity
 * container mapping, with Parent pointing back to the CSMappingCatalog.
 */
namespace Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping
{
	public class CSMapping : EdmxItem
    {
		internal CSMapping(string space, CSEntityContainerMapping entityContainerMapping)
		{
			this.Space = space;
			this.EntityContainerMapping = entityContainerMapping;
		}

		public string Space
		{
			get;
			protected set;
		}

		public CSEntityContainerMapping EntityContainerMapping
		{
			get;
			protected set;
		}

		public CSMappingCatalog Parent
		{
			get;
			set;
		}
	}
}
