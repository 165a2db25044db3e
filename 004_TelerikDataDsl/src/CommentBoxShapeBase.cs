#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// Base class of the comment box shape.
	/// </summary>
	[DisplayNameResource("Telerik.Data.Dsl.CommentBoxShape.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.CommentBoxShape.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(EntityDiagramsDomainModel))]
	[CLSCompliant(true)]
	[DomainObjectId("5fb7d9d3-f89f-496c-aa31-0827b8392e9d")]
	public abstract class CommentBoxShapeBase : NodeShape
	{
		#region Style set
		/// <summary>
		/// This style set is static, so one set is shared by every comment box. It is built on
		/// first access, and a change to it affects all shapes of this type.
		/// </summary>
		private static StyleSet classStyleSet;

		/// <summary>
		/// Per-class style set for this shape.
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				// The first instance that asks creates the set. Later instances reuse it and never
				// call CreateClassStyleSet again.
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion

		#region Shape fields and decorators
		/// <summary>
		/// Like the style set, these lists are built once for the shape type and shared by all of
		/// its instances.
		/// </summary>
		private static IList<ShapeField> shapeFields;
		private static IList<Decorator> decorators;

		/// <summary>
		/// Per-class ShapeFields for this shape.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
				return shapeFields;
			}
		}

		/// <summary>
		/// Raised when the decorators of this shape type have been created.
		/// </summary>
		public static event EventHandler DecoratorsInitialized;

		/// <summary>
		/// Per-class decorators for this shape.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = this.CreateDecorators();
					// This is raised only when the shared list is first created, so it fires once
					// per shape type. The sender is whichever instance asked first.
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Finds a decorator associated with CommentBoxShape.
		/// </summary>
		public static Decorator FindCommentBoxShapeDecorator(string decoratorName)
		{
			// This returns null until some instance has read Decorators, because the shared list
			// is only built then.
			if (decorators == null)
			{
				return null;
			}
			return ShapeElement.FindDecorator(decorators, decoratorName);
		}

		/// <summary>
		/// Configures host shapes of decorators that require one.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Reading Decorators here builds the shared list if this is the first instance to be
			// initialised.
			foreach (Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion

		#region Shape size
		/// <summary>
		/// Default size for this shape.
		/// </summary>
		public override SizeD DefaultSize
		{
			get
			{
				// The default size is 1.5 wide by 0.3 high, in diagram world units.
				return new SizeD(1.5, 0.3);
			}
		}
		#endregion

		#region Shape styles
		/// <summary>
		/// Initializes style set resources for this shape type
		/// </summary>
		/// <param name="classStyleSet">The style set for this shape class</param>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);

			// These overrides set the class-wide outline and fill that every comment box starts
			// with.
			PenSettings outlinePen = new PenSettings();
			outlinePen.Color = Color.FromArgb(255, 99, 99, 99);
			outlinePen.Width = 0.01f;
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, outlinePen);

			BrushSettings backgroundBrush = new BrushSettings();
			// This is the same colour as the fallback in GetFillColorValue. Keep the two in step,
			// or a shape with no override would report a colour it does not paint.
			backgroundBrush.Color = Color.FromArgb(255, 161, 255, 171);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, backgroundBrush);
		}

		/// <summary>
		/// Indicates whether the shape has a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// This reads the override on this shape's own style set. With no colour override it
		/// returns the class default fill.
		/// </summary>
		private Color GetFillColorValue()
		{
			BrushSettings brushSettings = this.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground);
			if (brushSettings != null && brushSettings.IsOverridden(BrushSettingsFlags.Color))
			{
				return brushSettings.Color;
			}
			return Color.FromArgb(255, 161, 255, 171);
		}

		private void SetFillColorValue(Color newValue)
		{
			// An existing override is reused, so any other brush settings on it are kept and only
			// the colour changes.
			BrushSettings brushSettings = this.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground);
			if (brushSettings == null)
			{
				brushSettings = new BrushSettings();
			}
			brushSettings.Color = newValue;
			this.StyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, brushSettings);
			// This forces a repaint, so the new fill shows without waiting for another change to
			// the shape.
			this.Invalidate();
		}
		#endregion

		#region Decorators
		/// <summary>
		/// Initialize the collection of shape fields associated with this shape type.
		/// </summary>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);

			TextField commentField = new TextField("Comment");
			commentField.DefaultText = EntityDiagramsDomainModel.SingletonResourceManager.GetString("CommentBoxShapeCommentDefaultText");
			commentField.DefaultFocusable = true;
			commentField.DefaultAutoSize = true;
			// The minimum of one line and one character keeps the field from collapsing to zero
			// size when the comment is short or empty.
			commentField.AnchoringBehavior.MinimumHeightInLines = 1;
			commentField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			commentField.DefaultAccessibleState = System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(commentField);
		}

		/// <summary>
		/// Initialize the collection of decorators associated with this shape type.
		/// </summary>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);

			// This lookup depends on InitializeShapeFields having added a field named "Comment".
			// The two names must match.
			ShapeField commentField = ShapeElement.FindShapeField(shapeFields, "Comment");
			Decorator commentDecorator = new ShapeDecorator(commentField, ShapeDecoratorPosition.Center, PointD.Empty);
			decorators.Add(commentDecorator);
		}

		/// <summary>
		/// Repositions the host shapes of decorators during the first bounds fixup.
		/// </summary>
		public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);

			// Host shapes are repositioned only in the first fixup pass. Later iterations leave
			// them where that pass put them.
			if (iteration == 0)
			{
				foreach (Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected CommentBoxShapeBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region FillColor domain property
		/// <summary>
		/// Gets or sets the value of FillColor domain property.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.CommentBoxShape/FillColor.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.CommentBoxShape/FillColor.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[System.ComponentModel.DefaultValue(typeof(Color), "255, 161, 255, 171")]
		[DomainProperty(Kind = DomainPropertyKind.CustomStorage)]
		[DomainObjectId("474a061b-3436-41db-90ae-67bfcfd7c709")]
		public Color FillColor
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return FillColorPropertyHandler.Instance.GetValue(this);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				FillColorPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region Domain ids
		/// <summary>
		/// CommentBoxShape domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x5fb7d9d3, 0xf89f, 0x496c, 0xaa, 0x31, 0x08, 0x27, 0xb8, 0x39, 0x2e, 0x9d);

		/// <summary>
		/// FillColor domain property Id.
		/// </summary>
		public static readonly Guid FillColorDomainPropertyId = new Guid(0x474a061b, 0x3436, 0x41db, 0x90, 0xae, 0x67, 0xbf, 0xcf, 0xd7, 0xc7, 0x09);
		#endregion

		#region FillColorPropertyHandler
		/// <summary>
		/// Value handler for the CommentBoxShape.FillColor domain property.
		/// </summary>
		internal sealed class FillColorPropertyHandler : DomainPropertyValueHandler<CommentBoxShapeBase, Color>
		{
			private FillColorPropertyHandler()
			{
			}

			/// <summary>
			/// Gets the singleton instance of the CommentBoxShape.FillColor domain property value handler.
			/// </summary>
			public static readonly FillColorPropertyHandler Instance = new FillColorPropertyHandler();

			/// <summary>
			/// Gets the Id of the CommentBoxShape.FillColor domain property.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return FillColorDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets a strongly-typed value of the property on specified element.
			/// </summary>
			public sealed override Color GetValue(CommentBoxShapeBase element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.GetFillColorValue();
			}

			/// <summary>
			/// Sets property value on an element.
			/// </summary>
			public sealed override void SetValue(CommentBoxShapeBase element, Color newValue)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}

				// When the colours are equal, nothing is stored and no change events are raised.
				Color oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.SetFillColorValue(newValue);
					// The value is read back for the changed notification, so listeners see the
					// colour the style set actually holds.
					ValueChanged(element, oldValue, GetValue(element));
				}
			}
		}
		#endregion
	}
}
#pragma warning restore 1591
