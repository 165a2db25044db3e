namespace Telerik.Data.Dsl
{
    using System;
	using System.ComponentModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// FixUp Diagram class for diagram Diagram.
	/// </summary>
	[RuleOn(typeof(CommentReferencesInterfaces), FireTime=TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	[RuleOn(typeof(Comment), FireTime=TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[RuleOn(typeof(DomainClass), FireTime=TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[RuleOn(typeof(Interface), FireTime=TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	[RuleOn(typeof(Implementation), FireTime=TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	[RuleOn(typeof(Inheritance), FireTime=TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	[RuleOn(typeof(Association), FireTime=TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	[RuleOn(typeof(CommentReferencesMetaClasses), FireTime=TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	internal sealed class FixUpDiagram : FixUpDiagramBase
	{
		/// <summary>
		/// Fixup Handler fo Inheritance
		/// </summary>
		private ModelElement GetParentForInheritance(Inheritance childElement)
		{
			return GetParentForRelationship(childElement);;
		}
		
		/// <summary>
		/// ElementAdded event handler.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// Sends each newly added element to the diagram under the container chosen for its
			// kind.
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			ModelElement element = e.ModelElement;
			
			if (SkipFixup(element))
			{
				return;
			}
			
			ModelElement modelContainer;
			// Inheritance is tested before ElementLink so that its own handler is used. Moving the
			// ElementLink branch first would bypass it.
			if (element is Inheritance)
			{
				modelContainer = GetParentForInheritance((Inheritance)element);;}
			else if (element is ElementLink)
			{
				modelContainer = GetParentForRelationship((ElementLink)element);;}
			else if (element is DomainClass)
			{
				modelContainer = GetParentForDomainClass((DomainClass)element);;}
			else if (element is Interface)
			{
				modelContainer = GetParentForInterface((Interface)element);;}
			else if (element is Comment)
			{
				modelContainer = GetParentForComment((Comment)element);;}
			else
			{
				modelContainer = null;
			}

			// Elements with no container, such as links whose ends have no shapes, get no diagram
			// shape.
			if (modelContainer != null)
			{	
				Diagram.FixUpDiagram(modelContainer, element);
			}
		}
		
		
        /// <summary>
        /// Returns the domain model that holds the element, or null if there is none.
        /// </summary>
        public static DomainModel GetParentForDomainClass(DomainType root)
        {
        	DomainModel parent = root.DomainModel;

            if (parent == null)
            {
            	return null;
            }
			
            return parent; // OK to have as the model as the parent
        }

        /// <summary>
        /// Returns the domain model that holds the element, or null if there is none.
        /// </summary>
        public static DomainModel GetParentForInterface(DomainType root)
        {
        	DomainModel parent = root.DomainModel;

            if (parent == null)
            {
            	return null;
            }
			
            return parent; // OK to have as the model as the parent
        }
        
        /// <summary>
        /// Returns the domain model that holds the comment, or null if there is none.
        /// </summary>
        public static DomainModel GetParentForComment(Comment root)
        {
        	DomainModel parent = root.DomainModel;

            if (parent == null)
            {
            	return null;
            }
			
            return parent; // OK to have as the model as the parent
        }
        
        /// <summary>
        /// Returns the model element of the shape that should hold the link,
        /// or null if the linked elements have no shapes.
        /// </summary>
        private static ModelElement GetParentForRelationship( ElementLink elementLink )
        {
            // Only links with exactly two ends are placed. Any other count returns null.
            System.Collections.ObjectModel.ReadOnlyCollection<ModelElement> linkedElements = elementLink.LinkedElements;
            if( linkedElements.Count == 2 )
            {
                ShapeElement shape1 = linkedElements[ 0 ] as ShapeElement;
                ShapeElement shape2 = linkedElements[ 1 ] as ShapeElement;

                // An end that is not itself a shape uses the first shape that presents its model
                // element.
                if( shape1 == null )
                {
                    foreach( PresentationElement pel in PresentationViewsSubject.GetPresentation( linkedElements[ 0 ] ) )
                    {
                        ShapeElement shape = pel as ShapeElement;
                        if( shape != null )
                        {
                            shape1 = shape;
                            break;
                        }
                    }
                }
              
                if( shape2 == null )
                {
                    foreach( PresentationElement pel in PresentationViewsSubject.GetPresentation( linkedElements[ 1 ] ) )
                    {
                        ShapeElement shape = pel as ShapeElement;
                        if( shape != null )
                        {
                            shape2 = shape;
                            break;
                        }
                    }
                }

                if( ( shape1 != null ) && ( shape2 != null ) )
                {
                    ShapeElement parent1 = shape1.ParentShape;
                    ShapeElement parent2 = shape2.ParentShape;

                    //find the common ancestor of both shapes
                    while( parent1 != null )
                    {
                        //check against ancestors of shape2
                        ShapeElement ancestorOfShape2 = parent2;
                        while( ( parent1 != ancestorOfShape2 ) && ( ancestorOfShape2 != null ) )
                        {
                            ancestorOfShape2 = ancestorOfShape2.ParentShape;
                        }

                        if( parent1 == ancestorOfShape2 )
                        {
                            break;
                        }

                        parent1 = parent1.ParentShape;

                        if( parent1 == parent2 )
                        {
                            //we found the parent for sure
                            break;
                        }
                    }

                    //walk up to the nearest diagram or swimlane
                    while( parent1 != null )
                    {
                        if( ( parent1 is Diagram ) || ( parent1 is SwimlaneShape ) )
                        {
                            break;
                        }
                        parent1 = parent1.ParentShape;
                    }

                    // Returns null if no diagram or swimlane was reached, because parent1 is then null.
                    return ( parent1 != null ) ? ( (PresentationElement)parent1 ).ModelElement : null;
                }
            }
			
            return null;
        }
	}
}
