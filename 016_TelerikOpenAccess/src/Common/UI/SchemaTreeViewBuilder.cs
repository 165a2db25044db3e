/*
 * Builds the observable node collections of a schema tree view from a MetadataContainer. Nodes are
 * grouped into tables, views, stored procedures and, optionally, constraints, either under one
 * node per schema or directly. BuildSchemaNodes creates a SchemaTreeNode for each schema and calls
 * BuildRoleNodes. BuildRoleNodes finds or creates a group node for each kind and calls
 * BuildMetaSubTree, which fills the group with sorted item nodes whose icons follow their mapping
 * state. Items also present in SelectedRelationalData, matched by lazily created comparers, are
 * checked. RemoveSchemaElements later prunes schema nodes or grouped items by schema name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public class SchemaTreeViewBuilder
    {
        /// <summary>
        /// Optional set of already selected items. When it is null, no node is checked.
        /// </summary>
        private MetadataContainer selectedRelationalData;

        /// <summary>
        /// Set only by the constructors. It controls whether BuildRoleNodes adds a constraints
        /// group and whether BuildMetaSubTree fills one.
        /// </summary>
        private bool showConstraints = false;

        /// <summary>
        /// When true, table, view and procedure nodes get child nodes for their columns or
        /// parameters.
        /// </summary>
        private bool showAllDetails = false;

        /// <summary>
        /// The comparer fields are created on first use by the internal properties below and are
        /// read only through them.
        /// </summary>
        private MetaTableComparer metaTableComparer;

        private MetaViewComparer metaViewComparer;

        private MetaStoredProcedureComparer metaStoredProcedureComparer;

        /// <summary>
        /// The parameterless form shows both constraints and all details.
        /// </summary>
        public SchemaTreeViewBuilder()
            : this(true, true)
        {
        }

        public SchemaTreeViewBuilder(bool showConstraints, bool showAllDetails)
        {
            this.showConstraints = showConstraints;
            this.showAllDetails = showAllDetails;
        }

        /// <summary>
        /// Read each time BuildRoleNodes runs. When it is false and the parent is a schema node, a
        /// tables group left from an earlier build is removed.
        /// </summary>
        private bool showTables = true;

        /// <summary>
        /// Gets or sets the value indicating whether the tables are shown
        /// </summary>
        public bool ShowTables
        {
            get { return showTables; }
            set { showTables = value; }
        }

        private bool showViews = true;

        /// <summary>
        /// Gets or sets the value indicating whether the views are shown
        /// </summary>
        public bool ShowViews
        {
            get { return showViews; }
            set { showViews = value; }
        }

        private bool showStoredProcedures = true;

        /// <summary>
        /// Gets or sets the value indicating whether the stored procedures are shown
        /// </summary>
        public bool ShowStoredProcedures
        {
            get { return showStoredProcedures; }
            set { showStoredProcedures = value; }
        }

        internal MetaTableComparer MetaTableComparer
        {
            get 
            {
                // Each comparer is created on its first read and then reused for every Contains
                // check. Contains compares through the comparer rather than by reference, so a
                // selected item can match an item of a different container.
                if (metaTableComparer == null)
                {
                    metaTableComparer = new MetaTableComparer();
                }

                return metaTableComparer; 
            }
        }

        internal MetaViewComparer MetaViewComparer
        {
            get
            {
                if (metaViewComparer == null)
                {
                    metaViewComparer = new MetaViewComparer();
                }

                return metaViewComparer;
            }
        }

        internal MetaStoredProcedureComparer MetaStoredProcedureComparer
        {
            get
            {
                if (metaStoredProcedureComparer == null)
                {
                    metaStoredProcedureComparer = new MetaStoredProcedureComparer();
                }

                return metaStoredProcedureComparer;
            }
        }

        public ObservableCollection<MetaItemTreeNode> BuildSchemaNodes(MetaItemTreeNode parentGroup, MetadataContainer relationalData)
        {
            return this.BuildSchemaNodes(parentGroup, relationalData, false);
        }

        public ObservableCollection<MetaItemTreeNode> BuildSchemaNodes(MetaItemTreeNode parentGroup, MetadataContainer relationalData, bool showEmptySchemas)
        {
            ObservableCollection<MetaItemTreeNode> resultGroups = new ObservableCollection<MetaItemTreeNode>();

            // Schemas keep the order of relationalData.Schemas and are not sorted here.
            foreach (string schemaName in relationalData.Schemas)
            {
                SchemaTreeNode node = new SchemaTreeNode(relationalData, schemaName);

                this.BuildRoleNodes(node, relationalData);

                // When empty schemas are hidden, each kept schema node is expanded. When
                // showEmptySchemas is true, nodes keep their default expansion state.
                if (!showEmptySchemas)
                {
                    node.IsExpanded = true;
                    if (this.IsEmptySchemaNode(node))
                    {
                        // A skipped schema node has been built but is neither attached to
                        // parentGroup nor returned.
                        continue;
                    }
                }

                // Each kept node is attached to parentGroup, when one is given, and is also
                // returned in the result.
                if (parentGroup != null)
                {
                    parentGroup.AddChild(node);
                }

                resultGroups.Add(node);
            }
                        
            return resultGroups;
        }


        /// <summary>
        /// Looks only one level down: a schema is empty when none of its group nodes has children.
        /// For example, a schema whose Tables group holds two tables is not empty, but one whose
        /// groups are all empty is.
        /// </summary>
        private bool IsEmptySchemaNode(SchemaTreeNode schemaNode)
        {
            foreach(MetaItemTreeNode node in schemaNode.Items)
            {
                 if (node.Items.Count > 0)
                     return false;
            }

            return true;
        }

        /// <summary>
        /// Fills parentGroup with up to four group nodes. When parentGroup is a SchemaTreeNode,
        /// items are limited to that schema. Otherwise schemaName stays empty and every item of the
        /// container is used. Table, view and procedure groups already under parentGroup are reused
        /// and refilled rather than duplicated.
        /// </summary>
        public ObservableCollection<MetaItemTreeNode> BuildRoleNodes(MetaItemTreeNode parentGroup, MetadataContainer relationalData)
        {
            SchemaTreeNode schemaNode = parentGroup as SchemaTreeNode;
            string schemaName = string.Empty;
            bool groupBySchemas = false;
           
            if (schemaNode != null)
            {
                schemaName = schemaNode.SchemaName;
                groupBySchemas = true;
            }

            ObservableCollection<MetaItemTreeNode> resultGroups = new ObservableCollection<MetaItemTreeNode>();
                        
            // tables     
            GroupTablesTreeNode tables = this.FindExistingNode<GroupTablesTreeNode>(parentGroup);
            // FindExistingNode returns null when parentGroup is null or has no group of this type,
            // and a new group is then created.
            if (this.ShowTables)
            {
                if (tables == null)
                {
                    tables = new GroupTablesTreeNode(relationalData, schemaName, "Tables");
                }
                // The existing children of a reused group are cleared here, so rebuilding an
                // already populated group does not add its items a second time.
                tables.Items.Clear();
                this.BuildMetaSubTree(tables, relationalData, groupBySchemas);
                resultGroups.Add(tables);
            }
            else if(schemaNode != null && tables != null && schemaNode.Items != null)
            {
                // Removal of a hidden group happens only under a schema parent; under other
                // parents an earlier group stays.
                schemaNode.Items.Remove(tables);
            }

            //views
            GroupViewsTreeNode views = this.FindExistingNode<GroupViewsTreeNode>(parentGroup);
            if (this.ShowViews)
            {
                if (views == null)
                {
                    views = new GroupViewsTreeNode(relationalData, schemaName, "Views");
                }
                views.Items.Clear();
                this.BuildMetaSubTree(views, relationalData, groupBySchemas);
                resultGroups.Add(views);
            }
            else if (schemaNode != null && views != null && schemaNode.Items != null)
            {
                schemaNode.Items.Remove(views);
            }
           
            //stored procedures
            GroupStoredProceduresTreeNode procedures = this.FindExistingNode<GroupStoredProceduresTreeNode>(parentGroup);
            if (this.ShowStoredProcedures)
            {
                if (procedures == null)
                {
                    // The text for this group also names functions, because BuildMetaSubTree puts
                    // both procedures and functions into it.
                    procedures = new GroupStoredProceduresTreeNode(relationalData, schemaName, "Stored Procedures and Functions");
                }
                procedures.Items.Clear();
                this.BuildMetaSubTree(procedures, relationalData, groupBySchemas);
                resultGroups.Add(procedures);
            }
            else if (schemaNode != null && procedures != null && schemaNode.Items != null)
            {
                schemaNode.Items.Remove(procedures);
            }

            //constraints
            GroupConstraintsTreeNode constraints = null;
            // Unlike the other groups, which are looked up first, a new constraints group is
            // created on every call.
            if (this.showConstraints)
            {
                constraints = new GroupConstraintsTreeNode(relationalData, schemaName, "Constraints");
                this.BuildMetaSubTree(constraints, relationalData, groupBySchemas);
                resultGroups.Add(constraints);
            }

            if (parentGroup != null)
            {
                foreach (MetaItemTreeNode node in resultGroups)
                {
                    // The Contains check keeps reused groups, which are already children, from
                    // being added a second time. New groups are attached through AddChild.
                    if (!parentGroup.Items.Contains(node))
                    {
                        parentGroup.AddChild(node);
                    }
                }

                // The parent icon is set even when every Show flag is false and no group was
                // added.
                parentGroup.ImageUri = UIHelper.GetSchemaItemImageUri("RelationalModelParent");
            }

            return resultGroups;
        }

        /// <summary>
        /// Finds the node of a specific type.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        private T FindExistingNode<T>(MetaItemTreeNode parentNode) where T : class
        {
            // Returns the first child of type T, or null. When several children match, only the
            // first is returned.
            if (parentNode == null)
            {
                return default(T);
            }

            foreach (MetaItemTreeNode node in parentNode.Items)
            {
                if (node is T)
                {
                    return node as T;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Chooses the kind of content from the group's runtime type and builds item nodes for that
        /// kind, limited to the group's schema when groupBySchemas is true. Nodes are gathered in a
        /// list, sorted with MetaItemTreeNodeComparer and only then added, so Items ends up in
        /// comparer order whatever the source order. Existing Items are not cleared here;
        /// BuildRoleNodes clears the table, view and procedure groups before calling.
        /// </summary>
        public void BuildMetaSubTree(GroupTreeNode parentGroup, MetadataContainer relationalData, bool groupBySchemas)
        {
            if (parentGroup == null)
            {
                return;
            }

            List<MetaItemTreeNode> nodes = new List<MetaItemTreeNode>();
            GroupTablesTreeNode tablesParent = parentGroup as GroupTablesTreeNode;
            GroupViewsTreeNode viewsParent = parentGroup as GroupViewsTreeNode;
            GroupStoredProceduresTreeNode proceduresParent = parentGroup as GroupStoredProceduresTreeNode;   

            if (tablesParent != null)
            {
                // tables
                IEnumerable<MetaTable> tables;
                if (groupBySchemas)
                {
                    tables = MetadataWorker.GetSchemaTables(parentGroup.SchemaName, relationalData);
                }
                else
                {
                    tables = relationalData.Tables;
                }

                Uri normalUri = UIHelper.GetSchemaItemImageUri("Table");
                Uri notMappedUri = UIHelper.GetSchemaItemImageUri("TableNotMapped");
                Uri joinNotMapped = UIHelper.GetSchemaItemImageUri("JoinTableNotMapped");
                
                foreach (MetaTable t in tables)
                {
                    // Tables that MetadataWorker reports as reserved get no node at all.
                    if (!MetadataWorker.IsReservedTable(t, relationalData))
                    {
                        TableTreeNode tableNode = new TableTreeNode(t);
                        // SetIconUris gives the node both the mapped and the not-mapped icon, and
                        // the ImageUri assignment below picks the initial one.
                        tableNode.SetIconUris(normalUri, notMappedUri);

                        // Selection wins over mapping state: a selected table is checked and gets
                        // the normal icon even if it is unmapped. Otherwise a mapped table gets
                        // the default-mapped icon when UseDefaultMapping is set and the normal
                        // icon when it is not, and an unmapped table gets the not-mapped icon.
                        if (this.SelectedRelationalData != null && this.selectedRelationalData.Tables.Contains(t, this.MetaTableComparer))
                        {
                            tableNode.ImageUri = normalUri;
                            tableNode.IsChecked = true;
                        }
                        else if (MetadataWorker.IsMapped(t, relationalData))
                        {
                            if (t.UseDefaultMapping)
                            {
                                tableNode.ImageUri = UIHelper.GetSchemaItemImageUri("TableDefaultMapped");
                            }
                            else
                            {
                                tableNode.ImageUri = normalUri;
                            }
                        }
                        else
                        {
                            tableNode.ImageUri = notMappedUri;
                        }

                        // Column children are built only when showAllDetails is set; otherwise
                        // table nodes stay leaves.
                        if (this.showAllDetails)
                        {
                            this.BuildTableSubTree(tableNode, relationalData);
                        }
                        nodes.Add(tableNode);
                    }
                }

                parentGroup.ImageUri = UIHelper.GetSchemaItemImageUri("TablesParent");
            }
            else if (viewsParent != null)
            {
                // views
                IEnumerable<MetaView> views;
                if (groupBySchemas)
                {
                    views = MetadataWorker.GetSchemaViews(parentGroup.SchemaName, relationalData);
                }
                else
                {
                    views = relationalData.Views;
                }

                Uri normalUri = UIHelper.GetSchemaItemImageUri("View");
                Uri notMappedUri = UIHelper.GetSchemaItemImageUri("ViewNotMapped");
                foreach(MetaView v in views)
                {
                    ViewTreeNode viewNode = new ViewTreeNode(v);
                    viewNode.SetIconUris(normalUri, notMappedUri);

                    // Views follow the table rules, but without a reserved-object filter or a
                    // default-mapped icon.
                    if (this.SelectedRelationalData != null && this.selectedRelationalData.Views.Contains(v, this.MetaViewComparer))
                    {
                        viewNode.IsChecked = true;
                        viewNode.ImageUri = normalUri;
                    }
                    else if (MetadataWorker.IsMapped(v, relationalData))
                    {
                        viewNode.ImageUri = normalUri;
                    }
                    else
                    {
                        viewNode.ImageUri = notMappedUri;
                    }

                    if (this.showAllDetails)
                    {
                        this.BuildViewSubTree(viewNode, relationalData);
                    }
                    nodes.Add(viewNode);
                }

                parentGroup.ImageUri = UIHelper.GetSchemaItemImageUri("ViewsParent");
            }
            else if (proceduresParent != null)
            {
                // stored procedures
                IEnumerable<MetaStoredProcedure> procedures;
                if (groupBySchemas)
                {
                    procedures = MetadataWorker.GetSchemaStoredProcedures(parentGroup.SchemaName, relationalData);
                }
                else
                {
                    procedures = relationalData.StoredProcedures;
                }

                foreach (MetaStoredProcedure p in procedures)
                {
                    StoredProcedureTreeNode procedureNode = new StoredProcedureTreeNode(p);

                    if (this.showAllDetails)
                    {
                        this.BuildProcedureSubTree(procedureNode, relationalData);
                    }
                    // Procedures get a checked state from the selection but no mapping-based icon.
                    // Their icon depends only on IsFunction.
                    if (this.SelectedRelationalData != null && this.selectedRelationalData.StoredProcedures.Contains(p, this.MetaStoredProcedureComparer))
                    {
                        procedureNode.IsChecked = true;
                    }

                    string imageUriName = p.IsFunction ? "DatabaseFunction" : "StoredProcedure";
                    procedureNode.ImageUri = UIHelper.GetSchemaItemImageUri(imageUriName);

                    nodes.Add(procedureNode);
                }

                parentGroup.ImageUri = UIHelper.GetSchemaItemImageUri("StoredProceduresParent");
            }
            else if (this.showConstraints)
            {
                // constraints
                GroupConstraintsTreeNode constraintsParent = parentGroup as GroupConstraintsTreeNode;
                if (constraintsParent != null)
                {
                    IEnumerable<MetaConstraint> constraints;
                    if (groupBySchemas)
                    {
                        constraints = MetadataWorker.GetSchemaConstraints(parentGroup.SchemaName, relationalData);
                    }
                    else
                    {
                        constraints = relationalData.Constraints;
                    }

                    foreach (MetaConstraint cst in constraints)
                    {
                        ConstraintTreeNode constraintNode = new ConstraintTreeNode(cst);
                        this.BuildConstraintSubTree(constraintNode, relationalData);
                        constraintNode.ImageUri = UIHelper.GetSchemaItemImageUri("Constraint");
                        nodes.Add(constraintNode);
                    }

                    parentGroup.ImageUri = UIHelper.GetSchemaItemImageUri("TablesParent");
                }
            }

            MetaItemTreeNodeComparer comparer = new MetaItemTreeNodeComparer();
            nodes.Sort(comparer);

            foreach (MetaItemTreeNode node in nodes)
            {
                if (node != null)
                {
                    node.Parent = parentGroup;
                    parentGroup.Items.Add(node);
                }
            }
        }

        /// <summary>
        /// Picks one of five column icons. An unmapped column gets the not-mapped icon. A mapped
        /// column gets the primary key or plain icon, each in a default-mapped variant when its
        /// table uses default mapping. For example, a mapped primary key column of a default-mapped
        /// table gets ColumnPrimaryKeyDefaultMapped.
        /// </summary>
        private void BuildTableSubTree(TableTreeNode node, MetadataContainer relationalData)
        {
            foreach (MetaColumn col in node.Table.Columns)
            {
                ColumnTreeNode colNode = new ColumnTreeNode(col);

                if (MetadataWorker.IsMapped(col, relationalData))
                {
                    if (!col.IsPrimaryKey)
                    {                        
                        // A column whose Table is null falls back to the plain mapped icons.
                        if (col.Table != null && col.Table.UseDefaultMapping)
                        {
                            colNode.ImageUri = UIHelper.GetSchemaItemImageUri("ColumnDefaultMapped");
                        }
                        else
                        {
                            colNode.ImageUri = UIHelper.GetSchemaItemImageUri("Column");
                        }
                    }
                    else
                    {
                        if (col.Table != null && col.Table.UseDefaultMapping)
                        {
                            colNode.ImageUri = UIHelper.GetSchemaItemImageUri("ColumnPrimaryKeyDefaultMapped");
                        }
                        else
                        {
                            colNode.ImageUri = UIHelper.GetSchemaItemImageUri("ColumnPrimaryKey");
                        }
                    }
                }
                else
                {
                    colNode.ImageUri = UIHelper.GetSchemaItemImageUri("ColumnNotMapped");
                }

                node.AddChild(colNode);
            }
        }

        /// <summary>
        /// View columns have only mapped and not-mapped icons; primary keys and default mapping are
        /// not distinguished.
        /// </summary>
        private void BuildViewSubTree(ViewTreeNode node, MetadataContainer relationalData)
        {
            foreach (MetaColumn col in node.View.Columns)
            {
                ColumnTreeNode colNode = new ColumnTreeNode(col);

                if (MetadataWorker.IsMapped(col, relationalData))
                {
                    colNode.ImageUri = UIHelper.GetSchemaItemImageUri("Column");
                }
                else
                {
                    colNode.ImageUri = UIHelper.GetSchemaItemImageUri("ColumnNotMapped");
                }

                node.AddChild(colNode);
            }
        }

        private void BuildProcedureSubTree(StoredProcedureTreeNode node, MetadataContainer relationalData)
        {
            foreach (MetaStoredProcedureParameter par in node.StoredProcedure.Parameters)
            {
                // Null entries in the parameter list are skipped.
                if (par != null)
                {
                    ParameterTreeNode parNode = new ParameterTreeNode(par);
                    parNode.ImageUri = UIHelper.GetSchemaItemImageUri("Parameter");
                    node.AddChild(parNode);
                }
            }
        }

        private void BuildConstraintSubTree(ConstraintTreeNode node, MetadataContainer relationalData)
        {
        }

        /// <summary>
        /// Handles the two tree shapes that BuildSchemaNodes and BuildRoleNodes return. If the
        /// first item is a SchemaTreeNode, whole schema nodes whose names are listed are removed.
        /// Otherwise each top item is treated as a group, and its item nodes that belong to the
        /// listed schemas are removed. Null arguments or an empty collection leave the tree
        /// unchanged.
        /// </summary>
        internal void RemoveSchemaElements(List<string> schemasToRemove, ObservableCollection<MetaItemTreeNode> treeViewItems)
        {
            if (schemasToRemove == null || treeViewItems == null)
            {
                return;
            }

            if (treeViewItems.Count == 0)
            {
                return;
            }

            SchemaTreeNode rootNode = treeViewItems[0] as SchemaTreeNode;
            if (rootNode != null)
            {
                // Walking backwards keeps the remaining indexes valid while items are removed.
                for (int i = treeViewItems.Count - 1; i >= 0; i--)
                {
                    SchemaTreeNode schemaNode = treeViewItems[i] as SchemaTreeNode;
                    if (schemaNode != null)
                    {
                        if (schemasToRemove.Contains(schemaNode.SchemaName))
                        {
                            treeViewItems.Remove(schemaNode);
                        }
                    }
                }
            }
            else
            {
                // Expects every top item to be a GroupTreeNode, because the foreach casts each one
                // to that type.
                foreach (GroupTreeNode node in treeViewItems)
                {
                    this.RemoveMetaItemNodeFromGroupNode(node, schemasToRemove);
                }
            }
        }

        /// <summary>
        /// Only table, view and procedure groups are pruned; constraint groups and other group
        /// types are left as they are. Each loop runs from the end, so RemoveAt does not shift
        /// items not yet visited. For example, with items for schemas A, B and A and A listed,
        /// indexes 2 and 0 are removed and B remains.
        /// </summary>
        private void RemoveMetaItemNodeFromGroupNode(GroupTreeNode parentNode, List<string> schemasToRemove)
        {
            if (parentNode is GroupTablesTreeNode)
            {
                for (int i = parentNode.Items.Count - 1; i >= 0; i--)
                {
                    TableTreeNode tableNode = parentNode.Items[i] as TableTreeNode;
                    if (tableNode != null && tableNode.Table != null)
                    {
                        if (schemasToRemove.Contains(tableNode.Table.SchemaName))
                        {
                            parentNode.Items.RemoveAt(i);
                        }
                    }
                }
            }

            if (parentNode is GroupViewsTreeNode)
            {
                for (int i = parentNode.Items.Count - 1; i >= 0; i--)
                {
                    ViewTreeNode viewNode = parentNode.Items[i] as ViewTreeNode;
                    if (viewNode != null && viewNode.View != null)
                    {
                        if (schemasToRemove.Contains(viewNode.View.SchemaName))
                        {
                            parentNode.Items.RemoveAt(i);
                        }
                    }
                }
            }

            if (parentNode is GroupStoredProceduresTreeNode)
            {
                for (int i = parentNode.Items.Count - 1; i >= 0; i--)
                {
                    StoredProcedureTreeNode procedureNode = parentNode.Items[i] as StoredProcedureTreeNode;
                    if (procedureNode != null && procedureNode.StoredProcedure != null)
                    {
                        if (schemasToRemove.Contains(procedureNode.StoredProcedure.SchemaName))
                        {
                            parentNode.Items.RemoveAt(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// BuildMetaSubTree reads this to check nodes whose items it contains. It must therefore be
        /// set before building for the selection to show.
        /// </summary>
        public MetadataContainer SelectedRelationalData
        {
            get { return selectedRelationalData; }
            set { selectedRelationalData = value; }
        }
    }
}
