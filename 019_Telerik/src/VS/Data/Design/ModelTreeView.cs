/*
 * Builds the Windows Forms tree nodes that show a relational metadata model: a root, schema nodes,
 * group nodes for tables, views, stored procedures and constraints, and leaf nodes that wrap
 * single metadata items. Every node type implements ITreeNodeWithKey, building a TreeNodeKey from
 * its runtime type plus a name and exposing expansion, selection, children and parent through that
 * interface, so tree state can be matched across node types by key. Leaf nodes share
 * MetaItemTreeNode, which sets the display text from the wrapped item; subclasses pick icon
 * indices and sometimes adjust the text. NodeComparer orders siblings so group nodes appear in a
 * fixed sequence after all other nodes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Util;
using Telerik.VS.Data.Design.UI;

namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// Base for leaf nodes that wrap one MetaItem. The item is held in a single field, and each
    /// subclass's typed property reads it back with an as-cast, so that property returns null if
    /// the stored item is of another kind.
    /// </summary>
    public abstract class MetaItemTreeNode : TreeNode, ITreeNodeWithKey
    {
        MetaItem metaItem;
        public MetaItem MetaItem
        {
            get { return this.metaItem; }
            set { this.metaItem = value; }
        }

        /// <summary>
        /// Text is the item name, with a " (Default Mapped)" suffix only for tables that use
        /// default mapping; for example a table "Orders" with UseDefaultMapping shows as "Orders
        /// (Default Mapped)".
        /// </summary>
        protected MetaItemTreeNode(MetaItem item)
        {
            this.metaItem = item;
            if (item is MetaTable && item.UseDefaultMapping)
                this.Text = item.Name + " (Default Mapped)";
            else
                this.Text = item.Name;
        }

        /// <summary>
        /// Select and Deselect do nothing here; subclasses may override them.
        /// </summary>
        public virtual void Select()
        { }

        public virtual void Deselect()
        { }

        /// <summary>
        /// The key combines the node's runtime type with the item's full name rather than its
        /// display text, so the default-mapped suffix or a schema prefix added to Text does not
        /// change the key.
        /// </summary>
        public virtual TreeNodeKey GetKey()
        {
            return new TreeNodeKey(this.GetType(), MetaItemFullName.Get(this.MetaItem));
        }

        /// <summary>
        /// Setting this through the interface expands or collapses the node, while reading it
        /// reports the TreeNode's own state.
        /// </summary>
        bool ITreeNodeWithKey.IsExpanded
        {
            get { return this.IsExpanded; }
            set
            {
                if (value)
                    this.Expand();
                else
                    this.Collapse();
            }
        }

        bool ITreeNodeWithKey.IsSelected
        {
            get { return this.IsSelected; }
            set
            {
            }
        }

        /// <summary>
        /// Returns the live Nodes collection, so callers also see nodes added later.
        /// </summary>
        IEnumerable ITreeNodeWithKey.Children
        {
            get { return this.Nodes; }
        }

        /// <summary>
        /// Returns null when the parent is not a keyed node, and also at the top of the tree.
        /// </summary>
        ITreeNodeWithKey ITreeNodeWithKey.Parent
        {
            get { return this.Parent as ITreeNodeWithKey; }
        }
    }

    public class ColumnTreeNode : MetaItemTreeNode
    {
        public MetaColumn Column
        {
            get { return this.MetaItem as MetaColumn; }
            set { this.MetaItem = value; }
        }

        /// <summary>
        /// Columns, constraints, parameters and tables all use icon index 10 for both the normal
        /// and the selected state.
        /// </summary>
        public ColumnTreeNode(MetaColumn Column)
            : base(Column)
        {
            this.ImageIndex = 10;
            this.SelectedImageIndex = 10;
        }
    }

    public class ConstraintTreeNode : MetaItemTreeNode
    {
        public MetaConstraint Constraint
        {
            get { return MetaItem as MetaConstraint; }
            set { MetaItem = value; }
        }

        public ConstraintTreeNode(MetaConstraint constraint) : base(constraint) 
        {
            ImageIndex = 10;
            SelectedImageIndex = 10;
        }
    }

    /// <summary>
    /// Base class for all group nodes. Provides iteration functionality for the child nodes.
    /// </summary>
    public abstract class GroupTreeNode : TreeNode, ITreeNodeWithKey
    {
        MetadataContainer relationalData;
        string schemaName;

        /// <summary>
        /// groupName only becomes the displayed text; it is not part of the key.
        /// </summary>
        public GroupTreeNode(MetadataContainer relationalData, string schemaName, string groupName)
        {
            this.schemaName = schemaName;
            this.relationalData = relationalData;
            this.Text = groupName;
        }

        public MetadataContainer RelationalData
        {
            get { return relationalData; }
        }

        public string SchemaName
        {
            get { return schemaName; }
        }

        /// <summary>
        /// With a schema, the key name is the schema name, so groups of different kinds in schema
        /// "dbo" stay distinct only through their types, e.g. (GroupTablesTreeNode, "dbo") versus
        /// (GroupViewsTreeNode, "dbo"). Without a schema, the type's own name is used, e.g.
        /// (GroupTablesTreeNode, "GroupTablesTreeNode").
        /// </summary>
        public virtual TreeNodeKey GetKey()
        {
            Type type = this.GetType();
            string name = string.IsNullOrEmpty(this.schemaName)
                ? type.Name
                : this.SchemaName;
            return new TreeNodeKey(this.GetType(), name);
        }

        bool ITreeNodeWithKey.IsExpanded
        {
            get { return this.IsExpanded; }
            set
            {
                if (value)
                    this.Expand();
                else
                    this.Collapse();
            }
        }

        bool ITreeNodeWithKey.IsSelected
        {
            get { return this.IsSelected; }
            set
            {
            }
        }

        IEnumerable ITreeNodeWithKey.Children
        {
            get { return this.Nodes; }
        }

        ITreeNodeWithKey ITreeNodeWithKey.Parent
        {
            get { return this.Parent as ITreeNodeWithKey; }
        }
    }

    /// <summary>
    /// Node that holds all constraints for a given schema.
    /// </summary>
    public class GroupConstraintsTreeNode : GroupTreeNode
    {
        public GroupConstraintsTreeNode(MetadataContainer relationalData, string schemaName, string groupName)
            : base(relationalData, schemaName, groupName)
        {
        }
    }

    /// <summary>
    /// Node that holds all stored procedures for a given schema.
    /// </summary>
    public class GroupStoredProceduresTreeNode : GroupTreeNode
    {
        public GroupStoredProceduresTreeNode(MetadataContainer relationalData, string schemaName, string groupName)
            : base(relationalData, schemaName, groupName)
        {
        }
    }

    /// <summary>
    /// Node that holds all tables for a given schema.
    /// </summary>
    public class GroupTablesTreeNode : GroupTreeNode
    {
        public GroupTablesTreeNode(MetadataContainer relationalData, string schemaName, string groupName)
            : base(relationalData, schemaName, groupName)
        {
        }
    }

    /// <summary>
    /// Node that holds all views for a given schema.
    /// </summary>
    public class GroupViewsTreeNode : GroupTreeNode
    {
        public GroupViewsTreeNode(MetadataContainer relationalData, string schemaName, string groupName)
            : base(relationalData, schemaName, groupName)
        {
        }
    }

    /// <summary>
    /// Top node of the tree. Its key is its type plus its display text, so changing the root's text
    /// changes its key.
    /// </summary>
    public class ModelRootTreeNode : TreeNode, ITreeNodeWithKey
    {
        public ModelRootTreeNode(string text)
            : base(text)
        {
        }

        public virtual TreeNodeKey GetKey()
        {
            Type type = this.GetType();
            string name = Text;
            return new TreeNodeKey(this.GetType(), name);
        }

        bool ITreeNodeWithKey.IsExpanded
        {
            get { return this.IsExpanded; }
            set
            {
                if (value)
                    this.Expand();
                else
                    this.Collapse();
            }
        }

        bool ITreeNodeWithKey.IsSelected
        {
            get { return this.IsSelected; }
            set
            {
            }
        }

        IEnumerable ITreeNodeWithKey.Children
        {
            get { return this.Nodes; }
        }

        ITreeNodeWithKey ITreeNodeWithKey.Parent
        {
            get { return this.Parent as ITreeNodeWithKey; }
        }
    }

    /// <summary>
    /// Keep the nodes sorted when adding them to the tree.
    /// </summary>
    class NodeComparer : IComparer
    {
        /// <summary>
        /// Sorts first by the rank from GetAlphabeticalIndex, then by node Text. For example, a
        /// GroupTablesTreeNode (rank 1) comes before a GroupViewsTreeNode (rank 2) whatever their
        /// text, while two nodes of rank 0 are ordered by Text.
        /// </summary>
        public int Compare(object x, object y)
        {
            // The ranks are small, so subtracting them cannot overflow and the sign gives the
            // order.
            int result = this.GetAlphabeticalIndex(x) - this.GetAlphabeticalIndex(y);

            if (result != 0)
                return result;

            TreeNode xNode = x as TreeNode;
            TreeNode yNode = y as TreeNode;
            return xNode.Text.CompareTo(yNode.Text);
        }

        /// <summary>
        /// Ranks tables 1, views 2, stored procedures 4 and constraints 5. Every other node gets 0
        /// and so sorts ahead of all group nodes.
        /// </summary>
        int GetAlphabeticalIndex(object o)
        {
            if (o is GroupTablesTreeNode)
                return 1;
            if (o is GroupViewsTreeNode)
                return 2;
            if (o is GroupStoredProceduresTreeNode)
                return 4;
            if (o is GroupConstraintsTreeNode)
                return 5;
            else
                return 0;
        }

    }

    public class ParameterTreeNode : MetaItemTreeNode
    {
        public MetaStoredProcedureParameter Parameter
        {
            get { return this.MetaItem as MetaStoredProcedureParameter; }
            set { this.MetaItem = value; }
        }

        public ParameterTreeNode(MetaStoredProcedureParameter Parameter)
            : base(Parameter)
        {
            this.ImageIndex = 10;
            this.SelectedImageIndex = 10;
        }
    }

    /// <summary>
    /// Represents one database schema. It holds references to its tables, views and
    /// stored-procedure group nodes, which are assigned through the setters rather than created by
    /// the constructor.
    /// </summary>
    class SchemaTreeNode : TreeNode, ITreeNodeWithKey
    {
        GroupTablesTreeNode tablesNode;
        GroupViewsTreeNode viewsNode;
        GroupStoredProceduresTreeNode storedProcsNode;
        string schemaName;

        public SchemaTreeNode(MetadataContainer container, string schemaName)
        {
            this.schemaName = schemaName;

            // A null or empty schema name is shown as "Default", while SchemaName still returns
            // the value that was passed in.
            if (!string.IsNullOrEmpty(this.schemaName))
                this.Text = this.schemaName;
            else
                this.Text = "Default";
        }

        public GroupTablesTreeNode TablesNode
        {
            get { return tablesNode; }
            set { tablesNode = value; }
        }

        public GroupViewsTreeNode ViewsNode
        {
            get { return viewsNode; }
            set { viewsNode = value; }
        }

        public GroupStoredProceduresTreeNode StoredProcsNode
        {
            get { return storedProcsNode; }
            set { storedProcsNode = value; }
        }

        public string SchemaName
        {
            get { return schemaName; }
        }

        /// <summary>
        /// Keyed by display text, so a node for an empty schema name gets the key name "Default".
        /// </summary>
        public TreeNodeKey GetKey()
        {
            return new TreeNodeKey(this.GetType(), this.Text);
        }

        bool ITreeNodeWithKey.IsExpanded
        {
            get { return this.IsExpanded; }
            set
            {
                if (value)
                    this.Expand();
                else
                    this.Collapse();
            }
        }

        bool ITreeNodeWithKey.IsSelected
        {
            get { return this.IsSelected; }
            set
            {
            }
        }

        IEnumerable ITreeNodeWithKey.Children
        {
            get { return this.Nodes; }
        }

        ITreeNodeWithKey ITreeNodeWithKey.Parent
        {
            get { return this.Parent as ITreeNodeWithKey; }
        }
    }

    class StoredProcedureTreeNode : MetaItemTreeNode
    {
        public MetaStoredProcedure StoredProcedure
        {
            get { return this.MetaItem as MetaStoredProcedure; }
            set { this.MetaItem = value; }
        }

        /// <summary>
        /// After the base constructor has set Text to the procedure name, a non-empty DB_SCHEMA
        /// attribute value is prefixed; e.g. schema "dbo" and procedure "GetOrders" give
        /// "dbo.GetOrders". A missing attribute, or a value that is empty or not a string, leaves
        /// the name unchanged.
        /// </summary>
        public StoredProcedureTreeNode(MetaStoredProcedure procedure)
            : base(procedure)
        {
            var t = procedure.FindAttributeByKey(MetadataConstants.DB_SCHEMA);
            if (t != null)
            {
                var schemaName = t.Value as string;
                if (!string.IsNullOrEmpty(schemaName))
                    Text = schemaName + "." + this.Text;
            }
            // Functions and procedures get different icon indices, each used for both the normal
            // and the selected state.
            this.ImageIndex = procedure.IsFunction ? 54 : 36;
            this.SelectedImageIndex = procedure.IsFunction ? 54 : 36;
        }
    }

    public class TableTreeNode : MetaItemTreeNode
    {
        public MetaTable Table
        {
            get { return this.MetaItem as MetaTable; }
            set { this.MetaItem = value; }
        }

        public TableTreeNode(MetaTable table)
            : base(table)
        {
            this.ImageIndex = 10;
            this.SelectedImageIndex = 10;
        }
    }

    class ViewTreeNode : MetaItemTreeNode
    {
        public MetaView View
        {
            get { return this.MetaItem as MetaView; }
            set { this.MetaItem = value; }
        }

        /// <summary>
        /// View nodes use their own icon index rather than the one shared by tables and columns.
        /// </summary>
        public ViewTreeNode(MetaView view)
            : base(view)
        {
            this.ImageIndex = 42;
            this.SelectedImageIndex = 42;
        }
    }
}
