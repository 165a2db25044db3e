/*
 * Runs a connect action that draws inheritance links on a diagram. GetConnectionTypes creates one
 * InheritanceToolConnectionType on first use and hands back that same array every time. GetCursor
 * asks it, with no target yet, whether the shape under the mouse can start a link, and shows the
 * No cursor if it cannot. The connection type first resolves compartments and drag-forwarding
 * swimlanes to their parent shapes, then to model elements, falling back to the shape itself. It
 * then consults ConnectGeneralization, always passing the target before the source. The derived
 * type adds rules about the DomainModel, generalization loops, final classes and interface
 * sources.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
    internal class InheritanceToolConnectAction : ConnectAction
    {
        private ConnectionType[] connectionTypes;

        public InheritanceToolConnectAction(Diagram diagram)
            : base(diagram, true)
        {
        }

        public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
        {
            // This check runs only before a drag starts, meaning no shape was hit at mouse-down,
            // and only when the cursor is not already No.
            if ((MouseDownHitShape == null) && (currentCursor != Cursors.No))
            {
                DiagramHitTestInfo hitInfo = new DiagramHitTestInfo(diagramClientView);
                Diagram.DoHitTest(mousePosition, hitInfo);
                ShapeElement sourceShape = hitInfo.HitDiagramItem.Shape;
                // The array always holds exactly one type. A null target asks whether the hovered
                // shape may act as a source at all.
                ConnectionType connectionType = this.GetConnectionTypes(sourceShape, null)[0];
                // The warning filled in by this check is thrown away here; only the yes/no answer
                // changes the cursor.
                string connectionWarning = string.Empty;
                if (connectionType.CanCreateConnection(sourceShape, null, ref connectionWarning) == false)
                {
                    return Cursors.No;
                }
            }
            return base.GetCursor(currentCursor, diagramClientView, mousePosition);
        }

        protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
        {
            // Created lazily and cached. The shape arguments are ignored, so every source and
            // target pair gets the same connection type.
            if (connectionTypes == null)
            {
                connectionTypes = new ConnectionType[] { new InheritanceToolConnectionType() };
            }
            return connectionTypes;
        }

        private class InheritanceToolConnectionTypeBase : ConnectionType
        {
            protected InheritanceToolConnectionTypeBase()
            {
            }

            /// <summary>
            /// Same mapping as DiagramUtils.RemovePassThroughShapes: a compartment, or a swimlane
            /// that forwards drag and drop, is replaced by its parent shape.
            /// </summary>
            private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
            {
                if (shape is Compartment)
                {
                    return shape.ParentShape;
                }
                SwimlaneShape shapeAsSwimlane = shape as SwimlaneShape;
                if (shapeAsSwimlane != null)
                {
                    if (shapeAsSwimlane.ForwardDragDropToParent)
                    {
                        return shape.ParentShape;
                    }
                }
                return shape;
            }

            public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
            {
                // Stays true when there is no target, so the hover case is decided by the
                // source-only check below.
                bool returnValue = true;

                if (sourceShapeElement == null)
                {
                    throw new ArgumentNullException("sourceShapeElement");
                }
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);

                // A shape with no backing model element stands for itself, since a ShapeElement is
                // also a ModelElement.
                ModelElement sourceModelElement = sourceShapeElement.ModelElement;
                if (sourceModelElement == null)
                {
                    sourceModelElement = sourceShapeElement;
                }

                ModelElement targetModelElement = null;
                if (targetShapeElement != null)
                {
                    targetShapeElement = RemovePassThroughShapes(targetShapeElement);

                    targetModelElement = targetShapeElement.ModelElement;
                    if (targetModelElement == null)
                    {
                        targetModelElement = targetShapeElement;
                    }

                    // The base check gets the shapes in reverse order, target first. This matches
                    // the reversed order passed to ConnectGeneralization below and in
                    // CreateConnection.
                    returnValue = base.CanCreateConnection(targetShapeElement, sourceShapeElement, ref connectionWarning);
                }

                if (returnValue)
                {
                    if (targetShapeElement == null)
                    {
                        // Hover case: the source element is checked in the role
                        // ConnectGeneralization calls the target, which keeps the same reversal.
                        return ConnectGeneralization.CanAcceptTarget(sourceModelElement);
                    }
                    else
                    {
                        return ConnectGeneralization.CanAcceptSourceAndTarget(targetModelElement, sourceModelElement);
                    }
                }
                return returnValue;
            }

            /// <summary>
            /// Accepts every pair; all filtering happens in CanCreateConnection.
            /// </summary>
            public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
            {
                return true;
            }

            public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
            {
                if (sourceShapeElement == null)
                {
                    throw new ArgumentNullException("sourceShapeElement");
                }
                if (targetShapeElement == null)
                {
                    throw new ArgumentNullException("targetShapeElement");
                }

                // Both ends are resolved here again, because the drop may land on a compartment or
                // a forwarding swimlane rather than on the owning shape.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                targetShapeElement = RemovePassThroughShapes(targetShapeElement);

                ModelElement sourceModelElement = sourceShapeElement.ModelElement;
                if (sourceModelElement == null)
                {
                    sourceModelElement = sourceShapeElement;
                }

                ModelElement targetModelElement = targetShapeElement.ModelElement;
                if (targetModelElement == null)
                {
                    targetModelElement = targetShapeElement;
                }

                // Target first and source second, the same order used by CanAcceptSourceAndTarget.
                ConnectGeneralization.Connect(targetModelElement, sourceModelElement);
            }
        }

        private class InheritanceToolConnectionType : InheritanceToolConnectionTypeBase
        {
            public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
            {
                // The base result is kept. The rules below still run afterwards and can only
                // change it to false.
                bool returnValue = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);

                // The base class does not hand back its resolved shapes, so resolution and the
                // fallback to the shape itself are repeated here.
                sourceShapeElement = DiagramUtils.RemovePassThroughShapes(sourceShapeElement);
                var sourceModelElement = sourceShapeElement.ModelElement;
                ModelElement targetModelElement = null;

                if (sourceModelElement == null)
                {
                    sourceModelElement = sourceShapeElement;
                }

                if (targetShapeElement != null)
                {
                    targetShapeElement = DiagramUtils.RemovePassThroughShapes(targetShapeElement);
                    targetModelElement = targetShapeElement.ModelElement;

                    if (targetModelElement == null)
                    {
                        targetModelElement = targetShapeElement;
                    }
                }
                //-------------------------------------------------------------------------
                // Disallow to connect the diagram itself
                //-------------------------------------------------------------------------
                if ((targetModelElement is Telerik.Data.Dsl.DomainModel) ||
                    ((sourceModelElement is Telerik.Data.Dsl.DomainModel) && (targetModelElement != null)))
                {
                    // Rejected when the target is the DomainModel, or when the source is the
                    // DomainModel and a target exists. A DomainModel source with no target passes
                    // this test.
                    return returnValue = false;
                }

                if (returnValue == true)
                {
                    // The loop check replaces the earlier result. For example, a source named
                    // Order that would close a cycle gives the warning "There is a loop path in
                    // 'inheritance' including type 'Order'. ".
                    returnValue = Telerik.Data.Dsl.DslBridge.CheckNoGeneralizationLoops(sourceModelElement, targetModelElement);
                    if (returnValue == false)
                    {
                        // DomainElements are named by Name; any other element falls back to
                        // ToString().
                        string sourceName = sourceModelElement is DomainElement ? (sourceModelElement as DomainElement).Name : sourceModelElement.ToString();
                        connectionWarning = string.Format(System.Globalization.CultureInfo.CurrentCulture, "There is a loop path in '{0}' including type '{1}'. ", "inheritance", sourceName);
                    }

                    // This runs even after a failed loop check, but it can only set the result to
                    // false.
                    DomainClass targetClass = targetModelElement as DomainClass;
                    if (targetClass != null)
                    {
                        // Nothing may inherit from a class marked Final, and an Interface source
                        // cannot take a DomainClass as its target.
                        if ((targetClass.InheritanceModifier == TypeInheritanceModifier.Final) ||
                            (sourceModelElement is Interface))
                        {
                            returnValue = false;
                        }
                    }
                }

                return returnValue;
            }
        }
    }
}
