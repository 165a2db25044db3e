// Stands in for the data-access runtime's metadata worker: a foreign-key association built from
// the key members the association editor pairs.
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public partial class MetadataWorker
    {
        /// <summary>An association whose parts pair each source (foreign-key) member with the target (identity) member at the same place, with the columns they map to.</summary>
        public MetaForeignKeyAssociation CreateMetaForeignKeyAssociation(MetaPersistentType source, MetaPersistentType target, IList<MetaPrimitiveMember> sourceMembers, IList<MetaPrimitiveMember> targetMembers, MetaConstraint constraint, AssociationType type)
        {
            List<MetaAssociationPart> parts = new List<MetaAssociationPart>();
            for (int i = 0; sourceMembers != null && i < sourceMembers.Count; i++)
            {
                MetaPrimitiveMember foreignKey = sourceMembers[i];
                MetaPrimitiveMember identity = targetMembers != null && i < targetMembers.Count ? targetMembers[i] : null;
                parts.Add(new MetaAssociationPart(AssociationPartType.ForeignKey, foreignKey == null ? null : foreignKey.Column, identity == null ? null : identity.Column)
                {
                    ForeignKeyMember = foreignKey,
                    IdentityMember = identity,
                });
            }
            return new MetaForeignKeyAssociation(this.Context.NamingStrategy.GetAssociationName(source, target), type, source, target, null, null, constraint, parts);
        }
    }
}
