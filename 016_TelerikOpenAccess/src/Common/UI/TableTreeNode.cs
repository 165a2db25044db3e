/*
 * Tree node for a MetaTable kept in the inherited MetaItem slot; Table reads it back with an as
 * cast and writes it straight to MetaItem.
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
    public class TableTreeNode : MetaItemTreeNode    
    {
        public TableTreeNode(MetaTable table)
            :
            base(table)
        {
        }

        public MetaTable Table
        {
            get
            {
                // Null results when MetaItem holds another kind of item rather than a MetaTable.
                return this.MetaItem as MetaTable;
            }

            set
            {
                this.MetaItem = value;
            }
        }
    }
}
