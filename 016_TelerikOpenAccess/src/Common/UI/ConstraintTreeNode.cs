/*
 * Tree node for a MetaConstraint, stored in the MetaItem slot inherited from MetaItemTreeNode,
 * with Constraint giving a typed view over that slot.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Fluent;
using Telerik.OpenAccess.Metadata.Fluent.Advanced;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Relational.Advanced;
using Telerik.OpenAccess.Metadata.Visitor;

namespace Telerik.OpenAccess.Common.UI
{
    public class ConstraintTreeNode : MetaItemTreeNode    
    {
        public ConstraintTreeNode(MetaConstraint constraint)
            :
            base(constraint)
        {
        }

        public MetaConstraint Constraint
        {
            get
            {
                // Returns null rather than throwing if MetaItem was set to an item of another type
                // through the base class.
                return this.MetaItem as MetaConstraint;
            }

            set
            {
                this.MetaItem = value;
            }
        }
    }
}
