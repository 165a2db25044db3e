using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Shell;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.VS.Data.Design;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// The control of the schema explorer: a tree of the relational schema of the model shown in
    /// the active document, rebuilt when the document or the schema changes.
    /// </summary>
    internal class ModelExplorerContainerBase : UserControl
    {
        private readonly TreeView objectModelBrowser = new TreeView();
        private EntityDiagramsDocData modelingDocData;

        public ModelExplorerContainerBase(ToolWindow toolWindow)
        {
            this.objectModelBrowser.Dock = DockStyle.Fill;
            this.objectModelBrowser.HideSelection = false;
            this.Controls.Add(this.objectModelBrowser);
        }

        public TreeView ObjectModelBrowser
        {
            get { return this.objectModelBrowser; }
        }

        public EntityDiagramsDocData ModelingDocData
        {
            get { return this.modelingDocData; }
            set { this.modelingDocData = value; }
        }

        public DomainModel MetaModel
        {
            get { return this.modelingDocData == null ? null : this.modelingDocData.RootElement as DomainModel; }
        }

        public MetadataContainer MetaContainer
        {
            get { return this.MetaModel == null || this.MetaModel.Bridge == null ? null : this.MetaModel.Bridge.MetaModel; }
        }

        public MetaPersistentType GetPersistentTypeForName(string tableName)
        {
            MetadataContainer container = this.MetaContainer;
            return container == null ? null : container.PersistentTypes.FirstOrDefault(t => t.Table != null && t.Table.Name == tableName);
        }

        /// <summary>
        /// A table is mapped when a class or a join-table association uses it, a column when a
        /// property of a class is stored in it.
        /// </summary>
        public bool IsMetaItemMapped(MetaItem item)
        {
            MetadataContainer container = this.MetaContainer;
            if (container == null)
            {
                return false;
            }
            MetaTable table = item as MetaTable;
            if (table != null)
            {
                return MetadataWorker.IsMapped(table, container);
            }
            MetaColumn column = item as MetaColumn;
            return column != null && container.PersistentTypes.SelectMany(t => t.Members).OfType<MetaPrimitiveMember>().Any(m => m.Column == column);
        }

        /// <summary>
        /// Rebuilds the tree from the schema of the current model.
        /// </summary>
        public void RefreshTheTreeView()
        {
            this.objectModelBrowser.BeginUpdate();
            this.objectModelBrowser.Nodes.Clear();
            MetadataContainer container = this.MetaContainer;
            if (container != null)
            {
                ModelRootTreeNode root = new ModelRootTreeNode(container.Name);
                this.objectModelBrowser.Nodes.Add(root);
                new SchemaTreeViewBuilder(this.objectModelBrowser).BuildSchemaNodes(root, container);
                root.Expand();
            }
            this.objectModelBrowser.EndUpdate();
        }

        /// <summary>
        /// Shows the schema of the document that is now current.
        /// </summary>
        public void RefreshBrowserView()
        {
            this.RefreshTheTreeView();
        }
    }
}
