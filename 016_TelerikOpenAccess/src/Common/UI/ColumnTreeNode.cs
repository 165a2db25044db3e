/*
 * Wraps a MetaColumn as a tree node: the constructor hands the column to MetaItemTreeNode, and
 * Column reads or replaces it through the inherited MetaItem.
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
    public class ColumnTreeNode : MetaItemTreeNode    
    {
        public ColumnTreeNode(MetaColumn Column)
            :
            base(Column)
        {
        }

        public MetaColumn Column
        {
            get
            {
                // The as cast yields null instead of throwing when MetaItem holds something other
                // than a MetaColumn.
                return this.MetaItem as MetaColumn;
            }

            set
            {
                this.MetaItem = value;
            }
        }
    }
}
