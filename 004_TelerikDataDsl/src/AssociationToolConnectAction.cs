using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// This connect tool has a single connection type. Dropping on a target hands the two domain
	/// classes to the association editor service.
	/// </summary>
	class AssociationToolConnectAction : ConnectAction
	{
		private ConnectionType[] connectionTypes;

		#region constructor, finalizer

		/// <summary>
		/// Connect action constructor
		/// </summary>
		/// <param name="diagram">diagram containing this tool</param>
		public AssociationToolConnectAction(Diagram diagram)
			: base(diagram, true)
		{
		}
		#endregion

		#region GetCursor override
		/// <summary>
		/// Initially called on MouseMove to give the tool a hook to set the Mouse Cursor.
		/// </summary>
		public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			// If this is the initial testing point (called during MouseMove), and the cursor is currently listed
			// as an illegal cursor, then check the accepted formats to see if the cursor can be overridden.
			if ((MouseDownHitShape == null) &&
				(currentCursor != Cursors.No))
			{
				// Hit test at the specified position to find the shape and determine if we are
				// dragging over a element of the correct kind. We are checking all shapes here, not
				// just nodeshapes or root shapes.
				DiagramHitTestInfo hitInfo = new DiagramHitTestInfo(diagramClientView);
				Diagram.DoHitTest(mousePosition, hitInfo);
				ShapeElement sourceShapeElement = hitInfo.HitDiagramItem.Shape;

				// Only one connection type is ever returned, so index 0 is that type. The target
				// is null because only the shape under the mouse is known before a drag starts.
				ConnectionType connectionType = GetConnectionTypes(sourceShapeElement, null)[0];
				string warningMessage = string.Empty;
				// The warning text is discarded here. Only the yes or no result decides whether
				// the "No" cursor is shown.
				if (!connectionType.CanCreateConnection(sourceShapeElement, null, ref warningMessage))
				{
					return Cursors.No;
				}
			}

			return base.GetCursor(currentCursor, diagramClientView, mousePosition);
		}
		#endregion GetCursor override

		#region GetConnectionTypes overrides
		protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			// The type array is built once per action and reused on every call. The source and
			// target arguments do not affect it.
			if (connectionTypes == null)
			{
				connectionTypes = new ConnectionType[] { new AssociationToolConnectionType() };
			}

			return connectionTypes;
		}
		#endregion


		#region AssociationToolConnectionTypeBase
		private class AssociationToolConnectionTypeBase : ConnectionType
		{
			protected AssociationToolConnectionTypeBase()
			{
			}

			#region RemovePassThroughShapes
			/// <summary>
			/// A compartment, or a swimlane that forwards drag-drop, stands for its parent shape.
			/// This goes up one level only, and any other shape is returned unchanged.
			/// </summary>
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				if (shape is Compartment)
				{
					return shape.ParentShape;
				}

				SwimlaneShape swimlane = shape as SwimlaneShape;
				if (swimlane != null && swimlane.ForwardDragDropToParent)
				{
					return shape.ParentShape;
				}

				return shape;
			}
			#endregion RemovePassThroughShapes

			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
				bool returnCanConnect = true;

				// Remove pass through shapes since they just pass on the mouse to the parent shape
				// so if you are over a compartment you are really over its parent.
				if (sourceShapeElement == null)
				{
					throw new ArgumentNullException("sourceShapeElement");
				}

				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				ModelElement sourceModelElement = sourceShapeElement.ModelElement;
				if (sourceModelElement == null)
				{
					// When a shape has no backing model element, the shape itself is checked as
					// the element.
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
				}

				// The framework check runs first on the resolved shapes. The association rules are
				// consulted only if it passes.
				returnCanConnect = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
				if (returnCanConnect)
				{
					// Use the target of the connection to specify the type of the connection
					if (targetShapeElement == null)
					{
						// With no target yet, only the source is checked. This is the case while
						// hovering before a drag.
						return ConnectAssociation.CanAcceptSource(sourceModelElement);
					}
					else
					{
						return ConnectAssociation.CanAcceptSourceAndTarget(sourceModelElement, targetModelElement);
					}

				}
				return returnCanConnect;
			}
			/// <summary>
			/// Always returns true.
			/// </summary>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				// All validity decisions are left to CanCreateConnection.
				return true;
			}

			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				// Remove pass through shapes since they just pass on the mouse to the parent shape
				// so if you are over a compartment you are really over its parent.
				if (sourceShapeElement == null)
				{
					throw new ArgumentNullException("sourceShapeElement");
				}

				if (targetShapeElement == null)
				{
					throw new ArgumentNullException("targetShapeElement");
				}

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

				// Now do the connection
				ConnectAssociation.Connect(sourceModelElement, targetModelElement);
			}
		}
		#endregion 
		#region AssociationToolConnectionType
		private class AssociationToolConnectionType : AssociationToolConnectionTypeBase
		{
			#region CanCreateConnection override

			/// <summary>
			/// The checks match the base version, but pass-through shapes are resolved through
			/// DiagramUtils.
			/// </summary>
			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
				// Remove pass through shapes since they just pass on the mouse to the parent shape
				// so if you are over a compartment you are really over its parent.
				if (sourceShapeElement == null)
				{
					throw new ArgumentNullException("sourceShapeElement");
				}

				sourceShapeElement = DiagramUtils.RemovePassThroughShapes(sourceShapeElement);

				ModelElement sourceModelElement = sourceShapeElement.ModelElement;
				if (sourceModelElement == null)
				{
					sourceModelElement = sourceShapeElement;
				}

				ModelElement targetModelElement = null;
				if (targetShapeElement != null)
				{
					targetShapeElement = DiagramUtils.RemovePassThroughShapes(targetShapeElement);
					targetModelElement = targetShapeElement.ModelElement;
					if (targetModelElement == null)
					{
						targetModelElement = targetShapeElement;
					}
				}

				bool returnCanConnect = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);

				returnCanConnect = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
				if (returnCanConnect)
				{
					// Use the target of the connection to specify the type of the connection
					if (targetShapeElement == null)
					{
						return ConnectAssociation.CanAcceptSource(sourceModelElement);
					}
					else
					{
						return ConnectAssociation.CanAcceptSourceAndTarget(sourceModelElement, targetModelElement);
					}
				}
				return returnCanConnect;
			}
			#endregion

			#region CreateConnection override
			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				// Remove pass through shapes since they just pass on the mouse to the parent shape
				// so if you are over a compartment you are really over its parent.
				sourceShapeElement = DiagramUtils.RemovePassThroughShapes(sourceShapeElement);
				targetShapeElement = DiagramUtils.RemovePassThroughShapes(targetShapeElement);

				var associationClassSource = sourceShapeElement.ModelElement as DomainClass;
				var associationClassTarget = targetShapeElement.ModelElement as DomainClass;
				// Only a class-to-class pair does anything. Any other pair returns with no change
				// and no message.
				if (associationClassSource == null || associationClassTarget == null)
				{
					return;
				}

				// The editor service is looked up through the source class's domain model.
				var mef = associationClassSource.DomainModel.Bridge.DslServiceLocator;
				var editorService = mef.GetService<IDslEditorService>();
				// This opens the association editor for the two classes. The returned value is not
				// kept here.
				editorService.GetAssociationEditor(associationClassSource, associationClassTarget);
			}

			#endregion 

		}
		#endregion

	}
}
