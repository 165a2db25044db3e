/*
 * Tree node for a MetaView, held in MetaItemTreeNode's MetaItem; the View property casts it back,
 * and the class is internal to its assembly.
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
    class ViewTreeNode : MetaItemTreeNode    
    {
        public ViewTreeNode(MetaView view)
            :
            base(view)
        {
        }

        public MetaView View
        {
            get
            {
                // Gives null if MetaItem was replaced with an item that is not a view.
                return this.MetaItem as MetaView;
            }

            set
            {
                this.MetaItem = value;
            }
        }
    }
}
