/*
 * Represents the mapping between one storage entity container and one conceptual (CDM) entity
 * container, holding the entity set and association set mappings between them. Every property
 * except Parent is fixed at construction; Parent is publicly settable and links back to the owning
 * CSMapping.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping
{
	public class CSEntityContainerMapping : EdmxItem
    {
		internal CSEntityContainerMapping(string storageEntityContainer, string cdmEntityContainer, List<CSEntitySetMapping> entitySetMappings, List<CSAssociationSetMapping> associationSetMappings)
		{
			this.StorageEntityContainer = storageEntityContainer;
			this.CdmEntityContainer = cdmEntityContainer;
			this.EntitySetMappings = entitySetMappings;
			this.AssociationSetMappings = associationSetMappings;
		}

		public string StorageEntityContainer
		{
			get;
			protected set;
		}

		public string CdmEntityContainer
		{
			get;
			protected set;
		}

		public List<CSEntitySetMapping> EntitySetMappings
		{
			get;
			protected set;
		}

		public List<CSAssociationSetMapping> AssociationSetMappings
		{
			get;
			protected set;
		}

		public CSMapping Parent
		{
			get;
			set;
		}
	}
}
