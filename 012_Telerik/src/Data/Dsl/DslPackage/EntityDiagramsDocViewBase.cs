/*
 * Shows a single entity diagram in a document view. Loading is deferred until the document has a
 * root element and its diagram partition holds an EntityDiagramsDiagram, then the first one found
 * is shown. The toolbox tab and context menu come from shared constants, and each selection change
 * passes help keywords for the selected element to the shell.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;

namespace Telerik.Data.Dsl.DslPackage
{
    internal abstract class EntityDiagramsDocViewBase : SingleDiagramDocView
    {
        #region Constructors

        protected EntityDiagramsDocViewBase(ModelingDocData docData, IServiceProvider serviceProvider) : base(docData, serviceProvider) { }

        #endregion

        # region Overrides

        /// <summary>
        /// Returning false defers the diagram load. That happens when there is no root element, no
        /// diagram partition, or no diagram in the partition; with several diagrams, only the first
        /// found becomes Diagram.
        /// </summary>
        protected override bool LoadView()
        {
            base.LoadView();

            //Check that the model is loaded; if not - defer the diagram loading:
            if (base.DocData.RootElement == null)
            {
                return false;
            }

            var entityDocData = this.DocData as EntityDiagramsDocDataBase;

            //Set current diagram:
            var partition = entityDocData.GetDiagramPartition();
            if (partition != null)
            {
                var diagrams = entityDocData.GetDiagramPartition().ElementDirectory.FindElements<EntityDiagramsDiagram>();
                if (diagrams.Count > 0)
                {
                    this.Diagram = diagrams[0];
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        protected override string DefaultToolboxTabName
        {
            get { return EntityDiagramsToolboxHelperBase.DefaultToolboxTabName; }
        }

        protected override int DefaultToolboxTabToolboxItemsCount
        {
            get { return EntityDiagramsToolboxHelperBase.DefaultToolboxTabToolboxItemsCount; }
        }

        protected override CommandID ContextMenuId
        {
            get { return Constants.EntityDiagramsDiagramMenu; }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison",
            Justification = "The string comparison here doesn't really need a string comparison.")]
        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);

            if (EntityDiagramsHelpKeywordHelper.Instance != null)
            {
                ModelElement modelElement = base.PrimarySelection as ModelElement;

                if (modelElement != null)
                {
                    string helpKeyword = EntityDiagramsHelpKeywordHelper.Instance.GetHelpKeyword(modelElement);
                    PresentationElement presentationElement = base.PrimarySelection as PresentationElement;

                    if (presentationElement != null)
                    {
                        modelElement = presentationElement.ModelElement;
                        if (modelElement != null)
                        {
                            string generalKeyword = EntityDiagramsHelpKeywordHelper.Instance.GetHelpKeyword(modelElement);
                            if (String.IsNullOrEmpty(helpKeyword)) helpKeyword = generalKeyword;
                            else if (!String.IsNullOrEmpty(generalKeyword) && base.SelectionHelpService != null)
                            {
                                base.SelectionHelpService.AddContextAttribute(string.Empty, generalKeyword, HelpKeywordType.GeneralKeyword);
                            }
                        }
                    }

                    // If we have a F1 keyword query it via the shell
                    if (!String.IsNullOrEmpty(helpKeyword) && base.SelectionHelpService != null)
                    {
                        base.SelectionHelpService.AddContextAttribute(string.Empty, helpKeyword, HelpKeywordType.F1Keyword);
                    }
                }
            }
        }
#endregion
    }
}
