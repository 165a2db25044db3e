// Stands in for the data-access runtime's metadata model: associations between persistent types
// (foreign-key and join-table) with their two navigation ends and their key parts.
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public abstract partial class MetaAssociation : MetaItem
    {
        private MetaNavigationMember sourceEnd;
        private MetaNavigationMember targetEnd;
        private readonly List<MetaAssociationPart> associationParts;

        protected MetaAssociation(string name, AssociationType type, MetaType source, MetaType target, MetaNavigationMember sourceEnd, MetaNavigationMember targetEnd, IList<MetaAssociationPart> associationParts)
        {
            this.Name = name;
            this.AssociationType = type;
            this.Source = source;
            this.Target = target;
            this.associationParts = associationParts == null ? new List<MetaAssociationPart>() : new List<MetaAssociationPart>(associationParts);
            this.SourceEnd = sourceEnd;
            this.TargetEnd = targetEnd;
        }

        public AssociationType AssociationType { get; set; }

        public MetaType Source { get; set; }

        public MetaType Target { get; set; }

        /// <summary>The navigation member on the source side; it points back at this association.</summary>
        public MetaNavigationMember SourceEnd
        {
            get { return this.sourceEnd; }
            set { this.SetEnd(ref this.sourceEnd, value); }
        }

        /// <summary>The navigation member on the target side; it points back at this association.</summary>
        public MetaNavigationMember TargetEnd
        {
            get { return this.targetEnd; }
            set { this.SetEnd(ref this.targetEnd, value); }
        }

        public IList<MetaAssociationPart> AssociationParts
        {
            get { return this.associationParts; }
        }

        public IList<MetaColumn> GetSourceRelationalKeys()
        {
            return this.GetColumns(AssociationPartType.FromKey, AssociationPartType.ForeignKey, AssociationPartType.SourcePart, AssociationPartType.ForeignKeyPart);
        }

        public IList<MetaColumn> GetTargetRelationalKeys()
        {
            return this.GetColumns(AssociationPartType.ToKey, AssociationPartType.TargetPart);
        }

        internal void Detach(MetaNavigationMember member)
        {
            if (this.sourceEnd == member)
            {
                this.sourceEnd = null;
            }
            if (this.targetEnd == member)
            {
                this.targetEnd = null;
            }
        }

        private void SetEnd(ref MetaNavigationMember end, MetaNavigationMember value)
        {
            if (end == value)
            {
                return;
            }
            MetaNavigationMember old = end;
            end = value;
            if (old != null && old != this.sourceEnd && old != this.targetEnd && old.Association == this)
            {
                old.Association = null;
            }
            if (value != null)
            {
                value.Association = this;
            }
        }

        private IList<MetaColumn> GetColumns(params AssociationPartType[] kinds)
        {
            List<MetaColumn> columns = new List<MetaColumn>();
            foreach (MetaAssociationPart part in this.associationParts)
            {
                if (Array.IndexOf(kinds, part.AssociationPartType) >= 0 && part.ForeignKeyColumn != null)
                {
                    columns.Add(part.ForeignKeyColumn);
                }
            }
            return columns;
        }
    }

    public class MetaForeignKeyAssociation : MetaAssociation
    {
        public MetaForeignKeyAssociation(string name, AssociationType type, MetaType source, MetaType target, MetaNavigationMember sourceEnd, MetaNavigationMember targetEnd, MetaConstraint constraint, IList<MetaAssociationPart> associationParts)
            : base(name, type, source, target, sourceEnd, targetEnd, associationParts)
        {
            this.Constraint = constraint;
        }

        public MetaConstraint Constraint { get; set; }
    }

    public class MetaJoinTableAssociation : MetaAssociation
    {
        public MetaJoinTableAssociation(string name, AssociationType type, MetaType source, MetaType target, MetaNavigationMember sourceEnd, MetaNavigationMember targetEnd, MetaTable joinTable, MetaColumn sequenceColumn, bool shouldUpdateSchema, IList<MetaAssociationPart> associationParts)
            : base(name, type, source, target, sourceEnd, targetEnd, associationParts)
        {
            this.JoinTable = joinTable;
            this.SequenceColumn = sequenceColumn;
            this.ShouldUpdateSchema = shouldUpdateSchema;
        }

        public MetaTable JoinTable { get; set; }

        public MetaColumn SequenceColumn { get; set; }

        public bool ShouldUpdateSchema { get; set; }

        public string FromConstraintName { get; set; }

        public string ToConstraintName { get; set; }
    }
}
