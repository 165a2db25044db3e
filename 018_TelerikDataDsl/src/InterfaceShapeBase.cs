#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region InterfaceShapeBase
	/// <summary>
	/// InterfaceShapeBase
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.InterfaceShape.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.InterfaceShape.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("853e4e6c-ce89-472b-aff0-c9b3d8eac781")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	public abstract class InterfaceShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape
	{
		#region Constructor
		/// <summary>
		/// InterfaceShapeBase domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where new element should be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected InterfaceShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Classe (type) Id
		/// <summary>
		/// The native ElementId of the InterfaceShape C# class.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x853e4e6c, 0xce89, 0x472b, 0xaf, 0xf0, 0xc9, 0xb3, 0xd8, 0xea, 0xc7, 0x81);
		#endregion
		#region DomainProperty FillColor

		/// <summary>
		/// FillColor domain property id.
		/// </summary>
		public static readonly global::System.Guid FillColorDomainPropertyId = new global::System.Guid(0x32c64443, 0x5c63, 0x420f, 0xbb, 0xd5, 0xa9, 0x23, 0xab, 0xcb, 0x9b, 0x21);

		/// <summary>
		/// FillColor domain property value handler.
		/// </summary>
		internal sealed class FillColorPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<InterfaceShapeBase, global::System.Drawing.Color>
		{
			#region Singleton
	  		/// <summary>
	  		/// The private constructor and the static Instance give one shared handler for this
	  		/// property. The accessor below always goes through Instance.
	  		/// </summary>
	  		private FillColorPropertyHandler() : base() {}
			public static readonly FillColorPropertyHandler Instance = new FillColorPropertyHandler();
			#endregion
			#region DomainPropertyId
			/// <summary>
			/// Retrieves the id of the FillColor domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return InterfaceShapeBase.FillColorDomainPropertyId;
				}
			}
			#endregion
			#region Value handling methods
			/// <summary>
			/// Retrieves the value of the FillColor domain property.
			/// </summary>
			public sealed override global::System.Drawing.Color GetValue(InterfaceShapeBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.GetFillColorValue();
			}
			/// <summary>
			/// Sets the new value of the FillColor domain property.
			/// </summary>
			public sealed override void SetValue(InterfaceShapeBase element, global::System.Drawing.Color newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Reading through GetValue gives the override colour if one is set. Otherwise it
				// gives the built-in default, so the first explicit set of a default-looking
				// colour compares against that fallback.
				global::System.Drawing.Color oldValue = GetValue(element);
				// Setting the colour the shape already shows does nothing: no change events, no
				// style write and no repaint. Color equality compares the name and known-colour
				// state as well as ARGB, so two colours that draw the same can still count as a
				// change.
				if (newValue != oldValue)
				{
					// The order is: ValueChanging, then the style write, then ValueChanged.
					// Listeners on ValueChanging run while the shape still returns the old colour.
					ValueChanging(element, oldValue, newValue);
					element.SetFillColorValue(newValue);
					// The new value is read back through the getter. ValueChanged therefore
					// reports what the shape now returns, which is not necessarily the argument
					// passed in.
					ValueChanged(element, oldValue, GetValue(element));
				}
			}
			#endregion
		}

		/// <summary>
		/// FillColor domain property accessor.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(typeof(global::System.Drawing.Color), "255, 208, 208, 208")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.InterfaceShape/FillColor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.InterfaceShape/FillColor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.InterfaceShape/FillColor.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("32c64443-5c63-420f-bbd5-a923abcb9b21")]
		[global::Microsoft.VisualStudio.Modeling.DomainPropertyAttribute(Kind=global::Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
		public global::System.Drawing.Color FillColor
		{
			// FillColor is a calculated property with no backing field. Its value is the Color of
			// the ShapeBackground brush override. The DefaultValue text 255, 208, 208, 208 must
			// stay equal to the fallback in GetFillColorValue and the brush in
			// InitializeResources.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return FillColorPropertyHandler.Instance.GetValue(this);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				FillColorPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region DomainProperty OutlineColor

		/// <summary>
		/// OutlineColor domain property id.
		/// </summary>
		public static readonly global::System.Guid OutlineColorDomainPropertyId = new global::System.Guid(0x5ff4ea7a, 0x6782, 0x4e14, 0x8d, 0xe0, 0xd8, 0xd6, 0xbd, 0xa4, 0x64, 0x83);

		/// <summary>
		/// OutlineColor domain property value handler.
		/// </summary>
		internal sealed class OutlineColorPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<InterfaceShapeBase, global::System.Drawing.Color>
		{
			#region Singleton
	  		private OutlineColorPropertyHandler() : base() {}
			public static readonly OutlineColorPropertyHandler Instance = new OutlineColorPropertyHandler();
			#endregion
			#region DomainPropertyId
			/// <summary>
			/// Retrieves the id of the OutlineColor domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return InterfaceShapeBase.OutlineColorDomainPropertyId;
				}
			}
			#endregion
			#region Value handling methods
			/// <summary>
			/// Retrieves the value of the OutlineColor domain property.
			/// </summary>
			public sealed override global::System.Drawing.Color GetValue(InterfaceShapeBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.GetOutlineColorValue();
			}
			/// <summary>
			/// Sets the new value of the OutlineColor domain property.
			/// </summary>
			public sealed override void SetValue(InterfaceShapeBase element, global::System.Drawing.Color newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::System.Drawing.Color oldValue = GetValue(element);
				// Same change rule as FillColor: only a different colour raises ValueChanging and
				// ValueChanged and writes the pen override.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.SetOutlineColorValue(newValue);
					ValueChanged(element, oldValue, GetValue(element));
				}
			}
			#endregion
		}

		/// <summary>
		/// OutlineColor domain property accessor.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(typeof(global::System.Drawing.Color), "255, 99, 99, 99")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.InterfaceShape/OutlineColor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.InterfaceShape/OutlineColor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.InterfaceShape/OutlineColor.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("5ff4ea7a-6782-4e14-8de0-d8d6bda46483")]
		[global::Microsoft.VisualStudio.Modeling.DomainPropertyAttribute(Kind=global::Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
		public global::System.Drawing.Color OutlineColor
		{
			// OutlineColor has no backing field and lives in the ShapeOutline pen override. The
			// DefaultValue 255, 99, 99, 99 must match GetOutlineColorValue and
			// InitializeResources.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return OutlineColorPropertyHandler.Instance.GetValue(this);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				OutlineColorPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region DomainProperty TextColor

		/// <summary>
		/// TextColor domain property id.
		/// </summary>
		public static readonly global::System.Guid TextColorDomainPropertyId = new global::System.Guid(0x63dd4f86, 0xc77d, 0x49e6, 0x99, 0x86, 0xff, 0x89, 0x67, 0xbe, 0xfb, 0x0c);

		/// <summary>
		/// TextColor domain property value handler.
		/// </summary>
		internal sealed class TextColorPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<InterfaceShapeBase, global::System.Drawing.Color>
		{
			#region Singleton
	  		private TextColorPropertyHandler() : base() {}
			public static readonly TextColorPropertyHandler Instance = new TextColorPropertyHandler();
			#endregion
			#region DomainPropertyId
			/// <summary>
			/// Retrieves the id of the TextColor domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return InterfaceShapeBase.TextColorDomainPropertyId;
				}
			}
			#endregion
			#region Value handling methods
			/// <summary>
			/// Retrieves the value of the TextColor domain property.
			/// </summary>
			public sealed override global::System.Drawing.Color GetValue(InterfaceShapeBase element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.GetTextColorValue();
			}
			/// <summary>
			/// Sets the new value of the TextColor domain property.
			/// </summary>
			public sealed override void SetValue(InterfaceShapeBase element, global::System.Drawing.Color newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::System.Drawing.Color oldValue = GetValue(element);
				// Same change rule as FillColor. The default here is the known colour Black, so
				// FromArgb(255, 0, 0, 0) compares unequal to it, and setting that value still
				// raises events and writes an override.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.SetTextColorValue(newValue);
					ValueChanged(element, oldValue, GetValue(element));
				}
			}
			#endregion
		}

		/// <summary>
		/// TextColor domain property accessor.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(typeof(global::System.Drawing.Color), "Black")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.InterfaceShape/TextColor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.InterfaceShape/TextColor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.InterfaceShape/TextColor.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("63dd4f86-c77d-49e6-9986-ff8967befb0c")]
		[global::Microsoft.VisualStudio.Modeling.DomainPropertyAttribute(Kind=global::Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
		public global::System.Drawing.Color TextColor
		{
			// TextColor has no backing field and lives in the ShapeText brush override. Its
			// DefaultValue Black must match the fallback in GetTextColorValue.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return TextColorPropertyHandler.Instance.GetValue(this);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				TextColorPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Constants
		#endregion
		#region Shape Core
		#region Tooltip text methods

		/// <summary>
		/// Returns the tooltip text for the given diagram item.
		/// </summary>
		private string GetVariableTooltipText(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramItem item)
		{
			return "";
		}
		#endregion
		#region Style Set overrides

		/// <summary>
		/// The StyleSet associated with each instance of this shape type.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet = null;

		/// <summary>
		/// Lazy instantiated StyleSet that is shared across all instances of this shape type.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The style set is static, so one set is built for every shape of this type and of
				// derived types. InitializeResources runs on it once, through the first shape that
				// asks. Per-shape colour setters write StyleSet instead, leaving this shared set
				// unchanged.
				if( classStyleSet == null )
				{
					classStyleSet = this.CreateClassStyleSet();
				}

				return classStyleSet;
			}
		}
		#endregion
		#region Shape Field overrides
		/// <summary>
		/// This is static, so the list that the first reading shape builds through
		/// CreateShapeFields is reused by every shape of this type and derived types. Field setup
		/// must not depend on instance state.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// Return the collection of ShapeField objects owned by this shape instance.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// The list of display fields is lazy created because the call to CreateShapeFields must
				// occur after the derived class constructor has finished because it relies on virtual
				// method calls.
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields(); // Immutable after created
				}
				return shapeFields;
			}
		}
		#endregion
		#region Decorator overrides
		/// <summary>
		/// This is static, like shapeFields: one decorator list is built by the first shape that
		/// reads Decorators and is shared by all others.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		/// <summary>
		/// Handlers notified once the decorators have been created.
		/// </summary>
		private static event global::System.EventHandler decoratorsInitializedHandlers;

		/// <summary>
		/// An event that can be used to register for initialization
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			// The event fires only once, from the getter that first builds the decorator list,
			// with that shape as sender. Handlers added after that point are never called.
			add { decoratorsInitializedHandlers += value; }
			remove { decoratorsInitializedHandlers -= value; }
		}

		/// <summary>
		/// Return the collection of Decorator objects owned by this shape instance.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The list of display decorators is lazy created because the call to CreateDecorators must
				// occur after the derived class constructor has finished because it relies on virtual
				// method calls.
				if (decorators == null)
				{
					decorators = this.CreateDecorators(); // Immutable after created
					// check if any one subscribed to our Event
					if (decoratorsInitializedHandlers != null) decoratorsInitializedHandlers(this, System.EventArgs.Empty);
				}
				return decorators;
			}
		}
		/// <summary>
		/// Get the ShapeElement decorator with the specified name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindInterfaceShapeDecorator(string decoratorName)
		{
			// This returns null until some shape of this type has read Decorators, for example
			// through OnInitialize.
			if (decorators == null)
				return null;
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		#endregion
		#region Instantiation overrides
		/// <summary>
		/// Called right after the shape has been fully constructed and added to the diagram.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Reading Decorators forces the shared list to be built if it is not yet. Each
			// decorator that needs a host shape is then bound to this shape.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in Decorators)
			{
				if (decorator.RequiresHost)
					decorator.ConfigureHostShape(this);
			}
		}
		#endregion
		#region Miscellaneous Shape Overriding

		/// <summary>
		/// Default overridden Size returned for this shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// The default size is 1.5 wide by 0.5 high in diagram units.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1.5, 0.5);
			}
		}

		/// <summary>
		/// Called to initialize resources for the shape.
		/// </summary>
		/// <param name="classStyleSet">The shape's style set.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
            // These ARGB values are the same defaults the outline and fill getters return when
            // nothing is overridden. Change them together with those getters and the DefaultValue
            // attributes. Text colour is not set here and falls back to Black.
            base.InitializeResources(classStyleSet);
            global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings penSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
            penSettings.Color = global::System.Drawing.Color.FromArgb(255, 99, 99, 99);
            // Width is in diagram units, so 0.01 gives a hairline outline.
            penSettings.Width = 0.01f;
            classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline,penSettings);
            global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
            brushSettings.Color = global::System.Drawing.Color.FromArgb(255, 208, 208, 208);
            classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground,brushSettings);
		}

		/// <summary>
		/// Indicates whether we need to render a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Indicates the standard shape outline for this shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get
			{
				// Derived shapes may override this. InterfaceShape replaces it with a plain
				// rectangle.
				return Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.RoundedRectangle;
			}
		}
		#endregion
		#region Property Accessor methods
		private global::System.Drawing.Color GetOutlineColorValue()
		{
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings pen = StyleSet.GetOverriddenPenSettings(Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline);
			// Only an override whose Color flag is set counts. A pen override that changes other
			// settings still reports the default outline colour.
			if (pen != null && pen.IsOverridden(Microsoft.VisualStudio.Modeling.Diagrams.PenSettingsFlags.Color))
			{
				return pen.Color;
			}
			else
			{
				
				// This fallback, the pen in InitializeResources and the OutlineColor DefaultValue
				// must stay equal. Otherwise the reported default and the drawn colour drift
				// apart.
				return System.Drawing.Color.FromArgb(255, 99, 99, 99);
			}
		}
		private void SetOutlineColorValue(global::System.Drawing.Color newValue)
		{
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings pen = StyleSet.GetOverriddenPenSettings(Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline);
			if (pen == null)
			{
				// Note: The GetOverriddenXXXSettings APIs currently return null, however there's no harm
				//       in checking the return value just in case they change their behavior.
				pen = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			}
			// Only Color is assigned, so other settings of an existing override are kept.
			pen.Color = newValue;
			StyleSet.OverridePen(Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, pen);
			// Invalidate marks the shape for repaint so the new colour is drawn.
			Invalidate();
		}
		private global::System.Drawing.Color GetFillColorValue()
		{
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brush = StyleSet.GetOverriddenBrushSettings(Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground);
			// Only a brush override with its Color flag set counts. Anything else reports the
			// default fill.
			if (brush != null && brush.IsOverridden(Microsoft.VisualStudio.Modeling.Diagrams.BrushSettingsFlags.Color))
			{
				return brush.Color;
			}
			else
			{
				
				// This fallback must stay equal to the brush in InitializeResources and the
				// FillColor DefaultValue.
				return System.Drawing.Color.FromArgb(255, 208, 208, 208);
			}
		}
		private void SetFillColorValue(global::System.Drawing.Color newValue)
		{
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brush = StyleSet.GetOverriddenBrushSettings(Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground);
			if (brush == null)
			{
				// Note: The GetOverriddenXXXSettings APIs currently return null, however there's no harm
				//       in checking the return value just in case they change their behavior.
				brush = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			}
			brush.Color = newValue;
			StyleSet.OverrideBrush(Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brush);
			Invalidate();
		}
		private global::System.Drawing.Color GetTextColorValue()
		{
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brush = StyleSet.GetOverriddenBrushSettings(Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeText);
			if (brush != null && brush.IsOverridden(Microsoft.VisualStudio.Modeling.Diagrams.BrushSettingsFlags.Color))
			{
				return brush.Color;
			}
			else
			{
				
				return System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Black);
			}
		}
		private void SetTextColorValue(global::System.Drawing.Color newValue)
		{
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brush = StyleSet.GetOverriddenBrushSettings(Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeText);
			if (brush == null)
			{
				// Note: The GetOverriddenXXXSettings APIs currently return null, however there's no harm
				//       in checking the return value just in case they change their behavior.
				brush = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			}
			brush.Color = newValue;
			StyleSet.OverrideBrush(Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeText, brush);
			Invalidate();
		}
		#endregion
		#region ShapeField Initializer
		/// <summary>
		/// Called to initialize the list of custom ShapeField objects.
		/// </summary>
		/// <param name="shapeFields">List of ShapeField objects.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// The field names Name, ExpandCollapse and InterfaceImage are looked up by name in
			// InitializeDecorators, so a rename here needs the same rename there.
			base.InitializeShapeFields(shapeFields);
			// TextField: Name
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textFieldName = new Microsoft.VisualStudio.Modeling.Diagrams.TextField("Name");
			textFieldName.DefaultText = global::Telerik.Data.Dsl.EntityDiagramsDomainModel.SingletonResourceManager.GetString("InterfaceShapeNameDefaultText");
			textFieldName.DefaultFocusable = true;
			textFieldName.DefaultAutoSize = true;
			// With auto size on, these minimums keep the name field at least one line high and one
			// character wide.
			textFieldName.AnchoringBehavior.MinimumHeightInLines = 1;
			textFieldName.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textFieldName.DefaultAccessibleState = System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(textFieldName);
			// ChevronButtonField: ExpandCollapse
			global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField chevronButtonFieldExpandCollapse = new Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField("ExpandCollapse");
			// The chevron never becomes the selected or focused field.
			chevronButtonFieldExpandCollapse.DefaultSelectable = false;
			chevronButtonFieldExpandCollapse.DefaultFocusable = false;
			shapeFields.Add(chevronButtonFieldExpandCollapse);
			// ImageField: InterfaceImage
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField imageFieldInterfaceImage = new Microsoft.VisualStudio.Modeling.Diagrams.ImageField("InterfaceImage");
			imageFieldInterfaceImage.DefaultImage = Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::Telerik.Data.Dsl.EntityDiagramsDomainModel.SingletonResourceManager.GetObject("InterfaceShapeInterfaceImageDefaultImage"));
			shapeFields.Add(imageFieldInterfaceImage);
		}
		#endregion
		#region Decorator Initializer
		/// <summary>
		/// Called to initialize the list of custom Decorator objects.
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// Base decorators come first, then name, expand/collapse and image are appended in
			// that order. The expand/collapse cast requires the ExpandCollapse field to be a
			// ToggleButtonField, as the ChevronButtonField created in InitializeShapeFields is.
			// The name is centred at the top and pushed 0.15 down; the chevron and the icon sit in
			// the top right and top left corners.
			base.InitializeDecorators(shapeFields,decorators);
			// Look up shape fields
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField fieldName = FindShapeField(shapeFields, "Name");
			// TextShapeDecorator
			// Create new decorator
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator textShapeDecoratorInterfaceNameTextDecorator = new Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(fieldName, Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopCenter, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(0.0d, 0.15d));
			// Add to layout.
			decorators.Add(textShapeDecoratorInterfaceNameTextDecorator);
			// Look up shape fields
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField toggleFieldExpandCollapse = FindShapeField(shapeFields, "ExpandCollapse");
			// ExpandCollapseDecorator
			// Create new decorator
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator expandCollapseDecoratorInterfaceExpandCollapseMinusDecorator = new Microsoft.VisualStudio.Modeling.Diagrams.ExpandCollapseDecorator(Store, (global::Microsoft.VisualStudio.Modeling.Diagrams.ToggleButtonField)toggleFieldExpandCollapse, Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopRight, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			// Add to layout.
			decorators.Add(expandCollapseDecoratorInterfaceExpandCollapseMinusDecorator);
			// Look up shape fields
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField imageFieldInterfaceImage = FindShapeField(shapeFields, "InterfaceImage");
			// ShapeDecorator
			// Create new decorator
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator shapeDecoratorDecorator = new Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(imageFieldInterfaceImage, Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			// Add to layout.
			decorators.Add(shapeDecoratorDecorator);
		}
		#endregion
		#region Fixup handling
		/// <summary>
		/// Used by the shape to modify size, position and other shape characteristics based
		/// on the PendingFixup flags in the BoundsFixupState.
		/// </summary>
		/// <param name="fixupState">The indicator of what has changed to cause the shape to
		/// need to fixup it's bounds.</param>
		/// <param name="iteration">The number of times OnBoundsFixup has been called during a Invalidate/OnBoundsFixup/Fixup sequence.</param>
		/// <param name="createdDuringViewFixup">true if the element was created during ViewFixup. False if the element is created outside ViewFixup, or we don't know.</param>
		public override void OnBoundsFixup(Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Host shapes are repositioned only on the first pass of a fixup sequence. Later
			// iterations leave them where that pass put them.
			if (iteration == 0)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in Decorators)
				{
					if ( decorator.RequiresHost )
						decorator.RepositionHostShape(decorator.GetHostShape(this));
				}
			}
		}
		#endregion
		#region Accessibility Overrides

		#endregion
		#region ToolTip Support
		/// <summary>
		/// Specifies whether the diagram item supports a custom tooltip
		/// </summary>
		public override bool HasToolTip
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the tooltip for the shape
		/// </summary>
		/// <param name="item">The item under the tooltip</param>
		/// <returns>The tooltip string</returns>
		public override string GetToolTipText(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramItem item)
		{
			return GetVariableTooltipText(item);
		}


		#endregion
		#region Compartment Support
        /// <summary>
        /// Returns whether a compartment shape should render compartment headers even when the shape contains a single compartment.
        /// </summary>
        public override bool IsSingleCompartmentHeaderVisible
        {
            get
            {
                // The Properties header is drawn even though it is the only compartment.
                return true;
            }
        }

        static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;

        /// <summary>
		/// Returns an immutable array describing the compartments directly managed by this shape type.
		/// </summary>
		/// <returns>An array of compartment descriptions. The array is immutable and shared by all shapes of this type.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// This is a static array shared by every shape of this type and derived types, built
			// once from the first caller's base descriptions.
			if( compartmentDescriptions == null )
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				// A null base array counts as zero descriptions.
				int baseDescriptionsLength = baseDescriptions == null ? 0 : baseDescriptions.Length;

				// The array has one slot more than the base. For example, two base descriptions
				// give 3 slots with Properties at index 2, and none gives 1 slot at index 0. It is
				// typed ElementListCompartmentDescription, so every base description must be of
				// that type or CopyTo throws.
				compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[1+baseDescriptionsLength];

				if( baseDescriptions != null )
				{
					baseDescriptions.CopyTo( compartmentDescriptions, 0 );
				}

				string displayName = global::Telerik.Data.Dsl.EntityDiagramsDomainModel.SingletonResourceManager.GetString("InterfaceShapePropertiesCompartmentTitle");
				// The id PropertiesCompartment must equal InterfaceShape.PropertiesCompartmentName
				// and the id in the mapping below. Title and body are both WhiteSmoke.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription PropertiesCompartmentDescription = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription( "PropertiesCompartment", displayName, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.WhiteSmoke), false, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.WhiteSmoke), false, null, null, false );
				compartmentDescriptions[baseDescriptionsLength] = PropertiesCompartmentDescription;
			}

			return compartmentDescriptions;
		}

		static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;

		/// <summary>
		/// Returns an immutable array describing the compartment mappings that this shape is responsible for. Shared
		/// between all shapes of the same type. Is shared between all shapes of the same type.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings( System.Type melType )
		{
			// A null type throws even when the cache already exists.
			if( melType == null ) throw new System.ArgumentNullException( "melType" );

			// This cache is built once and only ever holds the Interface entry. The base mappings
			// are requested for Interface whatever melType was passed.
			if( compartmentMappings == null )
			{
				compartmentMappings = new global::System.Collections.Generic.Dictionary<System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();

				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseMappings = base.GetCompartmentMappings( typeof( Interface ) );
				int baseMappingsLength = baseMappings == null ? 0 : baseMappings.Length;

				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mappinglist = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[1+baseMappingsLength];

				if( baseMappings != null )
				{
					baseMappings.CopyTo( mappinglist, 0 );
				}

				// The Properties mapping is appended after the base mappings. Each row is a
				// Property element labelled by its MetaMember Label value, and the rows come from
				// GetElementsFromInterfaceForPropertiesCompartment.
				mappinglist[baseMappingsLength] =new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping("PropertiesCompartment",global::Telerik.Data.Dsl.MetaMember.LabelDomainPropertyId, Telerik.Data.Dsl.Property.DomainClassId, new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter(GetElementsFromInterfaceForPropertiesCompartment),null,null,null);
				compartmentMappings.Add( typeof(Interface), mappinglist  );
			}

			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mappings;
			if( compartmentMappings.TryGetValue( melType, out mappings ) )
			{
				return mappings;
			}

			// Didn't find the mapping for the given mel type. Try again for an ancestor of the given type.
			System.Type ancestorOfMetElement = null;

			foreach( System.Type registeredType in compartmentMappings.Keys )
			{
				// This keeps the most derived registered type that melType inherits from: a
				// candidate replaces the current one only if it derives from it. With Interface as
				// the only key, any subclass of Interface gets Interface's mappings.
				if( registeredType.IsAssignableFrom( melType ) && ( ancestorOfMetElement == null || ancestorOfMetElement.IsAssignableFrom( registeredType ) ) )
				{
					ancestorOfMetElement = registeredType;
				}
			}

			// An unrelated type gets a new empty array on each call, not a cached one.
			if( ancestorOfMetElement != null )
			{
				return compartmentMappings[ancestorOfMetElement];
			}

			// No luck! Didn't find an ancestor either. Return an empty mapping.
			return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
		}

internal static global::System.Collections.IList GetElementsFromInterfaceForPropertiesCompartment( global::Microsoft.VisualStudio.Modeling.ModelElement rootElement )
{
   // The root must be a DomainType; any other element makes this cast throw InvalidCastException.
   global::Telerik.Data.Dsl.DomainType typedRootElement = (global::Telerik.Data.Dsl.DomainType)rootElement;
   global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Property> outValue = typedRootElement.Properties;
   // The Properties collection is returned as is; this method neither copies nor filters it.
   return outValue;
}
		#endregion
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
