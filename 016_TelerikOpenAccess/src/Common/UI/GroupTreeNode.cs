/*
 * Group nodes that gather one kind of schema object under a label. GroupTreeNode keeps the
 * metadata container and schema name given at construction. Its four subclasses add no members, so
 * a node's type alone tells which group it is. NodeComparer relies on those types to order the
 * groups, and SchemaTreeNode holds three of them by type.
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
    public abstract class GroupTreeNode : MetaItemTreeNode    
    {
        /// <summary>
        /// Both fields are set only by the constructor and exposed read-only, so they stay fixed
        /// for the node's lifetime.
        /// </summary>
        MetadataContainer relationalData;
        string schemaName;

        public GroupTreeNode(MetadataContainer relationalData, string schemaName, string groupName)
        {
            this.schemaName = schemaName;
            this.relationalData = relationalData;
            // The group label becomes the node's Name; unlike the item nodes, no meta item is
            // passed to the base class.
            this.Name = groupName;
        }

        public MetadataContainer RelationalData
        {
            get
            {
                return this.relationalData;
            }
        }

        public string SchemaName
        {
            get
            {
                return this.schemaName;
            }
        }
    }

    /// <summary>
    /// Adds no members; its type alone marks the group, and NodeComparer ranks it after tables and
    /// views.
    /// </summary>
    public class GroupStoredProceduresTreeNode : GroupTreeNode
    {
        public GroupStoredProceduresTreeNode(MetadataContainer relationalData, string schemaName, string groupName)
            :
            base(relationalData, schemaName, groupName)
        {
        }
    }

    public class GroupConstraintsTreeNode : GroupTreeNode
    {
        public GroupConstraintsTreeNode(MetadataContainer relationalData, string schemaName, string groupName)
            :
            base(relationalData, schemaName, groupName)
        {
        }
    }

    public class GroupTablesTreeNode : GroupTreeNode
    {
        public GroupTablesTreeNode(MetadataContainer relationalData, string schemaName, string groupName)
            :
            base(relationalData, schemaName, groupName)
        {
        }
    }

    public class GroupViewsTreeNode : GroupTreeNode
    {
        public GroupViewsTreeNode(MetadataContainer relationalData, string schemaName, string groupName)
            :
            base(relationalData, schemaName, groupName)
        {
        }
    }
}
