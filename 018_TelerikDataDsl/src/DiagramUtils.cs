/*
 * Maps between diagram shapes and model elements. One helper steps past compartments, and past
 * swimlanes that forward drag and drop, to the parent shape. One finds the first shape that
 * presents a model element. One lifts a property, navigational property or implemented property to
 * the element that owns it. The three are independent lookups with no shared state.
 */
using Microsoft.VisualStudio.Modeling;
using System.ComponentModel.Design;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling.Diagrams;
using Telerik.Data.Dsl;

namespace Telerik.Data.Dsl
{
    internal static class DiagramUtils
    {
        /// <summary>
        /// Returns the parent shape for compartments and for swimlanes that forward drag and drop to their parent; otherwise the shape itself.
        /// </summary>
        public static ShapeElement RemovePassThroughShapes(ShapeElement shapeElement)
        {
            if (shapeElement is Compartment)
            {
                return shapeElement.ParentShape;
            }
            SwimlaneShape shapeAsSwimlane = shapeElement as SwimlaneShape;
            if (shapeAsSwimlane != null)
            {
                if (shapeAsSwimlane.ForwardDragDropToParent)
                {
                    return shapeElement.ParentShape;
                }
            }
            return shapeElement;
        }

        internal static ShapeElement GetDiagramObject(ModelElement element)
        {
            if (element != null)
            {
                // The first presentation element stands for the model element. If it is not a
                // ShapeElement, the `as` cast gives null, just as an element with no presentations
                // does.
                LinkedElementCollection<PresentationElement> collection = PresentationViewsSubject.GetPresentation(element);
                if (collection.Count > 0)
                {
                    return collection[0] as ShapeElement;
                }
            }
            return null;
        }

        internal static ModelElement GetTopLevelDomainElement(ModelElement element)
        {
            // Members map to their owning type: a Property to its DomainType, a
            // NavigationalProperty to its DomainClass, and an ImplementedProperty to its
            // Implementor. Any other element, and null, comes back unchanged.
            if (element is Property)
            {
                return ((Property)element).DomainType;
            }
            else if (element is NavigationalProperty)
            {
                return ((NavigationalProperty)element).DomainClass;
            }
            else if (element is ImplementedProperty)
            {
                return ((ImplementedProperty)element).Implementor;
            }

            return element;
        }
    }
}
