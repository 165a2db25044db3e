using System;
namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Static builder for links from a DomainMethod to a DomainMethodReturnShape; the checks here
    /// are what a connect tool must pass before Connect is called.
    /// </summary>
    public static class DomainMethodReferencesDomainMethodReturnShapeBuilder
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public static bool CanAcceptSource(Microsoft.VisualStudio.Modeling.ModelElement candidate)
        {
            // A null candidate is never an acceptable source, so the tool can call this with no
            // element under the mouse without throwing.
            if (candidate == null)
            {
                return false;
            }
            if (candidate is DomainMethod)
            {
                return true;
            }
            return false;
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public static bool CanAcceptTarget(Microsoft.VisualStudio.Modeling.ModelElement candidate)
        {
            // Only a DomainMethodReturnShape (or a subclass) can be a target; a null target is
            // simply rejected.
            if (candidate == null)
            {
                return false;
            }
            if (candidate is DomainMethodReturnShape)
            {
                return true;
            }
            return false;
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        public static bool CanAcceptSourceAndTarget(Microsoft.VisualStudio.Modeling.ModelElement candidateSource, Microsoft.VisualStudio.Modeling.ModelElement candidateTarget)
        {
            // A null source with a non-null target is treated as a caller error and throws, while
            // both null just answers false.
            if (candidateSource == null)
            {
                if (candidateTarget != null)
                {
                    throw new System.ArgumentNullException("candidateSource");
                }
                return false;
            }
            bool canAcceptSource = CanAcceptSource(candidateSource);
            // With no target yet, the answer is only whether the source can start a link; once the
            // source is rejected the target is never examined.
            if (!canAcceptSource || candidateTarget == null)
            {
                return canAcceptSource;
            }
            // Pairs of any other types fall through to false.
            if (candidateSource is DomainMethod
                && candidateTarget is DomainMethodReturnShape
                )
            {
                // Both casts are safe because the type tests above have just passed.
                DomainMethod domainMethod = (DomainMethod)candidateSource;
                DomainMethodReturnShape domainMethodReturnShape = (DomainMethodReturnShape)candidateTarget;
                // Check target role multiplicity
                if (domainMethod == null
                    || DomainMethodReferencesDomainMethodReturnShape.GetLinkToDomainMethodReturnShape(domainMethod) != null
                    )
                {
                    // The method may already point to a return shape through a different link; a
                    // second one would break the single-target role, so any existing link refuses
                    // the connection.
                    return false;
                }
                // Check that link doesn't already exist.
                if (domainMethodReturnShape == null
                    || domainMethod == null
                    || DomainMethodReferencesDomainMethodReturnShape.GetLinks(domainMethod, domainMethodReturnShape).Count > 0
                    )
                {
                    // An identical link between these two elements is refused too, so the same
                    // pair is never connected twice.
                    return false;
                }
                return true;
            }
            return false;
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public static Microsoft.VisualStudio.Modeling.ElementLink Connect(Microsoft.VisualStudio.Modeling.ModelElement source, Microsoft.VisualStudio.Modeling.ModelElement target)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("source");
            }
            if (target == null)
            {
                throw new System.ArgumentNullException("target");
            }
            // Connect re-runs the full acceptance check, so a caller skipping
            // CanAcceptSourceAndTarget still cannot create a duplicate or second link.
            if (CanAcceptSourceAndTarget(source, target))
            {
                if (source is DomainMethod
                    && target is DomainMethodReturnShape
                    )
                {
                    DomainMethod domainMethodToConnect = (DomainMethod)source;
                    DomainMethodReturnShape domainMethodReturnShapeToConnect = (DomainMethodReturnShape)target;
                    Microsoft.VisualStudio.Modeling.ElementLink newLink = (Microsoft.VisualStudio.Modeling.ElementLink)new DomainMethodReferencesDomainMethodReturnShape(domainMethodToConnect, domainMethodReturnShapeToConnect);
                    // Only link classes with a Name property get one; SetUniqueName picks a name
                    // not already used among siblings.
                    if (Microsoft.VisualStudio.Modeling.DomainClassInfo.HasNameProperty(newLink))
                    {
                        Microsoft.VisualStudio.Modeling.DomainClassInfo.SetUniqueName(newLink);
                    }
                    return newLink;
                }
            }
            // Reached when the pair fails validation or the types do not match; callers must check
            // CanAcceptSourceAndTarget first to avoid this exception.
            throw new System.InvalidOperationException();
        }
    }

    #region CommentsReferenceToolConnectAction
    internal partial class CommentsReferenceToolConnectAction : Microsoft.VisualStudio.Modeling.Diagrams.ConnectAction
    {
        /// <summary>
        /// Built lazily on first request and then reused for the lifetime of this action.
        /// </summary>
        private Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] connectionTypes;
        
        /// <summary>
        /// .ctor - CommentsReferenceToolConnectAction - Called by compiled connect action subclasses
        /// </summary>
        /// <param name="diagram">The associated diagram.</param>
        public CommentsReferenceToolConnectAction(Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram)
            : base(diagram, true) { }
        
        /// <summary>
        /// Gets the cursor for this connect action.
        /// </summary>
        /// <param name="currentCursor">Default cursor</param>
        /// <param name="diagramClientView">View in which connection was initiated.</param>
        /// <param name="mousePosition">Mouse position in diagram coordinates.</param>
        public override System.Windows.Forms.Cursor GetCursor(System.Windows.Forms.Cursor currentCursor, Microsoft.VisualStudio.Modeling.Diagrams.DiagramClientView diagramClientView, Microsoft.VisualStudio.Modeling.Diagrams.PointD mousePosition)
        {
            // Only while hovering before a mouse-down, and only when the cursor is not already
            // "No", is the shape under the mouse tested as a possible link source.
            if (MouseDownHitShape == null && currentCursor != System.Windows.Forms.Cursors.No)
            {
                Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo hitInfo = new Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo(diagramClientView);
                this.Diagram.DoHitTest(mousePosition, hitInfo);
                Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shapeElement = hitInfo.HitDiagramItem.Shape;
                // All connection types return the same value for
                // CanCreateConnection in this validation:
                Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType connectionType = this.GetConnectionTypes(shapeElement, null)[0];
                        
                // The warning text is not shown for cursor feedback, so it is discarded.
                string ignoreMessage = string.Empty;
                if (!connectionType.CanCreateConnection(shapeElement, null, ref ignoreMessage))
                {
                    // The "No" cursor tells the user a link cannot start from this shape.
                    return System.Windows.Forms.Cursors.No;
                }
            }
            return base.GetCursor(currentCursor, diagramClientView, mousePosition);
        }

        /// <summary>
        /// Return a collection of connection types for the connect tool
        /// </summary>
        /// <param name="sourceShapeElement">The source for the tool</param>
        /// <param name="targetShapeElement">The hit target</param>
        /// <returns>The set of ConnectionTypes for this tool.</returns>
        protected override Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] GetConnectionTypes(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement)
        {
            if (connectionTypes == null)
            {
                connectionTypes = new Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] {new CommentsReferenceToolConnectionType()};
            }
            return connectionTypes;
        }

        #region CommentsReferenceToolConnectionType
        /// <summary>
        /// Shared connection logic for the comment reference tool; validation and creation both
        /// delegate to CommentReferencesSubjects.
        /// </summary>
        private class CommentsReferenceToolConnectionTypeBase : Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType
        {
            /// <summary>
            /// .ctor - CommentsReferenceToolConnectionType
            /// </summary>
            protected CommentsReferenceToolConnectionTypeBase() { }

            /// <summary>
            /// Remove shapes that hit tests may pass through
            /// </summary>
            /// <param name="shape">A source or target element</param>
            /// <returns>Pass-through target element</returns>
            private static Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement RemovePassThroughShapes(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape)
            {
                // A hit on a compartment is redirected to the shape that holds it, so the link
                // attaches to the owning element.
                if (shape is Microsoft.VisualStudio.Modeling.Diagrams.Compartment)
                {
                    return shape.ParentShape;
                }

                Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape swimlaneShape = shape as Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape;
                // see SwimlaneShape.OnShapeUsesForwardDragDropChanged
                if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent)
                {
                    // Swimlanes that forward drag-drop to their parent hand the connection to that
                    // parent as well.
                    return shape.ParentShape;
                }

                return shape;
            }
            /// <summary>
            /// Validate that a connection can be created from the given source to the given target.
            /// </summary>
            /// <param name="sourceShapeElement">The source for the tool</param>
            /// <param name="targetShapeElement">The proposed target</param>
            /// <param name="connectionWarning">An explanation of why this is not a valid connection.
            /// This will be displayed to the end user as a mouse tooltip.</param>
            /// <returns>True if a connection can be formed between the specified source and target, or (when targetShape is not specified) if a connection can be initiated from the specified source</returns>
            public override bool CanCreateConnection(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, ref string connectionWarning)
            {
                bool retVal = true;
                // Validate Arguments
                if (sourceShapeElement == null)
                    throw new System.ArgumentNullException("sourceShapeElement");
                // check the element, not the shape
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                // A shape with no model element stands in for itself, so diagram-only shapes can
                // still be checked as sources.
                Microsoft.VisualStudio.Modeling.ModelElement sourceElement = sourceShapeElement.ModelElement;
                if (sourceElement == null)
                    sourceElement = sourceShapeElement;
                Microsoft.VisualStudio.Modeling.ModelElement targetElement = null;
                // The target is optional: with no target the call only asks whether a link may
                // start from the source.
                if (targetShapeElement != null)
                {
                    targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                    targetElement = targetShapeElement.ModelElement;
                    if (targetElement == null)
                        targetElement = targetShapeElement;
                }
                // The base rules run first; the domain rules are consulted only if the base
                // accepts.
                retVal = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
                if (retVal)
                {
                    if (targetShapeElement == null)
                    {
                        return CommentReferencesSubjects.CanAcceptSource(sourceElement);
                    }
                    return CommentReferencesSubjects.CanAcceptSourceAndTarget(sourceElement, targetElement);
                }
                return retVal;
            }

            /// <summary>
            /// Compare the given source and target to determine if they can be used to make a connection. 
            /// May return false even if individually both elements are acceptable.
            /// Do not throw an exception unless you are checking for an exceptional condition 
            /// since screen flicker is possible from repeated calls to this method as the 
            /// connection tool is used.
            /// </summary>
            /// <param name="sourceShapeElement">The proposed source for a subsequent call to CreateConnection</param>
            /// <param name="targetShapeElement">The proposed target for a subsequent call to CreateConnection</param>
            /// <returns>True if this is a valid source and target for the connection.</returns>
            /// <remarks>sourceShapeElement.ModelElement and sourceShape may not (and often are not)
            /// of the same domain class. The same holds true for the target. The method should 
            /// do the necessary mapping using properties on this connection type and on the 
            /// ModelElement of the shape.</remarks>
            public override bool IsValidSourceAndTarget(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement)
            {
                // Always true here; the real filtering is done in CanCreateConnection.
                return true;
            }

            /// <summary>
            /// Create a ModelRelationship of this ConnectionType between the specified source and target.
            /// </summary>
            /// <param name="sourceShapeElement">The source for this ConnectionType.</param>
            /// <param name="targetShapeElement">The target for this ConnectionType.</param>
            /// <param name="paintFeedbackArgs">An object to pass to PaintFeedback from ConnectAction.Connect.</param>
            /// <remarks>sourceShapeElement.ModelElement and sourceShape may not (and often are not)
            /// of the same domain class. The same holds true for the target. The method should 
            /// do the necessary mapping using properties on this connection type and on the 
            /// ModelElement of the shape. Calling this method does not guarantee that a connection
            /// is actually created. If the user changes the sizes of the source or target elements
            /// after PaintFeedback is called by calling this method, then the CreateConnection method
            /// will not be called. Changes in PresentationElement sizes may, however, trigger a new
            /// round of IsValidSourceAndTarget, PaintFeedback, and CreateConnection.</remarks>
            public override void CreateConnection(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.PaintFeedbackArgs paintFeedbackArgs)
            {
                if (sourceShapeElement == null)
                {
                    throw new System.ArgumentNullException("sourceShapeElement");
                }
                if (targetShapeElement == null)
                {
                    throw new System.ArgumentNullException("targetShapeElement");
                }
                // Pass-through shapes must be removed again here, because this can be called with
                // the raw hit shapes.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                // Do the connect
                Microsoft.VisualStudio.Modeling.ModelElement sourceElement = sourceShapeElement.ModelElement;
                if (sourceElement == null)
                    sourceElement = sourceShapeElement;
                Microsoft.VisualStudio.Modeling.ModelElement targetElement = targetShapeElement.ModelElement;
                if (targetElement == null)
                    targetElement = targetShapeElement;
                // The created link is not returned; Connect throws if validation has changed since
                // feedback was drawn.
                CommentReferencesSubjects.Connect(sourceElement, targetElement); return;
            }
        }
        #endregion

        #region CommentsReferenceToolConnectionType
        private class CommentsReferenceToolConnectionType : CommentsReferenceToolConnectionTypeBase
        {

            /// <summary>
            /// .ctor - CommentsReferenceToolConnectionType
            /// </summary>
            public CommentsReferenceToolConnectionType() : base () { }
        }
        #endregion
    }
    #endregion
}
