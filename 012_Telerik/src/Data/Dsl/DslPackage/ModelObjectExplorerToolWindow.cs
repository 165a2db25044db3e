using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Util;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// This class implements the tool window exposed by this package and hosts a user control.
    ///
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane. 
    /// Usually the pane is implemented by a UserControl; however it can be implemented by any class that 
    /// implements the Microsoft.VisualStudio.Shell.Interop.IVsWindowPane interface.
    /// </summary>
    [Guid("3648654B-7D00-4F73-A54C-15A22466B319")]
    public class ModelObjectExplorerToolWindow : ToolWindow
    {
        private ModelTreeViewModel treeViewModel;
        private EntityDiagramsDocData docData;
        private ConceptualModelTreeViewBuilder treeViewBuilder;
        private ConceptualModelCommandProvider commandProvider;

        internal EntityDiagramsCommandSet CommandSet
        {
            get;
            set;
        }

        /// <summary>
        /// Standard constructor for the tool window.
        /// </summary>
        public ModelObjectExplorerToolWindow()
            : this(null)
        {

        }

        /// <summary>
        /// Standard constructor for serviced tool windows.
        /// </summary>
        /// <param name="serviceProvider">Service provider for Visual Studio SDK services.</param>
        public ModelObjectExplorerToolWindow(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            // Starts with whatever document the helper finds. It is replaced when an
            // entity-diagrams document becomes active.
            this.docData = DomainModelHelper.GetEntityDiagramsDocData(this);

            this.treeViewModel = new ModelTreeViewModel();
            this.treeViewModel.ResourceAssemblyName = this.GetType().Assembly.GetName().Name;
            this.treeViewBuilder = new ConceptualModelTreeViewBuilder();

            this.commandProvider = new ConceptualModelCommandProvider();
            this.commandProvider.SetDocData(this.docData);
            base.Content = this.treeViewModel.View;
        }

        #region IToolWindow Members

        public override string WindowTitle
        {
            get { return "Model Object Explorer"; }
        }

        protected override int BitmapResource
        {
            get { return 301; }
        }

        protected override int BitmapIndex
        {
            get { return 40; }
        }

        #endregion

        #region DocumentWindowChanged

        protected override void OnDocumentWindowChanged(ModelingDocView oldView, ModelingDocView newView)
        {
            base.OnDocumentWindowChanged(oldView, newView);

            // Documents that are not entity-diagrams documents are ignored, so the tree keeps
            // showing the last model.
            EntityDiagramsDocData newDocData = newView != null ? newView.DocData as EntityDiagramsDocData : null;
            if (newDocData != null)
            {
                this.treeViewModel.OnDocumentWindowChanged();

                // For the same document, the tree is rebuilt keeping its expansion state. A
                // different document starts from a fresh tree, because the old state belongs to
                // another model.
                if (this.docData == newDocData)
                {
                    this.RefreshTreeView(true);
                    return;
                }
                this.docData = newDocData;
                this.commandProvider.SetDocData(newDocData);
                this.RefreshTreeView(false);
            }
        }
        public void RefreshTreeView(bool preserveState)
        {
            TreeViewState expansionState = null;
            if (preserveState)
            {
                // The state is captured before Initialize, because Initialize rebuilds the node
                // collection.
                expansionState = TreeViewState.GetState(this.treeViewModel.Nodes);
            }

            this.treeViewModel.Initialize(this.treeViewBuilder, this.CreateDataContainer());

            if (preserveState)
            {
                TreeViewState.SetState(this.treeViewModel.Nodes, expansionState);
            }
        }

        private IStoreDataContainer CreateDataContainer()
        {
            var dataContainer = new StoreDataContainer();
            // The builder and the nodes read these entries by key name, so the keys must stay in
            // step with their readers.
            dataContainer.SetData("DocData", this.docData);
            dataContainer.SetData("CommandProvider", this.commandProvider);
            var selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
            // The selection service is optional. When it is unavailable, the entry is simply
            // omitted.
            if (selectionService != null)
            {
                dataContainer.SetData("SelectionService", selectionService);
            }
            return dataContainer;
        }
        #endregion

        #region Public Member Called from DiagramNode FireMessage

        /// <summary>
        /// Method called when user selects code in Entities diagram.
        /// </summary>
        /// <param name="type">OpenAccess domain type element representing the selection in another view.</param>
        /// <param name="property">OpenAccess domain property element representing the selection in another view.</param>
        public void SelectDomainElement(DomainType type, PropertyBase property)
        {
            // Nodes[0] is taken to be the root model node. An empty tree or a null type leaves the
            // selection untouched.
            if (type == null || this.treeViewModel.Nodes.Count < 1)
            {
                return;
            }

            // Find the Types group under the root.
            IModelTreeNode typeGroup = this.treeViewModel.Nodes[0].Nodes.FirstOrDefault(n => n != null && string.Equals(n.Name, "Types"));
            if (typeGroup == null)
            {
                return;
            }

            // Find the specified type.
            IModelTreeNode typeNode = typeGroup.Nodes.FirstOrDefault(n => n != null && n.Item == type);
            // Matching is by reference to the model element, and only among direct children of the
            // Types group.
            if (typeNode == null)
            {
                return;
            }

            // The property is searched only among the type's direct children. When it is not
            // found, the type itself is selected.
            IModelTreeNode propertyNode = (property == null) ? null : typeNode.Nodes.FirstOrDefault(n => n != null && n.Item == property);

            if (typeNode != null)
            {
                // The previous selection is cleared before showing the window, so only the new
                // target ends up selected.
                this.ClearCurrentSelection();

                // Make sure tool window is visible.
                this.Show();

                // Select specified property of type.
                typeGroup.IsExpanded = true;
                if (propertyNode != null)
                {
                    typeNode.IsExpanded = true;
                    // The type is deselected so that the property alone is selected.
                    typeNode.IsSelected = false;
                    this.treeViewModel.View.ClearSelection();
                    propertyNode.IsSelected = true;
                    this.treeViewModel.View.BringIntoView(propertyNode);
                }
                // Select the type.
                else
                {
                    typeNode.IsSelected = true;
                    this.treeViewModel.View.BringIntoView(typeNode);
                }
            }
        }
        private void ClearCurrentSelection()
        {
            if (this.treeViewModel == null) return;
            this.treeViewModel.View.ClearSelection();
        }


        private void DeselectRecursive(IModelTreeNode treeNode)
        {
            treeNode.IsSelected = false;
            foreach (var subNode in treeNode.Nodes)
            {
                if (subNode != null)
                {
                    DeselectRecursive(subNode);
                }
            }
        }

        public bool OnDelete()
        {
            // Delete handling is delegated to the tree view, which supplies the result.
            return this.treeViewModel.View.OnDelete();
        }

        #endregion Public Member Called from DiagramNode FireMessage        
    }
}
