/*
 * Tree node for a stored procedure parameter: the MetaStoredProcedureParameter goes to
 * MetaItemTreeNode, and Parameter casts MetaItem back to that type.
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
    public class ParameterTreeNode : MetaItemTreeNode    
    {
        public ParameterTreeNode(MetaStoredProcedureParameter Parameter)
            :
            base(Parameter)
        {
        }

        public MetaStoredProcedureParameter Parameter
        {
            get
            {
                // Yields null, not an exception, when MetaItem holds an item of another type.
                return this.MetaItem as MetaStoredProcedureParameter;
            }

            set
            {
                this.MetaItem = value;
            }
        }
    }
}
