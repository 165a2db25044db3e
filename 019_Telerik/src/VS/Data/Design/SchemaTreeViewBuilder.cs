/*
 * Fills a WinForms TreeView with nodes that describe the relational metadata in a
 * MetadataContainer: schemas, then group nodes for tables, views, stored procedures and optionally
 * constraints, then the items in each group and, when details are on, their columns or parameters.
 * BuildSchemaNodes creates one schema node per schema and passes it to BuildRoleNodes, which
 * creates or reuses the group nodes and hands each one to BuildMetaSubTree to be filled according
 * to its runtime type. Each item's image index is chosen from its kind and from the mapped state
 * that MetadataWorker reports, and items found in SelectedRelationalData are checked.
 * RemoveSchemaElements later prunes the finished tree by schema name. The two display flags are
 * fixed at construction, while SelectedRelationalData must be set before building for the check
 * marks to appear.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.VS.Data.Design
{
    public class SchemaTreeViewBuilder
    {
        /// <summary>
        /// Target for nodes when a build method gets a null parent node; the constructor guarantees
        /// it is non-null.
        /// </summary>
        TreeView treeView = null;
        /// <summary>
        /// When non-null, every table, view or procedure it contains gets a checked node; it is
        /// read only while nodes are built.
        /// </summary>
        MetadataContainer selectedRelationalData = null;
        /// <summary>
        /// Decides whether BuildRoleNodes creates a constraints group at all, and is checked again
        /// in BuildMetaSubTree, so a constraints group passed in while this is false stays empty.
        /// </summary>
        bool showConstraints = false;
        /// <summary>
        /// When true, table, view and procedure nodes get child nodes for their columns or
        /// parameters.
        /// </summary>
        bool showAllDetails = false;

        /// <summary>
        /// Shortcut constructor that turns on both constraints and full details.
        /// </summary>
        public SchemaTreeViewBuilder(TreeView treeView) : this(treeView, true, true)
        {
        }

        public SchemaTreeViewBuilder(TreeView treeView, bool showConstraints, bool showAllDetails)
        {
            // Rejects a null tree early, because every build that has no parent node adds to
            // this.treeView.
            if (treeView == null)
            {
                throw new ArgumentNullException("treeView");
            }
            
            this.treeView = treeView;
            this.showConstraints = showConstraints;
            this.showAllDetails = showAllDetails;
        }

        #region  Public BuildTree Method Overloads

        /// <summary> Builds a tree of Schema Nodes.  Takes the parent group
        /// and a MetadataContainer as paramters to build the tree </summary>
        /// <param name="parentGroup">tree node in which the Schema node tree will be built</param>
        /// <param name="relationalData">Contains Schema nodes which will be built into a tree</param>
        public void BuildSchemaNodes(TreeNode parentGroup, MetadataContainer relationalData)
        {
            // By default a schema is hidden when all of its group nodes turn out to have no
            // children.
            BuildSchemaNodes(parentGroup, relationalData, false);
        }
        /// <summary> Builds a tree of Schema Nodes.  Takes the parent group
        /// and a MetadataContainer as paramters to build the tree </summary>
        /// <param name="parentGroup">tree node in which the Schema node tree will be built</param>
        /// <param name="relationalData">Contains Schema nodes which will be built into a tree</param>
        /// <param name="showEmptySchemas">indicates if empty schemas will be shown in the tree or not</param>
        public void BuildSchemaNodes(TreeNode parentGroup, MetadataContainer relationalData, bool showEmptySchemas)
        {
            //For each Schema in model, add a node
            foreach (String schemaName in relationalData.Schemas)
            {
                // A foreach over relationalData.Schemas throws NullReferenceException when
                // relationalData is null, before any node is created.
                SchemaTreeNode schemaNode = new SchemaTreeNode(relationalData, schemaName);
                //build Roles tree
                this.BuildRoleNodes(schemaNode, relationalData);
                // BuildRoleNodes has already set both image indexes of this schema node to 40, so
                // this repeats the normal image.
                schemaNode.ImageIndex = 40;
                // The filter runs after BuildRoleNodes has filled the schema node, so
                // IsEmptySchemaNode can inspect real groups; for example, a schema with no tables,
                // views, procedures or constraints is dropped unless showEmptySchemas is true.
                if (showEmptySchemas || IsEmptySchemaNode(schemaNode) == false)
                {
                    // A null parent puts the schema nodes at the root of the TreeView.
                    if (parentGroup != null)
                    {
                        parentGroup.Nodes.Add(schemaNode);
                    }
                    else
                    {
                        this.treeView.Nodes.Add(schemaNode);
                    }
                }
            }
            
        }
        /// <summary>
        /// Looks only one level below the schema node: it returns false as soon as any group child
        /// has a child of its own, and true when every group is empty or there are no groups; a
        /// Tables group with two table nodes makes it return false.
        /// </summary>
        private bool IsEmptySchemaNode(SchemaTreeNode schemaNode)
        {
            foreach (TreeNode node in schemaNode.Nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary> Builds a tree of Role Nodes.  Takes the parent group
        /// and a MetadataContainer as paramters to build the tree </summary>
        /// <param name="parentGroup">tree node in which the Role node tree will be built</param>
        /// <param name="relationalData">Contains Role nodes which will be built into a tree</param>
        public void BuildRoleNodes(TreeNode parentGroup, MetadataContainer relationalData)
        {
            //Get schemaname if needed to filter some types
            string schemaName = string.Empty;
            // Grouping by schema is used only when the parent is a SchemaTreeNode; in that case
            // each group lists just that schema's items through MetadataWorker, otherwise it lists
            // every item in the container, and schemaName stays empty.
            bool groupBySchemas = false;
            
            // Any other parent type, or null, is treated as a flat layout without schemas.
            SchemaTreeNode schemaNode = parentGroup as SchemaTreeNode;
            if (schemaNode != null)
            {
                schemaName = schemaNode.SchemaName;
                groupBySchemas = true;
            }
            
            //Build [Tables],[Views],[Functions] and [Constraint] nodes
            GroupTablesTreeNode TabNode = this.FindExistingNode<GroupTablesTreeNode>(parentGroup);
            // An existing Tables group under the same parent is reused rather than duplicated;
            // BuildMetaSubTree then appends item nodes after whatever children it already has.
            if (TabNode == null)
            {
                TabNode = new GroupTablesTreeNode(relationalData, schemaName, "Tables");
            }
            GroupViewsTreeNode ViewNode = this.FindExistingNode<GroupViewsTreeNode>(parentGroup);
            if (ViewNode == null)
            {
                ViewNode = new GroupViewsTreeNode(relationalData, schemaName, "Views");
            }
            GroupStoredProceduresTreeNode ProcNode = this.FindExistingNode<GroupStoredProceduresTreeNode>(parentGroup);
            if (ProcNode == null)
            {
                ProcNode = new GroupStoredProceduresTreeNode(relationalData, schemaName, "Stored Procedures and Functions");
            }
            // Unlike the other groups, the constraints group is never looked up and is only
            // created when showConstraints is set.
            GroupConstraintsTreeNode constraintNode = null;
            
            // The groups are filled before they are attached, so for a schema parent the emptiness
            // check in BuildSchemaNodes sees complete groups.
            BuildMetaSubTree(TabNode, relationalData, groupBySchemas);
            BuildMetaSubTree(ViewNode, relationalData, groupBySchemas);
            BuildMetaSubTree(ProcNode, relationalData, groupBySchemas);

            if (showConstraints)
            {
                constraintNode = new GroupConstraintsTreeNode(relationalData, schemaName, "Constraints");
                // The constraints group is filled here through BuildMetaSubTree, whose constraint
                // branch is reached only because showConstraints is true.
                BuildMetaSubTree(constraintNode, relationalData, groupBySchemas);
            }

            if (parentGroup != null)
            {
                // The Contains checks stop a reused group from being added to the same parent a
                // second time.
                if (parentGroup.Nodes.Contains(TabNode) == false)
                {
                    parentGroup.Nodes.Add(TabNode);
                }
                if (parentGroup.Nodes.Contains(ViewNode) == false)
                {
                    parentGroup.Nodes.Add(ViewNode);
                }
                if (parentGroup.Nodes.Contains(ProcNode) == false)
                {
                    parentGroup.Nodes.Add(ProcNode);
                }
                // The constraints group is always new, so it is added without a Contains check.
                if (constraintNode != null)
                {
                    parentGroup.Nodes.Add(constraintNode);
                }
                // The parent, typically a schema node, gets image 40 for both its normal and
                // selected state.
                parentGroup.ImageIndex = 40;
                parentGroup.SelectedImageIndex = 40;
            }
            else
            {
                // With no parent, the groups become root nodes and are added unconditionally,
                // since FindExistingNode returns null for a null parent and all four groups are
                // new.
                this.treeView.Nodes.Add(TabNode);
                this.treeView.Nodes.Add(ViewNode);
                this.treeView.Nodes.Add(ProcNode);
                if (constraintNode != null)
                {
                    this.treeView.Nodes.Add(constraintNode);
                }
                // TreeView.ImageIndex and SelectedImageIndex are the defaults that nodes without
                // their own index fall back to.
                this.treeView.ImageIndex = 40;
                this.treeView.SelectedImageIndex = 40;
            }   
        }
        /// <summary>
        /// Returns the first direct child of type T, or null when the parent is null or has no such
        /// child; grandchildren are not searched.
        /// </summary>
        T FindExistingNode<T>(TreeNode parentNode) where T : class
        {
            if (parentNode == null)
            {
                return null;
            }

            foreach (TreeNode tn in parentNode.Nodes)
            {
                if (tn is T)
                {
                    T nodeToReturn = tn as T;
                    return nodeToReturn;
                }
            }

            return null;
        }

        /// <summary> Builds the subtree under the given TreeNode. The given MetadataContainer
        /// is used to build the the tree </summary>
        public void BuildMetaSubTree(GroupTreeNode parentGroup, MetadataContainer relationalData, bool groupBySchemas)
        {
            // Works out which kind of group this is by testing its runtime type in order (tables,
            // views, procedures, constraints); each matching branch fills the group and returns,
            // and a null or unrecognized group is left unchanged.
            if (parentGroup != null)
            {
                GroupTablesTreeNode tableNode = parentGroup as GroupTablesTreeNode;
                if (tableNode != null)
                {
                    IEnumerable<MetaTable> tablesToListIn;
                    // With schema grouping, only items from the group's own SchemaName are listed;
                    // without it, the container's full table list is used.
                    if (groupBySchemas)
                        tablesToListIn = MetadataWorker.GetSchemaTables(parentGroup.SchemaName, relationalData);
                    else
                        tablesToListIn = relationalData.Tables;

                    foreach (MetaTable table in tablesToListIn)
                    {
                        // Reserved tables get no node at all, so they never appear and are never
                        // checked.
                        if (!MetadataWorker.IsReservedTable(table, relationalData))
                        {
                            // The first matching rule sets the image: a selected table is checked
                            // and gets 10, then a mapped table gets 53 with default mapping or 10
                            // without it, then a join table gets 50, and anything else gets 44;
                            // for example, a mapped, unselected table with UseDefaultMapping ends
                            // up with 53.
                            TableTreeNode node = new TableTreeNode(table);

                            //Determine mapped status default is gray/not mapped 
                            if (this.SelectedRelationalData != null && selectedRelationalData.Tables.Contains(table))
                            {
                                node.Checked = true;
                                node.ImageIndex = 10;
                                node.SelectedImageIndex = 10;
                            }
                            else if (MetadataWorker.IsMapped(table, relationalData))
                            {
                                if (table.UseDefaultMapping)
                                {
                                    node.ImageIndex = 53;
                                    node.SelectedImageIndex = 53;
                                }
                                else
                                {
                                    node.ImageIndex = 10;
                                    node.SelectedImageIndex = 10;
                                }
                            }
                            else if (table.IsJoinTable)
                            {
                                node.ImageIndex = 50;
                                node.SelectedImageIndex = 50;
                            }
                            else
                            {
                                node.ImageIndex = 44;
                                node.SelectedImageIndex = 44;
                            }

                            // Column children are built only when full details are on.
                            if (showAllDetails)
                            {
                                BuildTableSubTree(node, relationalData);
                            }

                            // Nodes are appended in the order the enumerable yields the tables.
                            parentGroup.Nodes.Add(node);
                        }
                    }
                    // The group's own icon is set after it has been filled, whether or not any
                    // tables were added.
                    parentGroup.ImageIndex = 39;
                    parentGroup.SelectedImageIndex = 39;
                    return;
                }

                // Reached only when the group is not a tables group.
                GroupViewsTreeNode viewNode = parentGroup as GroupViewsTreeNode;

                if (viewNode != null)
                {
                    IEnumerable<MetaView> viewsToListIn;
                    if (groupBySchemas)
                        viewsToListIn = MetadataWorker.GetSchemaViews(parentGroup.SchemaName, relationalData);
                    else
                        viewsToListIn = relationalData.Views;

                    foreach (MetaView view in viewsToListIn)
                    {
                        ViewTreeNode node = new ViewTreeNode(view);

                        // Selected views and mapped views share image 42, but only a selected view
                        // is checked; every other view gets 45.
                        if (this.SelectedRelationalData != null && selectedRelationalData.Views.Contains(view))
                        {
                            node.Checked = true;

                            node.ImageIndex = 42;
                            node.SelectedImageIndex = 42;
                        }
                        else if (MetadataWorker.IsMapped(view, relationalData))
                        {
                            node.ImageIndex = 42;
                            node.SelectedImageIndex = 42;
                        }
                        else
                        {
                            node.ImageIndex = 45;
                            node.SelectedImageIndex = 45;
                        }

                        if (showAllDetails)
                        {
                            BuildViewSubTree(node, relationalData);
                        }

                        parentGroup.Nodes.Add(node);
                    }
                    parentGroup.ImageIndex = 37;
                    parentGroup.SelectedImageIndex = 37;
                    return;
                }

                GroupStoredProceduresTreeNode procNode = parentGroup as GroupStoredProceduresTreeNode;

                if (procNode != null)
                {
                    IEnumerable<MetaStoredProcedure> procedureToListIn;
                    if (groupBySchemas)
                        procedureToListIn = MetadataWorker.GetSchemaStoredProcedures(parentGroup.SchemaName, relationalData);
                    else
                        procedureToListIn = relationalData.StoredProcedures;

                    // Procedures do not query the mapped state; their image depends only on
                    // IsFunction, 54 for functions and 36 otherwise, and selection only sets the
                    // check box.
                    foreach (MetaStoredProcedure proc in procedureToListIn)
                    {
                        StoredProcedureTreeNode node = new StoredProcedureTreeNode(proc);

                        // Parameters are added before the check state and image are set; the order
                        // does not change the result.
                        if (showAllDetails)
                        {
                            BuildProcedureSubTree(node, relationalData);
                        }
                        if (this.SelectedRelationalData != null && selectedRelationalData.StoredProcedures.Contains(proc))
                            node.Checked = true;

                        node.SelectedImageIndex = proc.IsFunction ? 54 : 36;
                        node.ImageIndex = proc.IsFunction ? 54 : 36;

                        parentGroup.Nodes.Add(node);
                    }
                    parentGroup.ImageIndex = 38;
                    parentGroup.SelectedImageIndex = 38;
                    return;
                }

                // With showConstraints false, a constraints group passed to this method is left
                // with no children and with its image indexes unchanged.
                if (this.showConstraints)
                {
                    GroupConstraintsTreeNode constraintNode = parentGroup as GroupConstraintsTreeNode;
                    if (constraintNode != null)
                    {
                        IEnumerable<MetaConstraint> constraintsToListIn;
                        if (groupBySchemas)
                            constraintsToListIn = MetadataWorker.GetSchemaConstraints(parentGroup.SchemaName, relationalData);
                        else
                            constraintsToListIn = relationalData.Constraints;

                        foreach (MetaConstraint constraint in constraintsToListIn)
                        {
                            ConstraintTreeNode node = new ConstraintTreeNode(constraint);
                            // BuildConstraintSubTree has an empty body, so constraint nodes stay
                            // childless even when full details are on.
                            BuildConstraintSubTree(node, relationalData);
                            // Every constraint gets image 10, with no check for mapped state or
                            // selection.
                            node.SelectedImageIndex = 10;
                            node.ImageIndex = 10;
                            parentGroup.Nodes.Add(node);
                        }
                        // The constraints group uses image 39, the same icon as the tables group.
                        parentGroup.SelectedImageIndex = 39;
                        parentGroup.ImageIndex = 39;
                    }
                }
            }
        }

        /// <summary>Builds a subtree of Table Nodes.  Takes the TableNode and 
        /// a MetadataContainer as paramters to build the tree </summary>
        void BuildTableSubTree(TableTreeNode node, MetadataContainer relationalData)
        {
            // Adds one column node per column, in the table's own column order; the image depends
            // on the mapped state, the key flag and the owning table's default-mapping flag.
            foreach (MetaColumn column in node.Table.Columns)
            {
                ColumnTreeNode colNode = new ColumnTreeNode(column);

                //Determine mapped status
                if (MetadataWorker.IsMapped(column, relationalData))
                {
                    // For a mapped column: a non-key column gets 52 when its table uses default
                    // mapping and 9 otherwise, and a key column gets 51 with default mapping and
                    // 49 otherwise; an unmapped column gets 43 whether or not it is a key.
                    if (column.IsPrimaryKey == false)
                    {
                        // A column with a null Table is treated as not using default mapping.
                        if (column.Table != null && column.Table.UseDefaultMapping)
                        {
                            colNode.ImageIndex = 52;
                            colNode.SelectedImageIndex = 52;
                        }
                        else
                        {
                            colNode.ImageIndex = 9;
                            colNode.SelectedImageIndex = 9;
                        }
                    }
                    else
                    {
                        if (column.Table != null && column.Table.UseDefaultMapping)
                        {
                            colNode.ImageIndex = 51;
                            colNode.SelectedImageIndex = 51;
                        }
                        else if (column.IsPrimaryKey == true)
                        {
                            colNode.ImageIndex = 49;
                            colNode.SelectedImageIndex = 49;
                        }
                    }
                }
                else
                {
                    colNode.ImageIndex = 43;
                    colNode.SelectedImageIndex = 43;
                }

                node.Nodes.Add(colNode);
            }
        }

        /// <summary> Builds a subtree of View Nodes.  Takes the ViewNode and 
        /// a MetadataContainer as paramters to build the tree </summary>
        void BuildViewSubTree(ViewTreeNode node, MetadataContainer relationalData)
        {
            // View columns have only two images, 9 for mapped and 43 for unmapped, with no key or
            // default-mapping distinction.
            foreach (MetaColumn column in node.View.Columns)
            {
                ColumnTreeNode colNode = new ColumnTreeNode(column);

                //Determine mapped status
                if (MetadataWorker.IsMapped(column, relationalData))
                {
                    colNode.ImageIndex = 9;
                    colNode.SelectedImageIndex = 9;
                }
                else
                {
                    colNode.ImageIndex = 43;
                    colNode.SelectedImageIndex = 43;
                }

                node.Nodes.Add(colNode);
            }
        }

        /// <summary> Builds a subtree of Procedure Nodes.  Takes the ProcedureNode and 
        /// a MetadataContainer as paramters to build the tree </summary>
        void BuildProcedureSubTree(StoredProcedureTreeNode node, MetadataContainer relationalData)
        {
            foreach (MetaStoredProcedureParameter param in node.StoredProcedure.Parameters)
            {
                // Null entries in the parameter list are skipped, and every other parameter gets
                // the same image 15.
                if (param != null)
                {
                    ParameterTreeNode paramNode = new ParameterTreeNode(param);
                    paramNode.ImageIndex = 15;
                    paramNode.SelectedImageIndex = 15;
                    node.Nodes.Add(paramNode);
                }
            }
        }

        /// <summary>
        /// Has no body, so it adds no children; BuildMetaSubTree still calls it for every
        /// constraint.
        /// </summary>
        void BuildConstraintSubTree(ConstraintTreeNode node, MetadataContainer relationalData)
        {
        }

        #endregion


        /// <summary> Remove all Schema nodes in the TreeViews that originate from the given list </summary>
        /// <param name="schemasToRemove">The list of schema names from witch the
        /// TreeView should not show items.</param>
        internal void RemoveSchemaElements(List<string> schemasToRemove)
        {
            // A null list removes nothing; an empty list gives the same result after walking the
            // tree.
            if (schemasToRemove == null)
            {
                return;
            }
            //Return if the tree is empty
            if (this.treeView.Nodes.Count == 0)
            {
                return;
            }

            //Check for schema folder
            SchemaTreeNode schemaNode = this.treeView.Nodes[0] as SchemaTreeNode;
            // Only the first root node decides the layout: if it is a schema node the tree is
            // taken to be grouped by schema, otherwise the roots are taken to be group nodes.
            if (schemaNode != null)
            {
                // Walking backwards keeps indexes valid while nodes are removed; removing index 2
                // of 4 leaves indexes 0 and 1, which are still to be visited, unchanged.
                for (int i = this.treeView.Nodes.Count - 1; i >= 0; i--)
                {
                    SchemaTreeNode node = this.treeView.Nodes[i] as SchemaTreeNode;
                    // Root nodes that are not schema nodes are skipped in this branch.
                    if (node != null && schemasToRemove.Contains(node.SchemaName))
                    {
                        this.treeView.Nodes.Remove(node);
                    }
                }
            }
            else //Provide same functionality without schema-specific groups
            {
                // The foreach casts every root node to GroupTreeNode, so a root node of any other
                // type throws InvalidCastException; removals happen only among a group's children,
                // so the root collection being enumerated does not change.
                foreach (GroupTreeNode node in this.treeView.Nodes)
                {
                    RemoveMetaItemNodeFromGroupNode(node, schemasToRemove);
                }
            }
        }
        private void RemoveMetaItemNodeFromGroupNode(GroupTreeNode parentNode,
            List<string> schemasToRemove)
        {
            // The type checks are independent rather than else-if, and constraints groups match
            // none of them, so their children are never removed.
            if (parentNode is GroupTablesTreeNode)
            {
                // The loop runs backwards because node.Remove detaches the node from this group's
                // collection and shifts the later indexes down.
                for (int i = parentNode.Nodes.Count - 1; i >= 0; i--)
                {
                    TableTreeNode node = parentNode.Nodes[i] as TableTreeNode;
                    // Items whose metadata object is null are kept, because their schema cannot be
                    // checked.
                    if (node != null && node.Table != null && schemasToRemove.Contains(
                        node.Table.SchemaName))
                    {
                        node.Remove();
                    }
                }
            }
            if (parentNode is GroupViewsTreeNode)
            {
                for (int i = parentNode.Nodes.Count - 1; i >= 0; i--)
                {
                    ViewTreeNode node = parentNode.Nodes[i] as ViewTreeNode;
                    if (node != null && node.View != null && schemasToRemove.Contains(
                        node.View.SchemaName))
                    {
                        node.Remove();
                    }
                }
            }
            if (parentNode is GroupStoredProceduresTreeNode)
            {
                for (int i = parentNode.Nodes.Count - 1; i >= 0; i--)
                {
                    StoredProcedureTreeNode node = parentNode.Nodes[i] as
                        StoredProcedureTreeNode;
                    if (node != null && node.StoredProcedure != null && schemasToRemove.Contains(
                        node.StoredProcedure.SchemaName))
                    {
                        node.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Nodes read this value only while they are built, so changing it later does not update
        /// the check marks or images of existing nodes.
        /// </summary>
        public MetadataContainer SelectedRelationalData
        {
            get { return selectedRelationalData; }
            set { selectedRelationalData = value; }
        }

    }
}
