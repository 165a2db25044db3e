// Stands in for the data-access runtime's metadata worker: associations built with their two
// navigation ends (callers drop the ends they do not want), which join their classes when the
// association is added to the model.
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
            return this.WithEnds(new MetaForeignKeyAssociation(this.Context.NamingStrategy.GetAssociationName(source, target), type, source, target, null, null, constraint, parts), false);
        }

        /// <summary>
        /// Gives the association a source end (a collection for a join table, else a reference) and
        /// a target end (a collection unless one-to-one), named by the naming strategy.
        /// </summary>
        private T WithEnds<T>(T association, bool joinTable) where T : MetaAssociation
        {
            MetaPersistentType source = association.Source as MetaPersistentType;
            MetaPersistentType target = association.Target as MetaPersistentType;
            if (source != null && target != null)
            {
                association.SourceEnd = this.CreateEnd(source, target, joinTable, true);
                association.TargetEnd = this.CreateEnd(target, source, association.AssociationType != AssociationType.OneToOne, false);
            }
            return association;
        }

        private MetaNavigationMember CreateEnd(MetaPersistentType owner, MetaPersistentType other, bool collection, bool master)
        {
            INamingStrategy naming = this.Context.NamingStrategy;
            string propertyName = collection ? naming.GetReferencePropertyCollectionName(owner, other, null) : naming.GetReferencePropertyName(owner, other, null);
            return new MetaNavigationMember(naming.GetScalarFieldName(propertyName, string.Empty, owner), propertyName, true, other, false,
                DataAccessKind.ReadWrite, NullValueBehavior.Allow, LoadBehavior.Default, false, collection ? Multiplicity.Many : Multiplicity.ZeroOne, null, master, false, false, null);
        }

        /// <summary>Puts each end of the association into its class's members.</summary>
        private static void AttachEnds(MetaAssociation association)
        {
            if (association.SourceEnd != null && association.Source != null && !association.Source.Members.Contains(association.SourceEnd))
            {
                association.Source.Members.Add(association.SourceEnd);
            }
            if (association.TargetEnd != null && association.Target != null && !association.Target.Members.Contains(association.TargetEnd))
            {
                association.Target.Members.Add(association.TargetEnd);
            }
        }
    }
}
