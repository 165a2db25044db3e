/*
 * Top node for one database schema, labelled with the schema name or "Default" when it has none.
 * It has slots for its tables, views and stored-procedure group nodes. The slots start null and
 * are filled only through the setters by whoever builds the tree.
 */
using System;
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
    class SchemaTreeNode : MetaItemTreeNode    
    {
        private GroupTablesTreeNode tablesNode;
        private GroupViewsTreeNode viewsNode;
        private GroupStoredProceduresTreeNode storedProcsNode;
        private string schemaName;

        public SchemaTreeNode(MetadataContainer container, string schemaName)
        {
            this.schemaName = schemaName;

            // Null and empty both count as no schema: "dbo" gives the Name "dbo", while "" or null
            // gives "Default".
            if (!String.IsNullOrEmpty(this.schemaName))
            {
                this.Name = this.schemaName;
            }
            else
            {
                this.Name = "Default";
            }
        }

        public GroupTablesTreeNode TablesNode
        {
            get
            {
                return this.tablesNode;
            }

            set
            {
                this.tablesNode = value;
            }
        }

        public GroupViewsTreeNode ViewsNode
        {
            get
            {
                return this.viewsNode;
            }

            set
            {
                this.viewsNode = value;
            }
        }

        public GroupStoredProceduresTreeNode StoredProcsNode
        {
            get
            {
                return this.storedProcsNode;
            }

            set
            {
                this.storedProcsNode = value;
            }
        }

        public string SchemaName
        {
            get
            {
                // Returns the raw value passed in, so for the "Default" node this is still null or
                // empty rather than "Default".
                return this.schemaName;
            }
        }
    }
}
