#pragma warning disable 1591

using System;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// Strictly speaking, this class is not required. Without it, the CommentBoxShapeBase class
	/// could simply be renamed to CommentBoxShape. This class is provided to make upgrades easier by
	/// isolating code that the user is likely to have changed.
	/// </summary>
	[CLSCompliant(true)]
	public class CommentBoxShape : CommentBoxShapeBase
	{
		#region Decorator initialization
		/// <summary>
		/// Initialize decorators for this shape type
		/// </summary>
		/// <param name="shapeFields">List of ShapeFields that have already been initialized for this shape</param>
		/// <param name="decorators">List of Decorators for this shape. Add your changes to this list.</param>
		protected override void InitializeDecorators(System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// The base call adds the centred decorator for the Comment field. The field settings
			// below then replace the defaults that were given in InitializeShapeFields.
			base.InitializeDecorators(shapeFields, decorators);
			// Change field to text field
			Microsoft.VisualStudio.Modeling.Diagrams.TextField textField = ShapeElement.FindShapeField(shapeFields, "Comment") as Microsoft.VisualStudio.Modeling.Diagrams.TextField;
			// If the field is missing or is not a TextField, the base defaults (auto-size, single
			// line, focusable) stay in effect.
			if (textField != null)
			{
				// Make the field multiline, and anchor to the whole shape (with small margins)
				textField.DefaultAutoSize = false;
				textField.DefaultMultipleLine = true;
				// Clearing first drops the one-line and one-character minimums set in the base
				// class. The field is then pinned 0.01 inside each edge, so its text fills the box
				// and follows its size.
				textField.AnchoringBehavior.Clear();
				textField.AnchoringBehavior.SetLeftAnchor(AnchoringBehavior.Edge.Left, 0.01);
				textField.AnchoringBehavior.SetRightAnchor(AnchoringBehavior.Edge.Right, 0.01);
				textField.AnchoringBehavior.SetTopAnchor(AnchoringBehavior.Edge.Top, 0.01);
				textField.AnchoringBehavior.SetBottomAnchor(AnchoringBehavior.Edge.Bottom, 0.01);
				// Turn off focus and selection
				textField.DefaultFocusable = false;
				// With neither focus nor selection, the text cannot be focused or selected
				// separately from the shape.
				textField.DefaultSelectable = false;
			}
		}
		#endregion
		
		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where element is to be created</param>
		/// <param name="propertyAssignments">Array of assignments for initialization</param>
		public CommentBoxShape(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where element is to be created</param>
		/// <param name="propertyAssignments">Array of assignments for initialization</param>
		public CommentBoxShape(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}
}
#pragma warning restore 1591
