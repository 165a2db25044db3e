/*
 * Hosts a Visual Studio tool window that shows the model's relational schema as a tree of tables,
 * views, columns, stored procedures and constraints, and lets the user change that schema and its
 * mapping to domain classes through a right-click menu. The explorer container is built in
 * OnToolWindowCreate and then rebound to whichever modeling document becomes active in
 * OnDocumentWindowChanged. The context menu is rebuilt on every popup: BuildContextMenu picks a
 * menu builder by the selected node's type, and each item it adds is wired to one action handler.
 * Handlers read the selected node from the container's browser and the model from the container's
 * MetaModel. Most of them wrap metadata-worker calls in a store transaction, commit, and then
 * update node images or refresh the tree.
 */
namespace Telerik.Data.Dsl.DslPackage
{
    using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    using Microsoft.VisualStudio.Modeling.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Metadata.Relational;
    using Telerik.Data.Dsl;
    using Telerik.VS.Data.Design;
    using TableTreeNode = Telerik.VS.Data.Design.TableTreeNode;
    using DomainModel = Telerik.Data.Dsl.DomainModel;
    using ColumnTreeNode = Telerik.VS.Data.Design.ColumnTreeNode;
    using ViewTreeNode = Telerik.VS.Data.Design.ViewTreeNode;
    using StoredProcedureTreeNode = Telerik.VS.Data.Design.StoredProcedureTreeNode;
    using ParameterTreeNode = Telerik.VS.Data.Design.ParameterTreeNode;
    using ConstraintTreeNode = Telerik.VS.Data.Design.ConstraintTreeNode;
    using GroupTablesTreeNode = Telerik.VS.Data.Design.GroupTablesTreeNode;
    using GroupConstraintsTreeNode = Telerik.VS.Data.Design.GroupConstraintsTreeNode;

    #region ModelSchemaExplorerToolWindow

    /// <summary>
    /// Provides implementation of a custom tool window to hold explorer controls in
    /// Visual Studio.
    /// </summary>
    [System.Runtime.InteropServices.Guid("EB482E51-9E28-4f2e-B400-C8F0CC4DCAA6")]
    internal class ModelSchemaExplorerToolWindow : ModelToolWindowBase
    {
        /// <summary>
        /// Created by OnToolWindowCreate and set to null by DisposeEditorContainer. Almost every
        /// handler below dereferences it without a check, so they expect to run only while the
        /// window exists.
        /// </summary>
        private ModelExplorerContainerBase treeContainer;
        /// <summary>
        /// The same ContextMenu instance is kept for the window's lifetime. BuildContextMenu clears
        /// its items and refills them on each popup.
        /// </summary>
        private ContextMenu schemaExplorerContextMenu;

