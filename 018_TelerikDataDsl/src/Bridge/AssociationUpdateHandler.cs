/*
 * Keeps the designer associations of one domain class in step with relational changes to the
 * constraints behind them. The base UpdateDslItems drives it: GetConceptualItems gathers the
 * distinct associations reachable through the persistent type's navigation members, and
 * GetRelationalItems turns each into the constraints that back it, which are then matched against
 * changed entries. A match whose change is ChangedAndMoved deletes the designer link and the
 * metadata association. Added constraints found in the type's own table are not turned into
 * associations here; they are collected in AddedConstraints during UpdateDslItems instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata;
using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl.Bridge
{
    using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;
    internal class AssociationUpdateHandler : DslItemUpdateHandler<Association, MetaConstraint, MetaAssociation>
    {
        #region Private fields

        /// <summary>
        /// Designer class whose links, at both ends, are searched by GetDslItem.
        /// </summary>
        private DomainClass metaClass;

        /// <summary>
        /// Supplies the navigation members to scan and the table that added constraints must belong
        /// to.
        /// </summary>
        private MetaPersistentType persistentType;

        /// <summary>
        /// Filled by AddNewConceptualItem; this class never clears it, so it grows with each update
        /// run.
        /// </summary>
        private List<MetaConstraint> addedConstraints;

        #endregion // Private fields

        public AssociationUpdateHandler(
            DomainClass metaClass,
            MetaPersistentType persistentType,
            MetadataWorker worker)
            : base(worker)
        {
            this.metaClass = metaClass;
            this.persistentType = persistentType;
            this.addedConstraints = new List<MetaConstraint>();
        }

        #region Overrides

        /// <summary>
        /// Called by the base only when the matching change is ChangedAndMoved; it drops both the
        /// designer link and the metadata association.
        /// </summary>
        protected override void RemoveDslItem(Association dslItem, MetaAssociation conceptualItem)
        {
            dslItem.Delete();
            this.MetadataWorker.RemoveAssociation(conceptualItem);
        }

        protected override IList<MetaAssociation> GetConceptualItems()
        {
            List<MetaAssociation> associations = new List<MetaAssociation>();
            // Several navigation members can share one association, so Contains keeps each
            // association once; two members pointing at association A give a list holding A once.
            foreach (MetaMember member in this.persistentType.Members)
            {
                MetaNavigationMember navMember = member as MetaNavigationMember;
                if (navMember != null)
                {
                    MetaAssociation association = navMember.Association;
                    if (association != null && !associations.Contains(association))
                    {
                        associations.Add(association);
                    }
                }
            }

            return associations;
        }

        /// <summary>
        /// Foreign-key associations yield their single constraint, and join-table associations
        /// yield every non-null constraint of the join table. Other kinds, or missing parts, yield
        /// an empty list, so the base finds no change entry and skips the association.
        /// </summary>
        protected override List<MetaConstraint> GetRelationalItems(MetaAssociation conceptualItem)
        {
            List<MetaConstraint> metaConstraints = new List<MetaConstraint>();
            MetaForeignKeyAssociation fkAssociation = conceptualItem as MetaForeignKeyAssociation;
            if (fkAssociation != null)
            {
                MetaConstraint metaConstraint = fkAssociation.Constraint;
                if (metaConstraint != null)
                {
                    metaConstraints.Add(metaConstraint);
                }
            }
            else
            {
                MetaJoinTableAssociation joinTableAssociation = conceptualItem as MetaJoinTableAssociation;
                if (joinTableAssociation != null)
                {
                    MetaTable joinTable = joinTableAssociation.JoinTable;
                    if (joinTable != null)
                    {
                        foreach (MetaConstraint metaConstraint in joinTable.Constraints)
                        {
                            if (metaConstraint != null)
                            {
                                metaConstraints.Add(metaConstraint);
                            }
                        }
                    }
                }
            }

            return metaConstraints;
        }

        protected override Association GetDslItem(MetaAssociation conceptualItem)
        {
            // Links at both ends of metaClass are gathered, so the association is found whichever
            // side the class is on.
            List<Association> associations = new List<Association>();
            associations.AddRange(Association.GetLinksToSources(this.metaClass));
            associations.AddRange(Association.GetLinksToTargets(this.metaClass));

            Guid dslId = DslBridge.GetIdValueForMetaItem(conceptualItem);
            // An item with no stored designer id cannot match any link; the null result makes the
            // base skip updating the designer item.
            if (dslId == Guid.Empty)
            {
                return null;
            }

            foreach (Association association in associations)
            {
                if (association.Id == dslId)
                {
                    return association;
                }
            }

            return null;
        }

        /// <summary>
        /// Because the old item and the default mapping are both null, UpdateConceptualItem returns
        /// an empty list. The null property map also makes UpdateDslItem return at once, so
        /// existing associations are only ever removed, never updated.
        /// </summary>
        protected override MetaAssociation GetOldConceptualItem(MetaConstraint relationalItem)
        {
            return null;
        }

        protected override MetaAssociation DefaultMapRelationalItem(MetaConstraint relationalItem)
        {
            return null;
        }

        protected override List<PropertyMap<Association, MetaAssociation>> GetPropertyMap()
        {
            return null;
        }

        protected override void AddNewDslItem(MetaAssociation conceptualItem)
        {
        }

        /// <summary>
        /// Only a constraint in the persistent type's own table that the comparer rates equal to
        /// the added one counts. Constraints added to other tables return null and the base skips
        /// them.
        /// </summary>
        protected override MetaConstraint FindAddedRelationalItem(MetaConstraint fromItem)
        {
            if (fromItem == null)
            {
                return null;
            }

            MetaConstraintComparer constraintComparer = new MetaConstraintComparer();

            MetaTable table = this.persistentType.Table;
            MetaConstraint addedConstraint = table.Constraints.FirstOrDefault(
                (constraint) => { return constraintComparer.Compare(fromItem, constraint) == 0; });

            return addedConstraint;
        }

        /// <summary>
        /// Returning null stops the base from calling AddNewDslItem, so recording the constraint is
        /// the only effect.
        /// </summary>
        protected override MetaAssociation AddNewConceptualItem(MetaConstraint relationalItem)
        {
            if (relationalItem != null)
            {
                this.addedConstraints.Add(relationalItem);
            }

            return null;
        }

        /// <summary>
        /// The base defaults NewItemOptions to AddNewMembersOnly, so constraints are collected
        /// unless the option is set to another value.
        /// </summary>
        public override bool CanAddNewItem()
        {
            return this.NewItemOptions == Telerik.Data.Dsl.Bridge.NewItemOptions.AddAll ||
                this.NewItemOptions == Telerik.Data.Dsl.Bridge.NewItemOptions.AddNewMembersOnly;
        }

        #endregion // Overrides

        #region Public properties

        public List<MetaConstraint> AddedConstraints
        {
            get
            {
                return this.addedConstraints;
            }
        }

        #endregion // Public properties
    }
}
