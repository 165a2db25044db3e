using System;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Shell;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// A document view of a .rlinq file: it shows one diagram of the model, named by the physical
    /// view it was opened for (the diagram's id or name); without one it keeps the diagram the base
    /// view chose.
    /// </summary>
    internal partial class EntityDiagramsDocView : EntityDiagramsDocViewBase
    {
        private readonly string physicalView;

        public EntityDiagramsDocView(ModelingDocData docData, IServiceProvider serviceProvider)
            : this(docData, serviceProvider, null)
        {
        }

        public EntityDiagramsDocView(ModelingDocData docData, IServiceProvider serviceProvider, string physicalView)
            : base(docData, serviceProvider)
        {
            this.physicalView = physicalView;
        }

        /// <summary>
        /// The zoom of the view in percent; 0 means the diagram is zoomed to fit.
        /// </summary>
        public float CurrentZoomFactor { get; set; }

        protected override bool LoadView()
        {
            if (!base.LoadView())
            {
                return false;
            }

            EntityDiagramsDocData docData = this.DocData as EntityDiagramsDocData;
            if (docData == null || docData.Diagrams == null || string.IsNullOrEmpty(this.physicalView))
            {
                return true;
            }

            Guid diagramId;
            EntityDiagramsDiagram diagram = null;
            bool isId = Guid.TryParse(this.physicalView, out diagramId);
            if (!isId || !docData.Diagrams.TryGetValue(diagramId, out diagram))
            {
                // A name that no diagram has yet is the one the editor factory gave a new diagram.
                diagram = docData.Diagrams.Values.FirstOrDefault(d => d.Name == this.physicalView)
                    ?? (isId ? null : docData.CreateNewDiagram(this.physicalView));
            }
            if (diagram != null)
            {
                this.Diagram = diagram;
            }
            return true;
        }

        public void Show()
        {
            if (this.Frame != null)
            {
                this.Frame.Show();
            }
        }
    }
}
