#region Using directives

using System;

using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

#endregion

using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// FixUpRule for the entity diagrams.
	/// This rule extends <see cref="FixUpDiagramBase"/>
	/// for any new added model element it calls <see cref="Diagram.FixUpDiagram(ModelElement, ModelElement)"/>
	///   to relate the model element to the diagram as required.
	/// </summary>
	[RuleOn(typeof(Association), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)] // FixUpDiagram
	[RuleOn(typeof(DomainClass), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)] // FixUpDiagram
	[RuleOn(typeof(Interface), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)] // FixUpDiagram
	[RuleOn(typeof(Comment), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)] // FixUpDiagram
	[RuleOn(typeof(CommentReferencesMetaClasses), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)] // FixUpDiagram
	[RuleOn(typeof(Inheritance), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)] // FixUpDiagram
	[RuleOn(typeof(Implementation), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)] // FixUpDiagram
	[RuleOn(typeof(CommentReferencesInterfaces), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)] // FixUpDiagram
	internal sealed class FixUpMultipleDiagrams : FixUpDiagramBase
	{
		#region CustomCode
		/// <summary>
		/// Rule that relates each newly committed element or link to the diagram whose model
		/// element is its computed root. It fires at top-level commit and starts disabled, so it
		/// only acts once enabled; links use a later priority than classes, interfaces and
		/// comments.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentNullException("e");
			}

			// Get the element that was just added.
			ModelElement element = e.ModelElement;

			// Elements the base class decides to skip get no diagram fixup at all.
			if (SkipFixup(element))
			{
				return;
			}

			ModelElement root;
			// Inheritance is tested before the general ElementLink case, since an Inheritance
			// would otherwise be taken by that branch.
			if (element is Inheritance)
			{
				root = GetParentForInheritance((Inheritance)element);
			}
			else if (element is ElementLink)
			{
				root = GetParentForRelationship((ElementLink)element);
			}
			else if (element is DomainClass)
			{
				root = GetParentForDomainClass((DomainClass)element);
			}
			else if (element is Interface)
			{
				root = GetParentForInterface((Interface)element);
			}
			else if (element is Comment)
			{
				root = GetParentForComment((Comment)element);
			}
			else
			{
				// Any other element type has no root, so no diagram is touched.
				root = null;
			}

			// A null root means no parent was found, for example a link whose ends have no shapes;
			// the element is then left off the diagram.
			if (root != null)
			{
				// FixUp the diagram
				// (by adding a link to a diagram that had been opened).
				Diagram.FixUpDiagram(root, element);
			}

		}
		#endregion
		#region GetParentFor methods
		/// <summary>
		/// GetParentForDomainClass
		/// </summary>
		public static DomainModel GetParentForDomainClass(DomainType root)
		{
			// Returns null when the type belongs to no domain model, which suppresses the fixup.
			DomainModel modelElement = root.DomainModel;
			if (modelElement == null)
			{
				return null;
			}
			return modelElement;
		}
		/// <summary>
		/// GetParentForInterface
		/// </summary>
		public static DomainModel GetParentForInterface(DomainType root)
		{
			DomainModel modelElement = root.DomainModel;
			if (modelElement == null)
			{
				return null;
			}
			return modelElement;
		}
		/// <summary>
		/// GetParentForComment
		/// </summary>
		public static DomainModel GetParentForComment(Comment root)
		{
			DomainModel modelElement = root.DomainModel;
			if (modelElement == null)
			{
				return null;
			}
			return modelElement;
		}
		/// <summary>
		/// GetParentForRelationship
		/// </summary>
		private static ModelElement GetParentForRelationship(ElementLink elementLink)
		{
			//
			// Finds the shapes of both linked elements and walks up
			// their parent shapes to the closest common diagram or
			// swimlane, whose model element is returned.
			//
			// First basic checking of values
			ReadOnlyCollection<ModelElement> linkedElements = elementLink.LinkedElements;
			// Only binary links are handled; a link with any other number of ends gets no parent.
			if (linkedElements.Count == 2)
			{
				ShapeElement firstShape = linkedElements[0] as ShapeElement;
				ShapeElement secondShape = linkedElements[1] as ShapeElement;

				if (firstShape == null)
				{
					// first element is not a ShapeElement, assume it is a ModelElement
					// and find a ShapeElement representing it in one of the Diagrams
					firstShape = GetActiveDiagramShapeForElement(linkedElements[0]);
				}

				if (secondShape == null)
				{
					// second element is not a ShapeElement, assume it is a ModelElement
					// and find a ShapeElement representing it in one of the Diagrams
					secondShape = GetActiveDiagramShapeForElement(linkedElements[1]);
				}

				// Both ends need a shape, otherwise there is nothing to connect and null is
				// returned.
				if (firstShape != null && secondShape != null)
				{
					// Now try walking the hierarchy
					// to find a common parent shape
					ShapeElement firstParent = firstShape.ParentShape;

					// For each ancestor of the first shape, scans all ancestors of the second
					// shape. The loop stops at the first shared one, so that is the lowest common
					// ancestor; it ends null when the shapes share no parent.
					while (firstParent != null)
					{
						ShapeElement secondParent = secondShape.ParentShape;
						while (secondParent != null && firstParent != secondParent)
						{
							secondParent = secondParent.ParentShape;
						}
						if (firstParent == secondParent)
						{
							break;
						}
						firstParent = firstParent.ParentShape;
					}

					// The common ancestor may be a nested shape, so the walk continues up to the
					// nearest diagram or swimlane, which is what can host the link.
					while (firstParent != null)
					{
						if (firstParent is Diagram || firstParent is SwimlaneShape)
						{
							break;
						}
						firstParent = firstParent.ParentShape;
					}
					if (firstParent != null)
					{
						return ((PresentationElement)firstParent).ModelElement;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Picks the element's shape on the currently active entity diagram. When no active-diagram
		/// callback is set, or it returns null, the first entity-diagram shape found is used.
		/// Returns null if the element has no such shape.
		/// </summary>
		private static ShapeElement GetActiveDiagramShapeForElement(ModelElement modelElement)
		{
			LinkedElementCollection<PresentationElement> elements = PresentationViewsSubject.GetPresentation(modelElement);

			// find a shape on the active entity diagram
			foreach (PresentationElement presentationElement in elements)
			{
				ShapeElement shape = presentationElement as ShapeElement;
				if (shape != null)
				{
					var diagram = shape.Diagram as EntityDiagramsDiagram;
					if (diagram != null)
					{
						EntityDiagramsDiagram activeDiagram = null;
						if (diagram.GetActiveDiagramAction != null)
						{
							activeDiagram = diagram.GetActiveDiagramAction();
						}
						if (activeDiagram == null || shape.Diagram == activeDiagram)
						{
							return shape;
						}
					}
				}
			}
			return null;
		}

		private ModelElement GetParentForInheritance(Inheritance childElement)
		{
			return GetParentForRelationship(childElement);
		}
		#endregion

	}
}
