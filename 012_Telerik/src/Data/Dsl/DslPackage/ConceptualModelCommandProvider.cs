/*
 * Builds the context-menu commands for a model tree that shows a domain model, its diagrams and
 * their types, methods and properties, and runs the chosen actions against the document data
 * passed in through SetDocData. The constructor maps each tree-node type to a command list.
 * GetCommandsForSelection looks up the list for every node in SelectedItems and keeps only the
 * commands they share, falling back to the model-level commands when nothing is selected. Actions
 * read the selection, wrap model changes in store transactions, and then refresh the schema
 * explorer or call the host callbacks. DeleteCommand sends a delete request to whichever "Delete"
 * entry survives that intersection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telerik.Data.Dsl.DslPackage.Views;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Util;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.VS.Data.Design;

namespace Telerik.Data.Dsl.DslPackage
{
    using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    using DomainModel = Telerik.Data.Dsl.DomainModel;

    /// <summary>
    /// Holds no menu state beyond the command lists built once in the constructor, so the same
    /// command objects are handed out for every selection.
    /// </summary>
    class ConceptualModelCommandProvider : ICommandProvider
    {
        /// <summary>
        /// Host callback that starts in-place editing; the Rename command only invokes this and
        /// does nothing when it is null.
        /// </summary>
        public Action BeginEditAction { get; set; }
        /// <summary>
        /// Host callback invoked by OnElementDeleted after each confirmed deletion of model
        /// elements or diagrams.
        /// </summary>
        public Action BringIntoViewAction { get; set; }

        /// <summary>
        /// Current tree selection set by the host; actions and status checks read their nodes from
        /// here rather than only from the command parameter, and null is treated as an empty
        /// selection.
        /// </summary>
        public IEnumerable<object> SelectedItems { get; set; }

        /// <summary>
        /// Null until SetDocData is called; most actions return early while it is null.
        /// </summary>
        EntityDiagramsDocData docData;
        /// <summary>
        /// Model-level commands; this same list object is also registered for DomainModelNode, so
        /// both lookups return one shared instance.
        /// </summary>
        List<ICommand> defaultCommands;
        /// <summary>
        /// Keyed by exact runtime type, because GetCommandsForSelection looks entries up with
        /// node.GetType(); a subclass of a registered node type finds no entry.
        /// </summary>
        Dictionary<Type, List<ICommand>> commandsPerType;

        /// <summary>
        /// Created lazily by the DeleteCommand getter.
        /// </summary>
        ICommandWithResult<DeletionResult> deleteCommand;
        public ConceptualModelCommandProvider()
        {
            // Builds every list up front so menus can be queried before any document data is
            // attached.
            InitializeCommands();
        }

        /// <summary>
        /// Replaces the document every action works on; later calls simply overwrite the previous
        /// value.
        /// </summary>
        public void SetDocData(EntityDiagramsDocData docData)
        {
            this.docData = docData;
        }

        void InitializeCommands()
        {
            defaultCommands = new List<ICommand>();
            commandsPerType = new Dictionary<Type, List<ICommand>>();

            ICommand updateFromDatabaseCommand = new RelayCommand(UpdateFromDatabaseAction, "Update From Database...");
            defaultCommands.Add(updateFromDatabaseCommand);

            ICommand updateDatabaseCommand = new RelayCommand(UpdateDatabaseAction, "Update Database From Model...");
            defaultCommands.Add(updateDatabaseCommand);

            ICommand batchOperationsCommand = new RelayCommand(BatchOperationsAction, "Model Operations...");
            defaultCommands.Add(batchOperationsCommand);

            ICommand domainModelSettings = new RelayCommand(ModelSettingsAction, "Show Model Settings...");
            defaultCommands.Add(domainModelSettings);

            // Shares the defaultCommands list rather than a copy, so selecting the model node
            // shows exactly the default commands.
            commandsPerType[typeof(DomainModelNode)] = defaultCommands;

            List<ICommand> diagramsGroupContextCommands = new List<ICommand>();

            ICommand addDiagramCommand = new RelayCommand(AddDiagramAction, "Add New Diagram");
            diagramsGroupContextCommands.Add(addDiagramCommand);

            commandsPerType[typeof(DiagramsGroupNode)] = diagramsGroupContextCommands;

            List<ICommand> diagramContextCommands = new List<ICommand>();

            ICommand openDiagramAction = new RelayCommand(OpenDiagramAction, "Open Diagram");
            diagramContextCommands.Add(openDiagramAction);

            ICommand setAsDefaultCommand = new RelayCommand(SetAsDefaultAction, SetAsDefaultStatus, "Set As Default");
            diagramContextCommands.Add(setAsDefaultCommand);

            ICommand renameDiagramCommand = new RelayCommand(RenameDiagramAction, "Rename");
            diagramContextCommands.Add(renameDiagramCommand);

            // Diagram deletion goes through its own action and status, not the shared element
            // Delete command, because diagrams are excluded from HandleItemsDeletion.
            ICommand deleteDiagramCommand = new RelayCommandWithResult<bool>(DeleteDiagramAction, DeleteDiagramStatus, "Delete");
            diagramContextCommands.Add(deleteDiagramCommand);

            commandsPerType[typeof(DiagramNode)] = diagramContextCommands;

            List<ICommand> returnShapeContextCommands = new List<ICommand>();
            // Uses DeleteReturnShapeAction, which moves every method using the shape onto a Void
            // shape before the shape itself is deleted.
            ICommand deleteReturnShapeCommand = new RelayCommandWithResult<bool>(DeleteReturnShapeAction, DeleteReturnShapeStatus, "Delete");
            returnShapeContextCommands.Add(deleteReturnShapeCommand);

            commandsPerType[typeof(MethodShapeNode)] = returnShapeContextCommands;

            // One instance is placed in the method, domain type and property lists, so
            // intersecting those lists for a mixed selection can keep Delete.
            ICommand deleteCommand = new RelayCommandWithResult<bool>(DeleteAction, DeleteStatus, "Delete");
            List<ICommand> domainMethodContextCommands = new List<ICommand>();

            ICommand domainMethodEdit = new RelayCommand(EditDomainMethodAction, "Edit Domain Method...");
            domainMethodContextCommands.Add(domainMethodEdit);

            domainMethodContextCommands.Add(deleteCommand);

            commandsPerType[typeof(MethodNode)] = domainMethodContextCommands;

            List<ICommand> domainTypeContextCommands = new List<ICommand>();

            ICommand locateInDiagramContextCommand = new RelayCommand(LocateOnDiagramAction, "Locate In Diagram");
            domainTypeContextCommands.Add(locateInDiagramContextCommand);

            // The same action serves both copy and move; false keeps the existing shapes and picks
            // any shape of each type.
            ICommand copyElementsToNewDiagramCommand = new RelayCommand(p => CopyToNewDiagramAction(p, false), "Copy To New Diagram");
            domainTypeContextCommands.Add(copyElementsToNewDiagramCommand);

            // Move passes true and is enabled only for nodes listed under a diagram, since it
            // takes the shape from that diagram.
            ICommand moveElementsToNewDiagramCommand = new RelayCommand(p => CopyToNewDiagramAction(p, true), MoveToNewDiagramStatus, "Move To New Diagram");
            domainTypeContextCommands.Add(moveElementsToNewDiagramCommand);

            ICommand deleteFromDiagramAction = new RelayCommandWithResult<bool>(DeleteFromDiagramAction, DeleteFromDiagramStatus, "Delete From Diagram");
            domainTypeContextCommands.Add(deleteFromDiagramAction);
            domainTypeContextCommands.Add(deleteCommand);

            commandsPerType[typeof(DomainTypeNode)] = domainTypeContextCommands;

            List<ICommand> propertyNodeContextCommands = new List<ICommand>();
            propertyNodeContextCommands.Add(deleteCommand);

            commandsPerType[typeof(PropertyNode)] = propertyNodeContextCommands;

            List<ICommand> associationContextCommands = new List<ICommand>();

            ICommand editAssociationContextCommand = new RelayCommand(EditAssociationAction, "Edit Association...");
            associationContextCommands.Add(editAssociationContextCommand);
            // Navigational property nodes get only the association editor and no Delete entry.
            commandsPerType[typeof(NavigationalPropertyNode)] = associationContextCommands;
        }

        /// <summary>
        /// Ignores its parameter and works on the whole model held by docData.
        /// </summary>
        void UpdateFromDatabaseAction(object p)
        {
            if (docData == null) return;

            DomainModel domainModel = this.docData.Model;

            if (domainModel != null)
                DomainModelHelper.UpdateFromDatabase(null, domainModel);
        }

        void UpdateDatabaseAction(object p)
        {
            if (docData == null) return;

            DomainModel domainModel = this.docData.Model;

            if (domainModel != null)
                DomainModelHelper.UpdateModelSchema(null, domainModel);
        }

        void BatchOperationsAction(object p)
        {
            if (docData == null) return;

            DomainModel actualModel = docData.Model;

            if (actualModel != null)
            {
                // The validation callback captures actualModel, so the dialog validates each
                // metadata container it supplies against this model.
                DomainModelHelper.ShowBatchOperationDialog(
                    actualModel,
                    null,
                    c => ExecuteValidationOnMetadataContainer(actualModel, c));
            }
        }

        void ModelSettingsAction(object p)
        {
            if (docData == null) return;

            DomainModel domainModel = this.docData.Model;

            if (domainModel != null)
                DomainModelHelper.OnModelSettingsAction(ServiceLocator.ServiceProvider, domainModel);
        }

        /// <summary>
        /// Validates the container through the model's own bridge and returns that result
        /// unchanged.
        /// </summary>
        private IValidationResult ExecuteValidationOnMetadataContainer(DomainModel domainModel, MetadataContainer container)
        {
            return domainModel.GetValidationResult(domainModel.Bridge, container);
        }

        void AddDiagramAction(object p)
        {
            if (docData == null) return;

            // Opens a logical view whose name is a freshly generated diagram ID, so each call
            // targets a new ID.
            docData.OpenView(Constants.LogicalViewGuid, EntityDiagramsEditorFactory.GetNewDiagramID().ToString());
        }

        void OpenDiagramAction(object p)
        {
            DiagramNode diagramNode = p as DiagramNode;
            if (diagramNode != null && docData != null)
            {
                // Opens the view named by the existing diagram's ID, reusing the same view type as
                // AddDiagramAction.
                docData.OpenView(Constants.LogicalViewGuid, diagramNode.Item.Id.ToString());
            }
        }

        void SetAsDefaultAction(object p)
        {
            DiagramNode diagramNode = p as DiagramNode;
            if (diagramNode == null || docData == null) return;

            // One transaction clears IsDefault on every diagram in docData.Diagrams and then sets
            // it on the chosen one, so the flag changes land as a single store change.
            using (Transaction t = diagramNode.Item.Store.TransactionManager.BeginTransaction())
            {
                foreach (var diagram in docData.Diagrams.Values)
                {
                    diagram.IsDefault = false;
                }

                diagramNode.Item.IsDefault = true;

                t.Commit();
            }

            // Refreshes every diagram sibling under the same owner, so the node that lost the
            // default flag is updated as well as the new one.
            if (diagramNode.Owner != null)
            {
                foreach (DiagramNode diagramNodeToRefresh in diagramNode.Owner.Nodes.OfType<DiagramNode>())
                {
                    diagramNodeToRefresh.RefreshName();
                }
            }
        }

        /// <summary>
        /// Disabled when the parameter is not a diagram node or the diagram is already the default.
        /// </summary>
        bool SetAsDefaultStatus(object p)
        {
            DiagramNode diagramNode = p as DiagramNode;
            return diagramNode != null && !diagramNode.Item.IsDefault;
        }

        void RenameDiagramAction(object p)
        {
            if (BeginEditAction != null)
                BeginEditAction();
        }

        /// <summary>
        /// Plain element deletion; shares the confirmation and transaction flow with return-shape
        /// deletion through DeleteModelElement.
        /// </summary>
        bool DeleteAction(object argument)
        {
            return DeleteModelElement(argument, x => x.Delete());
        }

        bool DeleteReturnShapeAction(object argument)
        {
            return DeleteModelElement(argument, SetMethodsReturnShapeToVoid);
        }

        /// <summary>
        /// Deletes the nodes in SelectedItems, not the argument, which is unused. Returns true only
        /// when the user confirmed and the deletion ran, and false when docData is missing or the
        /// dialog was cancelled or declined.
        /// </summary>
        bool DeleteModelElement(object argument, Action<ModelElement> action)
        {
            if (docData == null)
                return false;

            var selectedNodes = GetSelectedNodes<IModelTreeNode>().ToList();

            var selectedMappedProperties = GetMappedPropertiesFromCurrentSelection(selectedNodes);

            // When any selected property is mapped to a table column, a three-way dialog is shown:
            // Yes also deletes the columns, No deletes only the properties, and Cancel deletes
            // nothing.
            if (selectedMappedProperties.Any())
            {
                string message = GetMessageOfDialogForColumnsDeletion(selectedMappedProperties);

                string caption = "Confirm Deletion";

                MessageBoxResult res = UIHelper.ShowConfirmationDialog(message, caption, MessageBoxButton.YesNoCancel);

                if (res == MessageBoxResult.Yes)
                {
                    // Passing true makes HandleItemsDeletion flag each Property so its column is
                    // deleted with it.
                    HandleItemsDeletion(action, selectedNodes, true);
                    return true;
                }
                else if (res == MessageBoxResult.No)
                {
                    HandleItemsDeletion(action, selectedNodes);
                    return true;
                }
            }
            else
            {
                var caption = "Confirm Deletion";
                var message = "Are you sure you want to delete this element?";

                // The plural wording is used only when more than one node of any kind is selected.
                if (selectedNodes.Count() > 1)
                {
                    message = "Are you sure you want to delete these elements?";
                }

                MessageBoxResult res = UIHelper.ShowConfirmationDialog(message, caption);
                if (res == MessageBoxResult.Yes)
                {
                    HandleItemsDeletion(action, selectedNodes);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The generic wording is kept unless exactly one property is selected and it has a Column;
        /// for example, a property Title mapped to column TITLE gives "Do you want to delete the
        /// 'TITLE' column along with its associated 'Title' property?".
        /// </summary>
        private string GetMessageOfDialogForColumnsDeletion(List<MetaPrimitiveMember> selectedMappedProperties)
        {
            string message = "Do you want to delete the Columns associated with the selected properties along with the properties?";

            if (selectedMappedProperties.Count == 1)
            {
                MetaPrimitiveMember prop = selectedMappedProperties.First();
                if (prop.Column != null)
                {
                    message = string.Format("Do you want to delete the '{0}' column along with its associated '{1}' property?", prop.Column.Name, prop.PropertyName);
                }
            }
            return message;
        }

        /// <summary>
        /// Collects the meta members of selected Property items that are mapped to a table column,
        /// looked up through the document's bridge; nodes whose item is not a Property are skipped.
        /// </summary>
        private List<MetaPrimitiveMember> GetMappedPropertiesFromCurrentSelection(IEnumerable<IModelTreeNode> selectedNodes)
        {
            List<MetaPrimitiveMember> selectedMappedProperties = new List<MetaPrimitiveMember>();

            foreach (IModelTreeNode node in selectedNodes)
            {
                Property prop = node.Item as Property;
                if (prop != null)
                {

                    MetaMember metaMember = docData.DslBridge.GetMetaMemberForProperty(prop);
                    MetaPrimitiveMember metaPrimitive = metaMember as MetaPrimitiveMember;

                    if (metaPrimitive.IsMappedToTableColumn())
                    {
                        selectedMappedProperties.Add(metaPrimitive);
                    }
                }
            }
            return selectedMappedProperties;
        }

        /// <summary>
        /// Runs the deletion action on every selected model element in one transaction, skipping
        /// null nodes, items that are not ModelElements and diagrams. The store is refreshed and
        /// the host notified only after the transaction has been committed.
        /// </summary>
        private void HandleItemsDeletion(Action<ModelElement> action, IEnumerable<IModelTreeNode> selectedNodes, bool shouldDeleteColumns = false)
        {
            using (Transaction t = docData.Store.TransactionManager.BeginTransaction())
            {
                foreach (IModelTreeNode node in selectedNodes)
                {
                    if (node != null && node.Item is Microsoft.VisualStudio.Modeling.ModelElement && !(node.Item is EntityDiagramsDiagram))
                    {
                        ModelElement item = (ModelElement)node.Item;
                        // The column flag is set before the action runs, so it is already on the
                        // property when the deletion happens.
                        if (shouldDeleteColumns)
                        {
                            Property property = item as Property;
                            if (property != null)
                            {
                                property.ShouldDeleteColumnAlongWithTheProperty = true;
                            }
                        }
                        if (action != null)
                        {
                            action(item);
                        }
                    }
                }
                t.Commit();
            }
            OnElementDeleted();
        }

        /// <summary>
        /// Refreshes the schema explorer first, then lets the host bring the tree back into view.
        /// </summary>
        void OnElementDeleted()
        {
            DomainModelHelper.RefreshSchemaExplorer();
            if (BringIntoViewAction != null)
                BringIntoViewAction();
        }

        /// <summary>
        /// Items that are not return shapes are ignored. Every method that references the shape is
        /// pointed at a "Void" shape before the shape is deleted, so no method is left referencing
        /// a deleted element.
        /// </summary>
        void SetMethodsReturnShapeToVoid(ModelElement shape)
        {
            var returnShape = shape as DomainMethodReturnShape;

            if (returnShape == null) return;

            // The match uses reference equality. The status check rejects void shapes that are
            // still in use, so the Void lookup below cannot hand a method back the shape that is
            // about to be deleted.
            var methods = docData.Model.DomainMethods.Where(x => object.ReferenceEquals(x.DomainMethodReturnShape, returnShape));
            foreach (var method in methods)
            {
                SetMethodReturnShape(method, DomainFunctionType.VoidFunction, "Void");
            }

            returnShape.Delete();
        }

        /// <summary>
        /// Find-or-create: reuses the first return shape with the same function type and an exactly
        /// equal name. Otherwise it creates one in the model's namespace and adds it to the model,
        /// inside the caller's transaction.
        /// </summary>
        void SetMethodReturnShape(DomainMethod method, DomainFunctionType shapeFunctionType, string shapeName)
        {
            DomainMethodReturnShape voidShape = docData.Model.DomainMethodReturnShapes.FirstOrDefault(x => x.DomainMethodType == shapeFunctionType && String.Equals(x.Name, shapeName));
            if (voidShape == null)
            {
                voidShape = new DomainMethodReturnShape(docData.Model.Store);
                voidShape.Name = shapeName;
                voidShape.Namespace = docData.Model.Namespace;
                voidShape.DomainMethodType = shapeFunctionType;
                docData.Model.DomainMethodReturnShapes.Add(voidShape);
            }

            method.DomainMethodReturnShape = voidShape;
        }

        /// <summary>
        /// Enabled only when every selected node passes CanDeleteModelElement.
        /// </summary>
        bool DeleteStatus(object argument)
        {
            return DeleteModelItemStatus(argument, x => CanDeleteModelElement(x));
        }

        /// <summary>
        /// Enabled only when every selected node is a return shape that CanDeleteReturnShape
        /// accepts.
        /// </summary>
        bool DeleteReturnShapeStatus(object argument)
        {
            return DeleteModelItemStatus(argument, x => CanDeleteReturnShape(x));
        }

        /// <summary>
        /// Checks only for a node and an item; it imposes no rule based on type.
        /// </summary>
        bool CanDeleteModelElement(IModelTreeNode node)
        {
            if (node == null || node.Item == null)
            {
                return false;
            }

            return true;
        }

        bool CanDeleteReturnShape(IModelTreeNode node)
        {
            if (!CanDeleteModelElement(node)) return false;

            var returnShape = node.Item as DomainMethodReturnShape;
            if (returnShape == null) return false;

            if (!CanDeleteVoidReturnShape(returnShape)) return false;

            return true;
        }

        /// <summary>
        /// Returns false when the model is missing, true for any non-void shape, and for a void
        /// shape true only when no domain method references it.
        /// </summary>
        bool CanDeleteVoidReturnShape(DomainMethodReturnShape returnShape)
        {
            if (docData.Model == null)
            {
                return false;
            }

            // Void return shapes can be deleted only if they are not used by a method.
            if (returnShape.DomainMethodType != DomainFunctionType.VoidFunction)
            {
                return true;
            }

            if (docData.Model.DomainMethods.Any(x => x.DomainMethodReturnShape == returnShape))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The argument is ignored and the whole selection must pass. An empty selection passes the
        /// loop and returns true.
        /// </summary>
        bool DeleteModelItemStatus(object argument, Func<IModelTreeNode, bool> canDeleteModelElement)
        {
            if (canDeleteModelElement == null) return false;

            IList<IModelTreeNode> selectedNodes = GetSelectedNodes<IModelTreeNode>().ToList();

            foreach (IModelTreeNode node in selectedNodes)
            {
                if (node == null || node.Item == null)
                {
                    return false;
                }

                if (!canDeleteModelElement(node))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes every selected diagram node in one transaction after a confirmation that warns
        /// classes may be removed from the model; returns true only on Yes.
        /// </summary>
        bool DeleteDiagramAction(object p)
        {
            if (docData == null) return false;

            List<DiagramNode> diagramNodes = this.GetSelectedNodes<DiagramNode>().ToList();

            string dialogMessage = diagramNodes.Count > 1 ? "Are you sure you want to delete these diagrams?" : "Are you sure you want to delete this diagram?";
            string message = dialogMessage + Environment.NewLine + "All classes which are not included in another diagram will be deleted from the model.";

            if (UIHelper.ShowConfirmationDialog(message, "Confirm Deletion") == MessageBoxResult.Yes)
            {
                using (Transaction t = docData.Store.TransactionManager.BeginTransaction())
                {
                    foreach (DiagramNode diagramNode in diagramNodes)
                    {
                        docData.DeleteDiagram(diagramNode.Item);
                    }

                    t.Commit();
                }

                this.OnElementDeleted();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Allows diagram deletion only when every selected node is a non-default diagram and the
        /// model has more than one diagram. It also refuses when the open views of the selected
        /// diagrams are exactly all the views currently open for this document.
        /// </summary>
        bool DeleteDiagramStatus(object p)
        {
            if (docData == null) return false;

            List<EntityDiagramsDocView> diagramDocViews = new List<EntityDiagramsDocView>();

            IList<IModelTreeNode> selectedNodes = GetSelectedNodes<IModelTreeNode>().ToList();

            foreach (IModelTreeNode node in selectedNodes)
            {
                DiagramNode diagram = node as DiagramNode;

                if (diagram == null || diagram.Item == null)
                {
                    return false;
                }

                // With one diagram or fewer, Diagrams.Count <= 1 blocks deletion, so the last
                // diagram cannot be removed through this command.
                if (diagram.Item.IsDefault || docData.Diagrams == null || docData.Diagrams.Count <= 1 )
                {
                    return false;
                }

                EntityDiagramsDocView diagramDocView = docData.GetDocViewForDiagram(diagram.Item);
                if (diagramDocView != null)
                {
                    diagramDocViews.Add(diagramDocView);
                }
            }

            // don't allow deletion if the selected diagram views are all the currently opened docViews of this file.
            if (docData.DocViews.Count == diagramDocViews.Count && docData.DocViews.All(dv => diagramDocViews.Contains(dv)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes the selected types' shapes from the diagram each node is listed under, leaving
        /// the model element itself. It returns true whenever at least one domain type node is
        /// selected, even if no shape was removed.
        /// </summary>
        bool DeleteFromDiagramAction(object p)
        {
            if (docData == null) return false;

            var selectedNodes = this.GetSelectedNodes<DomainTypeNode>();

            if (!selectedNodes.Any()) return false;

            using (Transaction t = docData.Store.TransactionManager.BeginTransaction())
            {
                foreach (DomainTypeNode domainTypeNode in selectedNodes)
                {
                    DiagramNode diagramNode = domainTypeNode.Owner as DiagramNode;
                    DomainType domainType = domainTypeNode.Item as DomainType;

                    if (diagramNode != null && domainType != null)
                    {
                        EntityDiagramsDiagram diagram = diagramNode.Item;
                        List<ShapeElement> presentations = PresentationViewsSubject.GetPresentation(domainType).OfType<ShapeElement>().ToList();

                        // Shapes are removed only when the type has more than one shape in total;
                        // a type with a single shape is left untouched.
                        if (presentations.Count > 1)
                        {
                            foreach (ShapeElement presentation in presentations)
                            {
                                if (presentation.Diagram == diagram)
                                {
                                    presentation.Delete();
                                }
                            }
                        }
                    }
                }

                t.Commit();
            }

            // Only the schema explorer is refreshed here; BringIntoViewAction is not called,
            // unlike the other deletions.
            DomainModelHelper.RefreshSchemaExplorer();
            return true;
        }


        /// <summary>
        /// The parameter must be a type node under a diagram. The command is then enabled if any
        /// selected type node under a diagram is a DomainClass or Interface with more than one
        /// presentation.
        /// </summary>
        bool DeleteFromDiagramStatus(object p)
        {
            DomainTypeNode domainTypeNode = p as DomainTypeNode;

            if (domainTypeNode == null || !(domainTypeNode.Owner is DiagramNode))
            {
                return false;
            }

            var selectedNodes = this.GetSelectedNodes<DomainTypeNode>().Where(n => n.Owner is DiagramNode);

            foreach (DomainTypeNode selectedNode in selectedNodes)
            {
                ModelElement presentationModel = selectedNode.Item;

                if (presentationModel is DomainClass || presentationModel is Interface)
                {
                    if (PresentationViewsSubject.GetPresentation(presentationModel).Count > 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Moving needs the owning diagram, because CopyToNewDiagramAction with deletion takes only
        /// the shape on that diagram; without one it would compare against null.
        /// </summary>
        bool MoveToNewDiagramStatus(object p)
        {
            DomainTypeNode domainTypeNode = p as DomainTypeNode;

            if (domainTypeNode == null || !(domainTypeNode.Owner is DiagramNode))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the stored procedure editor inside a transaction started beforehand, so edits made
        /// in the editor are committed only when it returns true. A false or null result rolls them
        /// back, and the finally block disposes the transaction either way.
        /// </summary>
        void EditDomainMethodAction(object p)
        {
            MethodNode node = p as MethodNode;
            if (node == null)
                return;

            if (node.Item != null)
            {
                IDslEditorService service = DslServiceLocator.Instance.EditorService;
                if (service == null)
                    return;

                DomainModel model = this.docData.Model;
                MetadataContainer container = model.OpenAccessMetadata;

                // Matches by full name; proc is null when no stored procedure matches and is
                // passed to the editor as null.
                MetaStoredProcedure proc = container.StoredProcedures.FirstOrDefault(x => x.FullName == node.Item.StoredProcedureName);
                Transaction t = model.Store.TransactionManager.BeginTransaction();
                try
                {
                    bool? result = service.ShowStoredProcedureEditor(model, node.Item, proc, true);
                    if (result != null && result.Value == true)
                    {
                        t.Commit();
                        DomainModelHelper.RefreshSchemaExplorer();
                    }
                    else
                    {
                        t.Rollback();
                    }
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }
            }
        }

        /// <summary>
        /// Passes the owning diagram when the node is listed under one, and null otherwise, leaving
        /// the choice of diagram to the helper.
        /// </summary>
        void LocateOnDiagramAction(object p)
        {
            DomainTypeNode domainTypeNode = p as DomainTypeNode;
            if (domainTypeNode == null)
                return;

            EntityDiagramsDiagram diagram = null;
            if (domainTypeNode.Owner is DiagramNode)
            {
                diagram = (domainTypeNode.Owner as DiagramNode).Item;
            }

            DomainModelHelper.SelectItemInDiagram(docData, domainTypeNode.Item, diagram);
        }

        /// <summary>
        /// Collects one shape per selected type and hands them to the helper with a new diagram ID
        /// and the move flag. For example, a type shown on diagrams A and B and selected under B
        /// gives the first shape found when copying, but B's shape when moving.
        /// </summary>
        void CopyToNewDiagramAction(object p, bool deleteExistingShapes)
        {
            if (docData == null) return;

            List<ShapeElement> shapes = new List<ShapeElement>();

            foreach (DomainTypeNode domainTypeNode in this.GetSelectedNodes<DomainTypeNode>())
            {
                ModelElement domainType = domainTypeNode.Item;

                if (domainType != null)
                {
                    EntityDiagramsDiagram currentDiagram = null;
                    if (domainTypeNode.Owner is DiagramNode)
                    {
                        currentDiagram = (domainTypeNode.Owner as DiagramNode).Item;
                    }

                    foreach (PresentationElement presentation in PresentationViewsSubject.GetPresentation(domainType))
                    {
                        ShapeElement shape = presentation as ShapeElement;
                        if (shape != null)
                        {
                            if (deleteExistingShapes == false || shape.Diagram == currentDiagram)
                            {
                                shapes.Add(shape);
                                // The break keeps a single shape per type, even when the type
                                // appears on several diagrams.
                                break;
                            }
                        }
                    }
                }
            }

            DomainModelHelper.MoveItemsToDiagram(shapes, docData, EntityDiagramsEditorFactory.GetNewDiagramID(), deleteExistingShapes);
        }

        /// <summary>
        /// Opens the association editor for the association behind the navigational property, using
        /// the editor service found through the bridge.
        /// </summary>
        void EditAssociationAction(object p)
        {
            if (docData == null) return;

            NavigationalPropertyNode navPropNode = p as NavigationalPropertyNode;

            if (navPropNode == null || navPropNode.Item == null) return;

            Association association = navPropNode.Item.GetUnderlyingAssociation();

            if (association != null)
            {
                docData.DslBridge.DslServiceLocator.GetService<IDslEditorService>().GetAssociationEditor(association);
            }
            // The refresh runs even when the property has no underlying association.
            DomainModelHelper.RefreshSchemaExplorer();
        }

        /// <summary>
        /// Lazily filters SelectedItems to items of type T. Each enumeration re-reads the current
        /// selection, and a null selection yields nothing.
        /// </summary>
        IEnumerable<T> GetSelectedNodes<T>() where T : class
        {
            if (SelectedItems == null) yield break;

            foreach (var selectedItem in SelectedItems)
            {
                if (selectedItem is T) yield return selectedItem as T;
            }

            yield break;
        }

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        public IList<ICommand> GetDefaultCommands()
        {
            return this.defaultCommands;
        }

        /// <summary>
        /// Returns the defaults for an empty selection and null as soon as a node's exact type has
        /// no entry. Otherwise it keeps only the commands common to all nodes, in the first node's
        /// order. For example, a type node and a property node give [Locate, Copy, Move, Delete
        /// From Diagram, Delete] and [Delete], which leaves [Delete].
        /// </summary>
        public IList<ICommand> GetCommandsForSelection()
        {
            List<IModelTreeNode> selectedNodes = GetSelectedNodes<IModelTreeNode>().ToList();

            if (selectedNodes.Count == 0)
            {
                return GetDefaultCommands();
            }

            List<ICommand> result = null;
            foreach (IModelTreeNode node in selectedNodes)
            {
                List<ICommand> commandsForNode;
                if (commandsPerType.TryGetValue(node.GetType(), out commandsForNode))
                {
                    if (result == null)
                    {
                        // Copies the first node's list so the removals below never alter the
                        // registered lists.
                        result = new List<ICommand>(commandsForNode);
                        continue;
                    }

                    // Iterates backwards so RemoveAt does not shift the entries still to be
                    // checked.
                    for (int i = result.Count - 1; i >= 0; i--)
                    {
                        if (!commandsForNode.Contains(result[i]))
                        {
                            result.RemoveAt(i);
                        }
                    }

                    // Once no command is shared, the remaining nodes cannot add any back, so the
                    // loop stops with an empty list.
                    if (result.Count == 0)
                    {
                        break;
                    }
                }
                else
                {
                    return null;
                }
            }

            return result;
        }

        /// <summary>
        /// Created on first access and then reused for every later request.
        /// </summary>
        public ICommandWithResult<DeletionResult> DeleteCommand
        {
            get
            {
                if (this.deleteCommand == null)
                {
                    this.deleteCommand = new RelayCommandWithResult<DeletionResult>(p => DeleteActionResult(p));
                }

                return this.deleteCommand;
            }
        }

        /// <summary>
        /// The argument is unused. With no command list, or no command whose ToString() is
        /// "Delete", the result is (false, false). Otherwise the first flag is true and the second
        /// holds the executed command's bool result, or false when it could not run.
        /// </summary>
        public DeletionResult DeleteActionResult(object parameters)
        {
            var commands = GetCommandsForSelection();

            if (commands == null)
            {
                return new DeletionResult(false, false);
            }

            var deleteCommand = commands.FirstOrDefault(c => (c.ToString() == "Delete"));
            if (deleteCommand != null)
            {
                bool returnResult = false;
                // The single selected item is passed as the parameter; for several items null is
                // passed, and the delete actions then read SelectedItems themselves.
                var parameter = SelectedItems.Count() == 1 ? SelectedItems.First() : null;

                if (deleteCommand.CanExecute(parameter))
                {
                    deleteCommand.Execute(parameter);

                    var deleteCommandWithResult = deleteCommand as ICommandWithResult<bool>;
                    if (deleteCommandWithResult != null)
                    {
                        returnResult = deleteCommandWithResult.Result;
                    }
                }

                return new DeletionResult(true, returnResult);
            }
            return new DeletionResult(false, false);
        }
    }
}