        /// <summary>
        /// Replacing the container through this setter does not move the image list or context
        /// menu. Those are attached only to the container that CreateEditorContainer builds.
        /// </summary>
        internal ModelExplorerContainerBase TreeContainer
        {
            get { return this.treeContainer; }
            set { this.treeContainer = value; }
        }


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelSchemaExplorerToolWindow"/> class.
        /// </summary>
        /// <param name="serviceProvider">An <see cref="IServiceProvider"/> object.</param>
        public ModelSchemaExplorerToolWindow(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {

        }

        #endregion

        #region Public Methods
        /// <summary>
        /// This method is called to handle the selection changes
        /// </summary>     
        public override void SetSelectedComponents(ICollection components)
        {
            // This only forwards to the base class, which does the actual selection handling.
            base.SetSelectedComponents(components);
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// A null-safe accessor used by the batch-operation dialog and its validation callback. It
        /// yields null before the container is created or after it is disposed.
        /// </summary>
        private DomainModel DomainModel
        {
            get
            {
                if (this.treeContainer != null)
                {
                    return this.treeContainer.MetaModel;
                }
                return null;
            }
        }

        #endregion

        #region Container

        /// <summary>
        /// A virtual factory, called once from OnToolWindowCreate, that builds the container
        /// together with its node image list and its initially empty context menu.
        /// </summary>
        protected virtual ModelExplorerContainerBase CreateEditorContainer()
        {
            ModelExplorerContainerBase container = new ModelExplorerContainerBase(this);

            // Sets the image list for the container
            ImageList imageList = new ImageList();
            // AddStrip cuts the resource image into images of the list's ImageSize. The number of
            // images follows from the strip's width, and the node ImageIndex values set elsewhere
            // index into this list.
            imageList.Images.AddStrip(DslPackageResourceManager.Default.GetObject("301") as Image);
            container.ObjectModelBrowser.ImageList = imageList;

            // Sets the context menu 
            CreateContextMenu(container);

            return container;
        }

        /// <summary>Create context menu associated with designer 
        /// area.</summary>
        /// <param name="container">Context menu will be created
        /// for this container.</param>
        private void CreateContextMenu(ModelExplorerContainerBase container)
        {
            // The menu is attached with no items. Items are supplied only when Popup fires, so
            // they always match the node selected at that moment.
            schemaExplorerContextMenu = new ContextMenu();
            schemaExplorerContextMenu.Popup += new EventHandler(this.contextMenu_PopupHandler);
            container.ObjectModelBrowser.ContextMenu = schemaExplorerContextMenu; 
        }

        /// <summary>
        /// Runs just before the menu is shown, which is why the menu can depend on the selected
        /// node's type and mapped state.
        /// </summary>
        private void contextMenu_PopupHandler(object sender, EventArgs e)
        {
            // Build the context menu on the fly.
            this.BuildContextMenu(schemaExplorerContextMenu);
        }

        #endregion

        #region Context menu actions

        private void OnRefresh(object sender, EventArgs e)
        {
            // Rebuilds the whole tree from the model, so node images and mapped states are
            // recomputed rather than patched.
            this.treeContainer.RefreshTheTreeView();
        }

        private void OnUpdateFromDatabase(object sender, EventArgs e)
        {
            // The root element is cast with "as", so a root that is not a DomainModel reaches the
            // helper as null.
            DomainModelHelper.UpdateFromDatabase(this.ServiceProvider, this.treeContainer.ModelingDocData.RootElement as Telerik.Data.Dsl.DomainModel);
        }

        private void OnUpdateSchema(object sender, EventArgs e)
        {
            DomainModelHelper.UpdateModelSchema(this.ServiceProvider, this.treeContainer.ModelingDocData.RootElement as Telerik.Data.Dsl.DomainModel);
        }

        private void OnBatchOperationDialog(object sender, EventArgs e)
        {
            // Null is passed as the second argument, and ExecuteValidationOnMetadataContainer is
            // handed over as a callback so the dialog can validate a metadata container whenever
            // it needs to.
            DomainModelHelper.ShowBatchOperationDialog(
                this.DomainModel,
                null,
                this.ExecuteValidationOnMetadataContainer);
        }

        /// <summary>
        /// Validates the given container against the current model's Bridge. It returns null when
        /// there is no model, for example after the container has been disposed.
        /// </summary>
        private Telerik.OpenAccess.Metadata.IValidationResult ExecuteValidationOnMetadataContainer(MetadataContainer container)
        {
            if (this.DomainModel == null)
            {
                return null;
            }

            return this.DomainModel.GetValidationResult(this.DomainModel.Bridge, container);
        }

        private void OnModelSettings(object sender, EventArgs e)
        {
            DomainModelHelper.OnModelSettingsAction(this.ServiceProvider, this.treeContainer.ModelingDocData.RootElement as Telerik.Data.Dsl.DomainModel);
        }

        /// <summary>
        /// Expects a selected node. A node with no parent is treated as the root and gets the four
        /// model-level commands, while every other node is dispatched by its runtime type.
        /// </summary>
        private void BuildContextMenu(ContextMenu menu)
        {
            // Clears the previously build context menu
            // in case another tree node is right clicked.
            menu.MenuItems.Clear();

            // Decide to show the Root-level context
            // Menu or the Group-level Context menu.
            if (this.treeContainer.ObjectModelBrowser.SelectedNode.Parent == null)
            {
                // The root-level commands are always enabled and act on the document's root
                // element, not on the selected node.
                AddContextMenuItem(menu, "Update From Database...", new EventHandler(this.OnUpdateFromDatabase));
                AddContextMenuItem(menu, "Update Database From Model...", new EventHandler(this.OnUpdateSchema));
                AddContextMenuItem(menu, "Model Operations...", new EventHandler(this.OnBatchOperationDialog));
                AddContextMenuItem(menu, "Show Model Settings...", new EventHandler(this.OnModelSettings));
            }
            else
            {
                int count = this.treeContainer.ObjectModelBrowser.SelectedNode.Nodes.Count;

                // The type tests run in order and the first match wins. Table and view nodes share
                // one builder. A node matching none of the tests, or a parameter node, leaves the
                // menu empty.
                if (this.treeContainer.ObjectModelBrowser.SelectedNode is GroupTablesTreeNode)
                {
                    this.DetermineContextMenuForTablesGroup(menu);
                }
                else if (this.treeContainer.ObjectModelBrowser.SelectedNode is TableTreeNode
                      || this.treeContainer.ObjectModelBrowser.SelectedNode is ViewTreeNode)
                {
                    this.DetermineContextMenuForTable(menu);
                }
                else if (this.treeContainer.ObjectModelBrowser.SelectedNode is ColumnTreeNode)
                {
                    this.DetermineContextMenuForColumn(menu);
                }
                else if (this.treeContainer.ObjectModelBrowser.SelectedNode is StoredProcedureTreeNode)
                {
                    this.DetermineContextMenuForStoredProcedure(menu);
                }
                else if (this.treeContainer.ObjectModelBrowser.SelectedNode is ParameterTreeNode)
                {
                    this.DetermineContextMenuForParameter(menu);
                }
                else if (this.treeContainer.ObjectModelBrowser.SelectedNode is ConstraintTreeNode)
                {
                    this.DetermineContextMenuForConstraint(menu);
                }
                else if (this.treeContainer.ObjectModelBrowser.SelectedNode is GroupConstraintsTreeNode)
                {
                    this.DetermineContextMenuForConstraintGroup(menu);
                }
            }
        }

        /// <summary>
        /// Creates the context menu item.
        /// </summary>
        /// <param name="captionResource">The caption resource.</param>
        /// <param name="handler">The handler.</param>
        /// <returns></returns>
        private static MenuItem CreateContextMenuItem(string captionResource, string captionText, EventHandler handler)
        {
            // captionText wins when it is non-empty. AddContextMenuItem always passes null, so the
            // caption is captionResource used as literal text. For example, "Add column" becomes
            // the visible caption unchanged.
            string caption = !String.IsNullOrEmpty(captionText) ? captionText : captionResource;
            MenuItem result = new MenuItem(caption, handler);
            return result;
        }

        /// <summary>
        /// Maps a table node to its Table and a view node to its View, both returned through the
        /// MetaTable type. Any other node yields null, which callers treat as "nothing to do".
        /// </summary>
        private MetaTable GetMetaTableFromTreeNode(TreeNode node)
        {
            if (node is TableTreeNode)
            {
                return (node as TableTreeNode).Table;
            }
            else if (node is ViewTreeNode)
            {
                return (node as ViewTreeNode).View;
            }

            return null;
        }


        /// <summary>
        /// Unmaps the selected table by removing the domain type whose name equals the name of the
        /// persistent type found for the table, then marks the table node and its column nodes as
        /// unmapped.
        /// </summary>
        internal void UnmapTableClicked(object sender, EventArgs e)
        {
            MetaTable mtable = null;
            TreeNode node = this.treeContainer.ObjectModelBrowser.SelectedNode;

            LinkedElementCollection<DomainType> entityTypeCollection = treeContainer.MetaModel.Types;
            mtable = this.GetMetaTableFromTreeNode(node);

            // Returns for nodes that are neither table nor view nodes, before any lookup by name.
            if (mtable == null)
            {
                return;
            }

            // The persistent type is found by the table's name, so the table-to-class link here
            // depends on names matching.
            MetaPersistentType persistClass = this.treeContainer.GetPersistentTypeForName(mtable.Name);
            if (mtable != null)
            {
                // The collection is scanned from the end toward the start and the loop breaks at
                // the first name match, so at most one domain type is removed, namely the last one
                // in collection order.
                for (int i = entityTypeCollection.Count - 1; i >= 0; i--)
                {
                    if (entityTypeCollection[i].Name == persistClass.Name)
                    {
                        // The removal is committed in a nested transaction, but the change becomes
                        // final only when the outer transaction, which also covers the image
                        // update, commits.
                        using (Transaction transaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
                        {
                            using (Transaction subtransaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
                            {
                                this.treeContainer.MetaModel.Types.Remove(entityTypeCollection[i]);
                                subtransaction.Commit();
                            }
                            DomainModelHelper.SetImagesForTreeNode(this.treeContainer.ObjectModelBrowser.SelectedNode, false);
                            transaction.Commit();
                            // The explicit ColumnTreeNode type in foreach casts every child, so
                            // all children of a table node are expected to be column nodes; a
                            // child of another type would throw InvalidCastException.
                            foreach (ColumnTreeNode colNode in this.treeContainer.ObjectModelBrowser.SelectedNode.Nodes)
                            {
                                // Both indices get the same value so that a column node looks the
                                // same whether or not it is selected.
                                colNode.ImageIndex = 34;
                                colNode.SelectedImageIndex = 34;
                            }
                        }
                        break;
                    }
                }
            }
            
        }


        /// <summary>
        /// Creates a persistent type for the selected table or view through DslBridge, then marks
        /// the node and every column child as mapped. Nothing happens for other node types.
        /// </summary>
        internal void MapTableToClass(object sender, EventArgs e)
        {
            MetaTable mtable = null;
            TreeNode node = this.treeContainer.ObjectModelBrowser.SelectedNode;
            mtable = this.GetMetaTableFromTreeNode(node);

            DomainModel model = this.treeContainer.MetaModel;

            if (mtable != null)
            {
                // Only the model change runs inside the transaction. The image updates that follow
                // are pure UI and happen after the commit.
                using (Transaction transaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
                {
                    DslBridge.AddNewPersistentTypeForTable(mtable, model);
                    transaction.Commit();
                }
              
                DomainModelHelper.SetImagesForTreeNode(this.treeContainer.ObjectModelBrowser.SelectedNode, true);

                foreach (ColumnTreeNode colNode in this.treeContainer.ObjectModelBrowser.SelectedNode.Nodes)
                {
                    DomainModelHelper.SetImagesForTreeNode(colNode, true);
                }
            }
        }
        /// <summary>
        /// Unmaps one column by clearing the Column of the member bound to it. The member itself
        /// stays on the class, and only the column node's image changes.
        /// </summary>
        internal void RemoveColumnFromClass(object sender, EventArgs e)
        {
            ColumnTreeNode node = this.treeContainer.ObjectModelBrowser.SelectedNode as ColumnTreeNode;
            if (node != null)
            {
                MetaColumn mcolumn = node.Column;
                // The parent is expected to be a table or view node: a table parent yields its
                // Table, and any other parent is cast to ViewTreeNode.
                MetaTable mtable = this.treeContainer.ObjectModelBrowser.SelectedNode.Parent is TableTreeNode ?
                    (this.treeContainer.ObjectModelBrowser.SelectedNode.Parent as TableTreeNode).Table : (this.treeContainer.ObjectModelBrowser.SelectedNode.Parent as ViewTreeNode).View;
                MetaPersistentType persistClass = this.treeContainer.GetPersistentTypeForName(mtable.Name);
                // Finds the primitive member whose Column is this column. The persistent type is
                // again looked up by the table's name.
                MetaPrimitiveMember primitiveMember = this.FindMetaMemberForColumn(persistClass, mcolumn);
                using (Transaction transaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
                {
                    primitiveMember.Column = null;
                    transaction.Commit();
                }
               
                DomainModelHelper.SetImagesForTreeNode(this.treeContainer.ObjectModelBrowser.SelectedNode, false);
            }
        }
        /// <summary>
        /// Maps a column to a property. It first tries to reuse an unmapped member whose name and
        /// type fit the column, and otherwise creates a new member plus a matching DSL property.
        /// </summary>
        internal void AddColumnToClass(object sender, EventArgs e)
        {
            MetaColumn mcolumn = (this.treeContainer.ObjectModelBrowser.SelectedNode as ColumnTreeNode).Column;
            MetaTable mtable = this.treeContainer.ObjectModelBrowser.SelectedNode.Parent is TableTreeNode ?
                 (this.treeContainer.ObjectModelBrowser.SelectedNode.Parent as TableTreeNode).Table : (this.treeContainer.ObjectModelBrowser.SelectedNode.Parent as ViewTreeNode).View;           
            MetaPersistentType persistType = this.treeContainer.GetPersistentTypeForName(mtable.Name);
            // Members with no Column are the only candidates for reuse. When there are none, the
            // method goes straight to creating a new member.
            List<MetaPrimitiveMember> unMappedMmbers = this.GetAllUnmappedMembers(persistType);
            DomainClass metaClass = this.FindMetaClassForType(persistType, this.treeContainer.MetaModel.Types);
            if (unMappedMmbers.Count != 0)
            {
                // This member is only used in this method to learn the name and member type the
                // worker derives for the column. Its name and type are then compared against the
                // existing members.
                MetaPrimitiveMember tempPrimitive = this.treeContainer.MetaModel.Bridge.Worker.MapPrimitiveMember(mcolumn);
                // A match is found by case-insensitive prefix and exact type name, and it is
                // limited to unmapped members, so a member that is already mapped keeps its
                // column.
                MetaPrimitiveMember existingPrimitive = this.FindPrimitiveMemberFromClass(persistType, tempPrimitive);
                if (existingPrimitive != null)
                {
                    using (Transaction transaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
                    {
                        // Binding the existing member to the column is the whole change, and the
                        // return skips creating a duplicate member.
                        existingPrimitive.Column = mcolumn;
                        transaction.Commit();
                    }
                    DomainModelHelper.SetImagesForTreeNode(this.treeContainer.ObjectModelBrowser.SelectedNode, true);
                    return;
                }
            }

            // The new member is added both as a property of the DSL class and as a member of the
            // persistent type in one transaction, so both changes are committed together.
            using (Transaction transaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
            {
                MetaPrimitiveMember primitiveMember = this.treeContainer.MetaModel.Bridge.Worker.MapPrimitiveMember(mcolumn);
                DslBridge.AddPropertyForMetaMember(metaClass, primitiveMember);
                this.treeContainer.MetaModel.Bridge.Worker.AddPrimitiveMember(persistType, primitiveMember);
                transaction.Commit();
                DomainModelHelper.SetImagesForTreeNode(this.treeContainer.ObjectModelBrowser.SelectedNode, true);
            }
        }


        /// <summary>
        /// Toggles the expanded state of the selected node.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnExpandCollapse(object sender, EventArgs e)
        {
            // Toggles only the selected node. Its children keep their own expanded state.
            if (this.treeContainer.ObjectModelBrowser.SelectedNode.IsExpanded)
                this.treeContainer.ObjectModelBrowser.SelectedNode.Collapse();
            else this.treeContainer.ObjectModelBrowser.SelectedNode.Expand();
        }

        /// <summary>
        /// Selects the diagram element for the class mapped to the selected table or view. The
        /// class is matched by the name of the persistent type that was found by the table's name.
        /// </summary>
        private void OnFindClassInDiagram(object sender, EventArgs e)
        {
            MetaTable mtable = this.treeContainer.ObjectModelBrowser.SelectedNode is TableTreeNode ?
                (this.treeContainer.ObjectModelBrowser.SelectedNode as TableTreeNode).Table : (this.treeContainer.ObjectModelBrowser.SelectedNode as ViewTreeNode).View;
            MetaPersistentType persistClass = this.treeContainer.GetPersistentTypeForName(mtable.Name);
            LinkedElementCollection<DomainType> entityTypeCollection = treeContainer.MetaModel.Types;
            // The loop does not stop at a match, so SelectItemInDiagram runs once for each
            // DomainClass carrying that name.
            for (int i = entityTypeCollection.Count - 1; i >= 0; i--)
            {

                if (entityTypeCollection[i] is DomainClass && (entityTypeCollection[i] as DomainClass).Name == persistClass.Name)
                {
                    // DocData is cast with "as", so the helper receives null when the window's
                    // document is not an EntityDiagramsDocData.
                    DomainModelHelper.SelectItemInDiagram(this.DocData as EntityDiagramsDocData, entityTypeCollection[i]);
                }
            }
        }


        /// <summary>
        /// Called when [expand all].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnExpandAll(object sender, EventArgs e)
        {
            // Expands the selected node and its whole subtree recursively through ExpandTreeNodes.
            this.ExpandTreeNodes(this.treeContainer.ObjectModelBrowser.SelectedNode, true);
        }

        /// <summary>
        /// Called when [collapse all].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnCollapseAll(object sender, EventArgs e)
        {
            // Collapses the selected node and every descendant, which ExpandTreeNodes visits
            // parent first.
            this.ExpandTreeNodes(this.treeContainer.ObjectModelBrowser.SelectedNode, false);
        }

        /// <summary>
        /// Only table nodes are handled here, and view nodes are ignored. After the editor closes,
        /// the table's UseDefaultMapping is copied to its class, whatever the editor returned.
        /// </summary>
        internal void EditMetaTable(object sender, EventArgs e)
        {
            TableTreeNode selectedNode = this.treeContainer.ObjectModelBrowser.SelectedNode as TableTreeNode;
            if (selectedNode != null)
            {
                MetaTable originalTable = selectedNode.Table;

                this.InvokeTableEditor(originalTable, null, false);
                this.ChangeDefaultMapForUnderlyingClass(selectedNode);
            }
        }

        /// <summary>
        /// Copies the table's UseDefaultMapping flag onto the persistent type with the same name.
        /// It does nothing when the table is null or no type of that name exists.
        /// </summary>
        internal void ChangeDefaultMapForUnderlyingClass(MetaTable table)
        {
            if (table != null)
            {
                MetaPersistentType persistClass = this.treeContainer.GetPersistentTypeForName(table.Name);
                if (persistClass != null)
                {
                    persistClass.UseDefaultMapping = table.UseDefaultMapping;
                }
            }
        }

        /// <summary>
        /// A null-safe step from a table node to its MetaTable before the flag is copied.
        /// </summary>
        internal void ChangeDefaultMapForUnderlyingClass(TableTreeNode node)
        {
            if (node == null)
            {
                return;
            }
            MetaTable table = node.Table;
            ChangeDefaultMapForUnderlyingClass(table);
        }
        /// <summary>
        /// Accepts any node. Only table nodes lead to a change, so view and other nodes are
        /// silently skipped.
        /// </summary>
        internal void ChangeDefaultMapForUnderlyingClass(TreeNode node)
        {
            TableTreeNode tableNode = node as TableTreeNode;
            if (tableNode != null)
            {
                this.ChangeDefaultMapForUnderlyingClass(tableNode);
            }
        }


        /// <summary>
        /// Removes the selected table or view after confirmation. A mapped table is first unmapped
        /// from its class, and the tree is then rebuilt.
        /// </summary>
        private void DeleteMetaTable(object sender, EventArgs e)
        {
            TreeNode node = this.treeContainer.ObjectModelBrowser.SelectedNode;
            MetaItem table = this.GetMetaTableFromTreeNode(node);
            bool mapped = false;
            if (table == null)
            {
                return;
            }
            MetaPersistentType persistClass = this.treeContainer.GetPersistentTypeForName(table.Name);
            string message = string.Empty;
            // "Mapped" here means a persistent type exists with the table's name, and that choice
            // picks the confirmation text.
            if (persistClass == null)
            {
                message = "Are you sure you want to remove this table? This will remove all constraints linking to this table.";
            }
            else
            {
                mapped = true;
                message = "The table is mapped to a class. Removing it will unmap the table from this class and any members from the inheritance hierarchy.";
            }
            DialogResult result = MessageBox.Show(message, "Remove table", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.OK)
            {
                if (mapped)
                {
                    // The unmapping call comes before the removal transaction opens, so the class
                    // is detached before its table is removed.
                    treeContainer.MetaModel.Bridge.Worker.UnmapClassFromTable(persistClass);
                }
                // The MetaTable test comes first, and only items that fail it reach the MetaView
                // branch.
                if (table is MetaTable)
                {
                    using (Transaction transaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
                    {
                        treeContainer.MetaModel.Bridge.Worker.RemoveTable(table as MetaTable);
                        transaction.Commit();
                    }
                }
                else if (table is MetaView)
                {
                    using (Transaction transaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
                    {
                        treeContainer.MetaModel.Bridge.Worker.RemoveView(table as MetaView);
                        transaction.Commit();
                    }
                }
               
                // The refresh runs only after OK. Choosing Cancel leaves both model and tree
                // untouched.
                this.treeContainer.RefreshTheTreeView();
            }
        }


        /// <summary>
        /// Removes the selected stored procedure, together with the domain methods mapped to it,
        /// through the static RemoveStoredProcedure, and then refreshes the schema explorer.
        /// </summary>
        internal void DeleteStoredProcedure(object sender, EventArgs e)
        {
            StoredProcedureTreeNode node = this.treeContainer.ObjectModelBrowser.SelectedNode as StoredProcedureTreeNode;
            if (node == null)
            {
                return;
            }

            DomainModel dslModel = this.treeContainer.MetaModel;

            MetaStoredProcedure procedureToRemove = node.StoredProcedure;
            if (procedureToRemove == null)
            {
                return;
            }

            // This word feeds both the message and the caption. A function gives the caption
            // "Remove function", and anything else gives "Remove stored procedure".
            string procedureType = procedureToRemove.IsFunction ? "function" : "stored procedure";

            // {0} appears twice. For a function the text reads "Are you sure you want to remove
            // this function? This will remove all Domain Methods associated with this function."
            string message = string.Format("Are you sure you want to remove this {0}? This will remove all Domain Methods associated with this {0}.", procedureType);
            string caption = "Remove " + procedureType;

            DialogResult result = this.ShowConfirmationMessageBox(message, caption);
            // The Bridge check is needed because the call below reads dslModel.Bridge.Worker and
            // the refresh uses Bridge.
            if (result == DialogResult.OK && node != null && dslModel != null && dslModel.Bridge != null)
            {
                ModelSchemaExplorerToolWindow.RemoveStoredProcedure(procedureToRemove, dslModel, dslModel.Bridge.Worker);
                dslModel.Bridge.RefreshSchemaExplorer();
            }
        }

        /// <summary>
        /// Opens the stored-procedure editor in create mode with no domain method. The selected
        /// procedure node, if any, is still passed on by ShowStoredProcedureEditor.
        /// </summary>
        internal void CreateFunction(object sender, System.EventArgs e)
        {
            this.ShowStoredProcedureEditor(null, false);
        }

        /// <summary>
        /// Runs the editor inside an open store transaction, so every change the editor makes to
        /// the model is either committed together or rolled back together.
        /// </summary>
        internal void ShowStoredProcedureEditor(DomainMethod domainMethod, bool openInEditMode)
        {
            IDslEditorService service = DslServiceLocator.Instance.EditorService;

            // When no editor service is available from DslServiceLocator, the method returns and
            // shows nothing.
            if (service == null)
            {
                return;
            }

            DomainModel model = this.TreeContainer.MetaModel;
            MetadataContainer container = this.TreeContainer.MetaContainer;
            StoredProcedureTreeNode selectedNode = this.treeContainer.ObjectModelBrowser.SelectedNode as StoredProcedureTreeNode;
            MetaStoredProcedure selectedProcedure = null;
            if (selectedNode != null)
            {
                // When the selected node is not a stored-procedure node, selectedProcedure stays
                // null and the editor opens without a procedure.
                selectedProcedure = selectedNode.MetaItem as MetaStoredProcedure;
            }

            using (Transaction transaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
            {
                bool? result = service.ShowStoredProcedureEditor(model, domainMethod, selectedProcedure, openInEditMode);

               
                // The nullable result means both false and null roll back. Only an explicit true
                // commits and refreshes the explorer window.
                if (result.HasValue && result.Value)
                {

                    transaction.Commit();
                    model.Bridge.RefreshSchemaExplorerWindow();
                }
                else
                {
                    transaction.Rollback();
                }
            }
        }

       
        /// <summary>
        /// Opens the table editor focused on the selected column, then copies the default-mapping
        /// flag to the class. For a column under a view, the "as TableTreeNode" cast gives null and
        /// the copy is skipped.
        /// </summary>
        internal void EditMetaColumn(object sender, EventArgs e)
        {
            ColumnTreeNode selectedNode = this.treeContainer.ObjectModelBrowser.SelectedNode as ColumnTreeNode;
            if (selectedNode != null)
            {
                MetaColumn column = selectedNode.Column;
                MetaTable table = column.Table;
                this.InvokeTableEditor(table, column, false);
                this.ChangeDefaultMapForUnderlyingClass(selectedNode.Parent as TableTreeNode);
            }
        }

        /// <summary>
        /// Virtual, so the editor call can be replaced in a derived class. The browser is refreshed
        /// only when the helper reports true.
        /// </summary>
        internal virtual void InvokeTableEditor(MetaTable originalTable, Telerik.OpenAccess.Metadata.Relational.MetaColumn column, bool addNewColumn)
        {
            MetadataContainer container = this.treeContainer.MetaContainer;
            bool response = DomainModelHelper.InvokeTableEditor(originalTable, column, addNewColumn, container, this.treeContainer.MetaModel.Bridge);
            if (response)
            {
                this.treeContainer.RefreshBrowserView();
            }
        }

        /// <summary>
        /// Asks for confirmation before checking the node type. After OK, the column is removed
        /// through the worker in a transaction and the tree is rebuilt.
        /// </summary>
        internal void DeleteMetaColumn(object sender, EventArgs e)
        {
            string message = "Are you sure you want to remove this column?";
            string caption = "Remove column";
            DialogResult result = this.ShowConfirmationMessageBox(message, caption);
            if (result == DialogResult.OK)
            {
                TreeNode node = this.treeContainer.ObjectModelBrowser.SelectedNode;
                
                if (node is ColumnTreeNode)
                {
                    MetaColumn column = (node as ColumnTreeNode).Column;
                    using (Transaction transaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
                    {
                        treeContainer.MetaModel.Bridge.Worker.RemoveColumn(column);
                        transaction.Commit();
                    }
                    RefreshTreeView();
                }
            }
        }

        /// <summary>
        /// The domain method comes from the Tag that DetermineContextMenuForStoredProcedure set on
        /// each "Available Mappings" sub-item. If the sender is not a MenuItem or the Tag is not a
        /// DomainMethod, the editor opens in edit mode with null.
        /// </summary>
        internal void EditDomainMethod(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            DomainMethod domainMethod = null;
            if (item != null)
            {
                object dm = item.Tag;
                domainMethod = dm as DomainMethod;
            }

            this.ShowStoredProcedureEditor(domainMethod, true);
        }

       

        /// <summary>
        /// Virtual and null-safe, unlike most handlers. It does nothing once the container has been
        /// disposed.
        /// </summary>
        internal virtual void RefreshTreeView()
        {
            if (this.treeContainer != null)
            {
                this.treeContainer.RefreshTheTreeView();
            }
        }

        private void EditMetaConstraint(object sender, EventArgs e)
        {
           
            MessageBox.Show("Edit constraint");
        }

        /// <summary>
        /// Asks for confirmation first, then removes the selected constraint through the worker in
        /// a transaction and rebuilds the tree. Nothing happens for non-constraint nodes.
        /// </summary>
        internal void DeleteMetaConstraint(object sender, EventArgs e)
        {
            string message = "Are you sure you want to remove this constraint?";
            string caption = "Remove constraint";
            DialogResult result = this.ShowConfirmationMessageBox(message, caption);
            if (result == DialogResult.OK)
            {
                ConstraintTreeNode node = this.treeContainer.ObjectModelBrowser.SelectedNode as ConstraintTreeNode;
                if (node != null)
                {
                    MetadataWorker worker = this.treeContainer.MetaModel.Bridge.Worker;
                    MetaConstraint constraint = node.Constraint;
                    using (Transaction transaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
                    {
                        worker.RemoveConstraint(constraint);
                        transaction.Commit();
                    }
                    RefreshTreeView();
                }
            }
        }

        /// <summary>
        /// Opens the table editor in add-column mode, with no column and addNewColumn true, for
        /// table nodes only. Afterwards it copies the default-mapping flag to the class.
        /// </summary>
        internal void AddColumnToTable(object sender, EventArgs e)
        {
            if (this.treeContainer.ObjectModelBrowser.SelectedNode is TableTreeNode)
            {
                TableTreeNode tableNode = this.treeContainer.ObjectModelBrowser.SelectedNode as TableTreeNode;
                MetaTable table = tableNode.Table;
                InvokeTableEditor(table, null, true);
                ChangeDefaultMapForUnderlyingClass(tableNode);
            }
        }

        /// <summary>
        /// Runs only on the constraints group node. The constraint is read from the editor and
        /// added to the model only after the dialog returns OK.
        /// </summary>
        internal void AddNewConstraint(object sender, EventArgs e)
        {
            if (this.treeContainer.ObjectModelBrowser.SelectedNode is GroupConstraintsTreeNode)
            {
                ConstraintEditorController editor = new ConstraintEditorController(this.treeContainer.MetaModel.Bridge.Worker);
                if (DialogResult.OK == this.GetConstraintEditorDialogResult(editor))
                {
                    MetaConstraint constraint = editor.Constraint;
                    treeContainer.MetaModel.Bridge.Worker.AddConstraint(constraint);
                    this.treeContainer.RefreshBrowserView();
                }
            }
        }

        /// <summary>
        /// Being virtual, this can be overridden to produce a dialog result without showing a modal
        /// window.
        /// </summary>
        internal virtual DialogResult GetConstraintEditorDialogResult(ConstraintEditorController editor)
        {
            return editor.View.ShowDialog();
        }

        private void AddStoredProcedure(object sender, EventArgs e)
        {
            MetaStoredProcedure procedure = new MetaStoredProcedure();
            StoredProcedureEditorController controller = new StoredProcedureEditorController(procedure, this.treeContainer.MetaModel.Bridge.Worker);
            controller.View.ShowDialog();
        }

        /// <summary>
        /// Runs only on the tables group node. The table built in the editor is added to the model,
        /// in a transaction, only after OK, and then the browser view is refreshed.
        /// </summary>
        internal void AddNewTable(object sender, EventArgs e)
        {
            if (this.treeContainer.ObjectModelBrowser.SelectedNode is GroupTablesTreeNode)
            {
                TableEditorController editor = this.CreateDefaultTableEditorController();
                
                if (DialogResult.OK == this.ShowTableControllerDialog(editor))
                {
                    using (Transaction transaction = this.treeContainer.MetaModel.Store.TransactionManager.BeginTransaction())
                    {
                        this.treeContainer.MetaModel.Bridge.Worker.AddTable(editor.Table);
                        transaction.Commit();
                    }
                    this.treeContainer.RefreshBrowserView();
                }
            }
        }

        internal virtual TableEditorController CreateDefaultTableEditorController()
        {
            // The editor starts from a new, empty MetaTable bound to the current metadata
            // container. It is virtual so the controller can be replaced.
            return new TableEditorController(new MetaTable(), this.treeContainer.MetaContainer);
        }

        internal virtual DialogResult ShowTableControllerDialog(TableEditorController editorController)
        {
            // Virtual counterpart to the factory above, so the dialog step can be overridden
            // separately from creating the controller.
            return editorController.View.ShowDialog();
        }
        #region Context menu determination

        /// <summary>
        /// Builds the table or view menu. For views, Add and Edit are disabled and the captions say
        /// "view". "Remove" is enabled only for unmapped items.
        /// </summary>
        private void DetermineContextMenuForTable(ContextMenu menu)
        {
            MetaItem mtable = null;
            bool enabledState = true;
            string value = "table";
            if (this.treeContainer.ObjectModelBrowser.SelectedNode is TableTreeNode)
            {
                mtable = (this.treeContainer.ObjectModelBrowser.SelectedNode as TableTreeNode).Table;
            }
            else
            {
                mtable = (this.treeContainer.ObjectModelBrowser.SelectedNode as ViewTreeNode).View;
                enabledState = false;
                value = "view";
            }
            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Add column", new EventHandler(this.AddColumnToTable), enabledState);
            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Edit " + value, new EventHandler(this.EditMetaTable), enabledState);
            MetaTable table = mtable as MetaTable;
            bool mapped = this.treeContainer.IsMetaItemMapped(mtable);
            // Join tables get neither class item. For any other MetaTable exactly one of the two
            // is enabled: a mapped table can navigate to its class, and an unmapped one can create
            // a class.
            if (table != null && !table.IsJoinTable)
            {

                ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Navigate to Domain class", new EventHandler(this.OnFindClassInDiagram), mapped);
                ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Create Domain class", new EventHandler(this.MapTableToClass), !mapped);
                
            }

            // Example: for a mapped table "Orders" the menu enables "Navigate to Domain class" and
            // disables "Create Domain class" and "Remove table".
            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Remove " + value, new EventHandler(this.DeleteMetaTable), !mapped);
        }


        /// <summary>
        /// Edit and Remove are enabled only for columns under a table node, not under a view node.
        /// A column whose Column is null gets an empty menu.
        /// </summary>
        private void DetermineContextMenuForColumn(ContextMenu menu)
        {
            ColumnTreeNode cNode = this.treeContainer.ObjectModelBrowser.SelectedNode as ColumnTreeNode;
            TreeNode node = cNode.Parent;
            bool enabledState = node is TableTreeNode;
            MetaColumn metaColumn = cNode.Column;
            if (metaColumn == null)
            {
                return;
            }
            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Edit column", new EventHandler(this.EditMetaColumn), enabledState);
            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Remove column", new EventHandler(this.DeleteMetaColumn), enabledState);
            MetaTable metaTable = metaColumn.Table;
            if (metaTable == null)
            {
                return;
            }
            // "Map to property" appears only when the owning table is mapped and is not a join
            // table, and it is enabled only while the column itself is unmapped.
            if (this.treeContainer.IsMetaItemMapped(metaTable))
            {
                bool metaColumnMapped = this.treeContainer.IsMetaItemMapped(metaColumn);
                if (!metaTable.IsJoinTable)
                {
                    ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Map to property", new EventHandler(this.AddColumnToClass), !metaColumnMapped);
                }
            }
        }

        /// <summary>
        /// Builds the stored-procedure menu. "Create Domain Method" is enabled only when
        /// UseDefaultMapping is false, and "Remove" is always enabled.
        /// </summary>
        private void DetermineContextMenuForStoredProcedure(ContextMenu menu)
        {
            StoredProcedureTreeNode node = this.treeContainer.ObjectModelBrowser.SelectedNode as StoredProcedureTreeNode;
            if (node == null)
            {
                return;
            }

            MetaStoredProcedure procedure = node.StoredProcedure;
            if (procedure == null)
            {
                return;
            }

            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Create Domain Method", new EventHandler(this.CreateFunction), !procedure.UseDefaultMapping);

            // Matches domain methods by exact, case-sensitive equality of StoredProcedureName with
            // the procedure's FullName. The query is deferred, so it is evaluated once by Count
            // and again by the foreach.
            IEnumerable<DomainMethod> domainMethods = this.treeContainer.MetaModel.DomainMethods.Where(x => string.Equals(x.StoredProcedureName, procedure.FullName));

            // The submenu host is enabled only when default mapping is off and at least one method
            // matches. Example: two matching methods with UseDefaultMapping false enable it with
            // two sub-items.
            bool hasSubItems = !procedure.UseDefaultMapping && domainMethods.Count() > 0;
            // A null handler makes the host a plain submenu parent. The returned item receives the
            // per-method entries below.
            MenuItem methodsContextHost = ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Available Mappings", null, hasSubItems);


            foreach (DomainMethod method in domainMethods)
            {
                // Each sub-item carries its DomainMethod in Tag, which is how EditDomainMethod
                // knows which method to open.
                ModelSchemaExplorerToolWindow.AddContextMenuItem(
                    methodsContextHost.MenuItems,
                    method.Name,
                    new EventHandler(this.EditDomainMethod),
                    method,
                    true);
            }


            string procedureTypeText = procedure.IsFunction ? "function" : "stored procedure";
            string removeItemText = "Remove " + procedureTypeText;
            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, removeItemText, new EventHandler(this.DeleteStoredProcedure));
        }

        private void DetermineContextMenuForProceduresNode(ContextMenu menu)
        {
            // The item is added disabled.
            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Add Stored Procedure", new EventHandler(this.AddStoredProcedure), false);
        }

        /// <summary>
        /// Parameter nodes get no items, so their menu is left empty.
        /// </summary>
        private void DetermineContextMenuForParameter(ContextMenu menu)
        {
        }

        private void DetermineContextMenuForConstraint(ContextMenu menu)
        {
            // Constraint nodes offer only removal, which is enabled.
            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Remove constraint", new EventHandler(this.DeleteMetaConstraint));
        }

        private void DetermineContextMenuForConstraintGroup(ContextMenu menu)
        {
            // Only the constraints group node offers adding; the constraint is created in
            // ConstraintEditorController.
            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Add constraint", new EventHandler(this.AddNewConstraint));
        }

        private void DetermineContextMenuForTablesGroup(ContextMenu menu)
        {
            // The tables group node offers "Add table", which AddNewTable handles only when the
            // selected node is that group.
            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Add table", new EventHandler(this.AddNewTable));
        }

        private void DetermineContextMenuForViewgroup(ContextMenu menu)
        {            
            // The item is added disabled, reusing AddNewTable as its handler.
            ModelSchemaExplorerToolWindow.AddContextMenuItem(menu, "Add view", new EventHandler(this.AddNewTable), false);
        }
        #endregion

        /// <summary>
        /// Adds the context menu item.
        /// </summary>
        /// <param name="menu">The menu.</param>
        /// <param name="captionResource">The caption resource.</param>
        /// <param name="handler">The handler.</param>
        internal static MenuItem AddContextMenuItem(ContextMenu menu, string captionResource, EventHandler handler)
        {
            // All the overloads lead to the five-argument version. This one adds an enabled item
            // with no tag.
            return ModelSchemaExplorerToolWindow.AddContextMenuItem(menu.MenuItems, captionResource, handler, true);
        }

        /// <summary>
        /// Adds the context menu item.
        /// </summary>
        /// <param name="menu">The menu.</param>
        /// <param name="captionResource">The caption resource.</param>
        /// <param name="handler">The handler.</param>
        internal static MenuItem AddContextMenuItem(ContextMenu menu, string captionResource, EventHandler handler, bool isEnabled)
        {
            // Same as above, with the enabled state chosen by the caller and no tag.
            return ModelSchemaExplorerToolWindow.AddContextMenuItem(menu.MenuItems, captionResource, handler, isEnabled);
        }

        internal static MenuItem AddContextMenuItem(Menu.MenuItemCollection menuItemList, string captionResource, EventHandler handler, bool isEnabled)
        {
            // Works on a raw item collection, so it can also fill a submenu such as "Available
            // Mappings".
            return AddContextMenuItem(menuItemList, captionResource, handler, null, isEnabled);
        }

        /// <summary>
        /// Creates the item, sets its Enabled state and Tag, and appends it to the list. The item
        /// is returned so the caller can hang sub-items on it.
        /// </summary>
        internal static MenuItem AddContextMenuItem(Menu.MenuItemCollection menuItemList, string captionResource, EventHandler handler, object tag, bool isEnabled)
        {
            MenuItem menuItem = CreateContextMenuItem(captionResource, null, handler);
            if (menuItem != null)
            {
                menuItem.Enabled = isEnabled;
                menuItem.Tag = tag;
                menuItemList.Add(menuItem);
            }

            return menuItem;
        }

       
        
        #endregion

        #region EditorToolWindowBase overrides

        /// <summary>
        /// Disposes the container and clears the field. After this, Window asserts in debug builds
        /// and handlers that dereference the field cannot work.
        /// </summary>
        protected override void DisposeEditorContainer()
        {
            if (this.treeContainer != null)
            {
                this.treeContainer.Dispose();
                this.treeContainer = null;
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
        }


        /// <summary>
        /// Rebinds the explorer to the newly active document. A view without ModelingDocData clears
        /// the binding, and an unsupported document leaves the previous binding in place.
        /// </summary>
        protected override void OnDocumentWindowChanged(ModelingDocView oldView, ModelingDocView newView)
        {
            base.OnDocumentWindowChanged(oldView, newView);

            ModelingDocData newDocData = newView != null ? newView.DocData as ModelingDocData : null;

            if (newDocData == null)
            {
                this.treeContainer.ModelingDocData = null;
                return;
            }

            if (this.treeContainer != null && IsDocumentSupported(newDocData))
            {
                // Cast with "as", so a supported document that is not an EntityDiagramsDocData
                // binds null before the refresh.
                this.treeContainer.ModelingDocData = newDocData as EntityDiagramsDocData;
                this.treeContainer.RefreshBrowserView();
            }
        }

        protected override void OnToolWindowCreate()
        {
            // The container is created before the base call, so from then on Window, which asserts
            // a non-null container, has one to return.
            this.treeContainer = this.CreateEditorContainer();
            base.OnToolWindowCreate();
        }

        #endregion

        #region ModelToolWindowBase overrides
        #region Undo/Redo

        /// <summary>
        /// Must return true if undo/redo needs to be enabled for the tool window.
        /// </summary>
        protected override bool EnableUndo
        {
            // Returning true turns on undo and redo for this tool window.
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Gets the explorer control hosted on the tool window.
        /// </summary>
        internal Control ContainerControl
        {
            // Exposes the container as a plain Control. It is null before creation and after
            // disposal.
            get { return this.treeContainer; }
        }

        #endregion

        
        #region IOleWindow overrides

        public override IWin32Window Window
        {
            get
            {
                // The assert runs only in debug builds. In release builds a missing container is
                // returned as null.
                Debug.Assert(treeContainer != null,
                    "editor container has not been created");
                return treeContainer;
            }

        }

        public override string WindowTitle
        {
            // The title is read from the package resources by key and not hard-coded.
            get { return DslPackageResourceManager.Default.GetString("106"); }
        }

        /// <summary>
        /// <val>Integer id of the tool window icon bitmap resource</val>
        /// </summary>
        protected override int BitmapResource
        {
            // This is the same number as the resource key whose image strip CreateEditorContainer
            // loads into the node image list.
            get { return 301; }
        }

        /// <summary>
        /// <val>Integer index of the tool window icon bitmap in System.Windows.Forms.ImageList ImageCollection</val>
        /// </summary>
        protected override int BitmapIndex
        {
            get { return 40; }
        }

        #endregion

        #region Colors and Fonts

        protected override void SetColor()
        {
            // Sends WM_SYSCOLORCHANGE straight to the container's window, synchronously, so it
            // reacts as if system colors had just changed. Reading Handle creates the window
            // handle if it does not exist yet.
            NativeMethods.SendMessage( this.treeContainer.Handle, NativeMethods.WM_SYSCOLORCHANGE, IntPtr.Zero, IntPtr.Zero );
        }

        protected override void SetFonts()
        {
            // Applies the IDE's "DialogFont" style when the UI service provides one. Without the
            // service or that style, the container keeps its current font.
            IUIService serv = this.GetService(typeof(IUIService)) as IUIService;
            if (serv != null)
            {
                Font dialogFont = serv.Styles["DialogFont"] as Font;
                if (dialogFont != null)
                {
                    this.treeContainer.Font = dialogFont;
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the first DomainClass whose name exactly equals the persistent type's name, or
        /// null when none matches. Other DomainType kinds are skipped.
        /// </summary>
        internal DomainClass FindMetaClassForType(MetaPersistentType type, LinkedElementCollection<DomainType> elements)
        {
            DomainClass metaClass = null;
            foreach (DomainType domainType in elements)
            {
                if (domainType is DomainClass && (domainType as DomainClass).Name == type.Name)
                {
                    metaClass = domainType as DomainClass;
                    break;
                }
            }
            return metaClass;
        }

        /// <summary>
        /// Compares names case-insensitively with the invariant culture, so "orderId" finds a
        /// property named "OrderID". It returns the first match, or null when there is none.
        /// </summary>
        internal Property FindPropertyForMetaClass(DomainClass metaClass, string propertyName)
        {
            foreach (Property p in metaClass.Properties)
            {
                if (p.Name.Equals(propertyName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first primitive member whose Column is the given column, or null when no
        /// member of the type is bound to it.
        /// </summary>
        internal MetaPrimitiveMember FindMetaMemberForColumn(MetaPersistentType type, MetaColumn column)
        {
            foreach (MetaMember member in type.Members)
            {
                if (member is MetaPrimitiveMember && (member as MetaPrimitiveMember).Column == column)
                {
                    return member as MetaPrimitiveMember;
                }
            }
            return null;
        }

        /// <summary>
        /// Recurses depth-first: each node is expanded or collapsed before its children, so the
        /// whole subtree ends in the same state.
        /// </summary>
        internal void ExpandTreeNodes(TreeNode treeNode, bool shouldExpand)
        {
            if (shouldExpand)
            {
                treeNode.Expand();
            }
            else
            {
                treeNode.Collapse();
            }
            foreach (TreeNode node in treeNode.Nodes)
            {
                this.ExpandTreeNodes(node, shouldExpand);
            }
        }

        /// <summary>
        /// "Unmapped" means a primitive member with a null Column. The list keeps the order of
        /// type.Members and is empty when every member is bound.
        /// </summary>
        private List<MetaPrimitiveMember> GetAllUnmappedMembers(MetaPersistentType type)
        {
            List<MetaPrimitiveMember> result = new List<MetaPrimitiveMember>();
            foreach (MetaMember member in type.Members)
            {
                if (member is MetaPrimitiveMember && (member as MetaPrimitiveMember).Column == null)
                {
                    result.Add(member as MetaPrimitiveMember);
                }
            }
            return result;
        }

        /// <summary>
        /// The column-derived name must start with the existing member's name, compared in lower
        /// case, and the type names must be identical. Example: a derived "OrderDate" of DateTime
        /// matches an unmapped "Order" of DateTime but not an unmapped "OrderDateUtc".
        /// </summary>
        private MetaPrimitiveMember FindPrimitiveMemberFromClass(MetaPersistentType type, MetaPrimitiveMember primitiveMember)
        {
            foreach (MetaMember member in type.Members)
            {
                MetaPrimitiveMember primMmeber = member as MetaPrimitiveMember;
                if (primMmeber != null
                    && primMmeber.Column == null
                    && primitiveMember.Name.ToLower().StartsWith(primMmeber.Name.ToLower())
                    && member.MemberType.FullName == primitiveMember.MemberType.FullName)
                {
                    // The first candidate in Members order wins, and later members that would also
                    // match are not considered.
                    return primMmeber;
                }
            }
            return null;
        }


        internal virtual DialogResult ShowConfirmationMessageBox(string message, string caption)
        {
            // Virtual, so the confirmation can be supplied without a message box. Every caller
            // proceeds only on DialogResult.OK.
            return MessageBox.Show(message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Removes the procedure and all domain methods mapped to it from the model.
        /// </summary>       
        /// <param name="procedureToRemove">the procedure to be removed</param>
        /// <param name="dslModel">the related model element</param>
        /// <param name="worker">current metadata worker</param>
        internal static void RemoveStoredProcedure(MetaStoredProcedure procedureToRemove, DomainModel dslModel, MetadataWorker worker)
        {
            // procedure is null -> nothing to remove;
            // worker is null -> there is no worker to call for item removal;
            // model is null -> there is no model to remove the methods from
            if (procedureToRemove == null || dslModel == null || worker == null)
            {
                return;
            }

            // start a transaction because the model should be updated by removing the procedure
            using (Transaction transaction = dslModel.Store.TransactionManager.BeginTransaction())
            {
                // The procedure and its domain methods are removed in one transaction. If either
                // call throws, the transaction is disposed uncommitted and neither change is kept.
                worker.RemoveStoredProcedure(procedureToRemove);
                // Uses the same exact FullName match as the "Available Mappings" submenu, so the
                // methods removed are exactly those that menu listed.
                dslModel.DomainMethods.RemoveAll(x => string.Equals(x.StoredProcedureName, procedureToRemove.FullName));
                transaction.Commit();
            }
        }
        #endregion



    }

    #endregion
}
