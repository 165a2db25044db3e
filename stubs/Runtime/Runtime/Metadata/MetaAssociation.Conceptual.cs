// Stands in for the data-access runtime's metadata model: the conceptual side of an association's
// key parts (the members mapped to the source-side columns that GetSourceRelationalKeys gives).
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public abstract partial class MetaAssociation
    {
        public IList<MetaPrimitiveMember> GetSourceConceptualKeys()
        {
            List<MetaPrimitiveMember> members = new List<MetaPrimitiveMember>();
            foreach (MetaAssociationPart part in this.AssociationParts)
            {
                if (part.ForeignKeyMember != null && (part.AssociationPartType == AssociationPartType.ForeignKey || part.AssociationPartType == AssociationPartType.ForeignKeyPart || part.AssociationPartType == AssociationPartType.SourcePart || part.AssociationPartType == AssociationPartType.FromKey))
                {
                    members.Add(part.ForeignKeyMember);
                }
            }
            return members;
        }
    }
}
