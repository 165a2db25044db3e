namespace Telerik.Data.Dsl
{
	using System;
	using System.ComponentModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Validation;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;

	#region ClassShape

	/// <summary>
	/// Represents presentation element ClassShape.
	/// </summary>
	[System.CLSCompliant(true)]
	    [DisplayNameResource("Telerik.Data.Dsl.ClassShape.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	    [DescriptionResource("Telerik.Data.Dsl.ClassShape.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	    [DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[DomainObjectId("a3796b5e-874b-4d87-a80d-f97354b44603")]
	public abstract class ClassShapeBase : CompartmentShape
	{
		#region Constructor

		// Constructor.
		protected ClassShapeBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion


		#region Tooltip support
		/// <summary>
		/// Returns the tooltip for a variable
		/// </summary>
		string GetVariableTooltipText(DiagramItem item)
		{
			return "";
		}
		#endregion

		#region Style set overrides
		private static StyleSet classStyleSet;
		
		/// <summary>
		/// Override of the StyleSet property.
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get 
			{ 
				// One style set is shared by every shape of this class. Per-shape colour changes
				// go to StyleSet through the Set*Value methods, never here.
				if(classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}

				return classStyleSet; 
			}
		}
		#endregion

		#region ShapeField Overrides

		private static IList<ShapeField> shapeFields;

		/// <summary>
		/// Override of the ShapeFields property.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				// Built once and shared by every instance, so nothing shape-specific may be stored
				// in these fields.
				if(shapeFields == null)
				{
					shapeFields = base.CreateShapeFields();
				}

				return shapeFields;
			}
		}

		#endregion

		#region DecoratorsInitialized Event
		private static EventHandler decoratorsInitialized;
		/// <summary>
		/// Raised when Decorators are initialized.
		/// </summary>
		public static event EventHandler DecoratorsInitialized
		{
			add
			{
				EventHandler oldDecoratorsInitialized;
				// Lock-free add: read the current delegate, combine, and store only if no other
				// thread replaced the field in between; otherwise retry with the newer value.
				// Combining with a null field yields the added handler itself.
				do
				{
					oldDecoratorsInitialized = decoratorsInitialized;
					EventHandler newDecoratorsInitialized = (EventHandler)Delegate.Combine(oldDecoratorsInitialized, value);
					if (System.Threading.Interlocked.CompareExchange<EventHandler>(ref decoratorsInitialized, newDecoratorsInitialized, oldDecoratorsInitialized) == oldDecoratorsInitialized)
					{
						return;
					}
				}
				while (true);
			}
			remove
			{
				EventHandler oldDecoratorsInitialized;
				// Same retry loop for removal. Removing a handler that was never added leaves the
				// list unchanged, and removing the last one sets the field back to null.
				do
				{
					oldDecoratorsInitialized = decoratorsInitialized;
					EventHandler newDecoratorsInitialized = (EventHandler)Delegate.Remove(oldDecoratorsInitialized, value);
					if (System.Threading.Interlocked.CompareExchange<EventHandler>(ref decoratorsInitialized, newDecoratorsInitialized, oldDecoratorsInitialized) == oldDecoratorsInitialized)
					{
						return;
					}
				}
				while (true);
			}
		}
		#endregion

		#region Decorator Overrides

		private static IList<Decorator> decorators;

		/// <summary>
		/// Override of the Decorators Property.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get 
			{ 
				// Built once and shared by every instance of every subclass. DecoratorsInitialized
				// fires only on this first build, with the shape that triggered it as sender.
				// Handlers added later never run, so they must subscribe before any shape reads
				// Decorators.
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					if (decoratorsInitialized != null)
					{
						decoratorsInitialized(this, EventArgs.Empty);
					}
				}

				return decorators; 
			}
		}

		/// <summary>
		/// Finds decorators by decorator name.
		/// </summary>
		/// <param name="decoratorName">Name of the decorator.</param>
		/// <returns>The decorator object. If no decorator is found, null is returned.</returns>
		public static Decorator FindClassShapeDecorator(string decoratorName)
		{
			// Returns null until some shape has read Decorators, even for a valid name.
			if (decorators == null)
			{
				return null;
			}

			return ShapeElement.FindDecorator(decorators, decoratorName);
		}
		
		/// <summary>
		/// This method gets called right after the shape has been initialized (after the
		/// constructor is called and after all properties have been set). At this point,
		/// the shape may not yet have a place (layer) in the diagram, so the methods which
		/// require a place (layer) will fail.
		/// </summary>
		public override void OnInitialize()
		{
			// Reading Decorators below builds the shared list if no shape has done so yet, which
			// raises DecoratorsInitialized from here.
			base.OnInitialize();

			// create any adornments specified
			foreach (Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}

		#endregion

		#region Size and Focus overrides

		/// <summary>
		/// Override of the DefaultSize property.
		/// This is the default size for Shapes of this type.
		/// </summary>
		public override SizeD DefaultSize
		{
			// Width 1.5 and height 0.5, so a new box starts three times as wide as it is tall.
			get { return new SizeD(1.5f, 0.5f); } 
		}

		#endregion

		#region Style Set Resources
		/// <summary>
		/// These colours must stay equal to the DefaultValue attributes and the fallbacks in the
		/// Get*Value methods. Otherwise a new shape is drawn in one colour while its property
		/// reports another.
		/// </summary>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);

			PenSettings outlinePen = new PenSettings();
			outlinePen.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(177)))), ((int)(((byte)(68)))));
			outlinePen.Width = 0.01f;
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, outlinePen);

			BrushSettings backgroundBrush = new BrushSettings();
			backgroundBrush.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(177)))), ((int)(((byte)(68)))));
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, backgroundBrush);
			
			BrushSettings textBrush = new BrushSettings();
			textBrush.Color = global::System.Drawing.Color.FromKnownColor( global::System.Drawing.KnownColor.White);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeText, textBrush);
			
		}

		/// <summary>
		/// Indicates whether a Style used to paint a Shape has a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get { return false; }
		}
		#endregion

		#region Shape Geometry
		/// <summary>
		/// Override of the ShapeGeometry Property
		/// </summary>
		public override ShapeGeometry ShapeGeometry
		{
			get { return ShapeGeometries.RoundedRectangle; }
		}
		#endregion

		#region Custom Properties
		/// <summary>
		/// The DomainObjectId below must equal FillColorDomainPropertyId. Custom kind means the
		/// value is not stored as a field. GetFillColorValue and SetFillColorValue supply it from
		/// the style set through FillColorPropertyHandler.
		/// </summary>
		[DomainPropertyAttribute(Kind = DomainPropertyKind.Custom)]
		[DomainObjectId("8b3d2fe0-c6ae-4a9c-96f9-16c6106d8ed1")]
		[DisplayNameResource("Telerik.Data.Dsl.ClassShape/FillColor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.ClassShape/FillColor.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.ClassShape/FillColor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DefaultValue(typeof(Color), "44, 177, 68")]
		public Color FillColor
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return ClassShapeBase.FillColorPropertyHandler.Instance.GetValue(this);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				ClassShapeBase.FillColorPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Get/Set the color of the element's outline.
		/// </summary>

		[DomainPropertyAttribute(Kind = DomainPropertyKind.Custom)]
		[DomainObjectId("77607fd1-ff96-4c6c-b20f-187432429e68")]
		[DisplayNameResource("Telerik.Data.Dsl.ClassShape/OutlineColor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.ClassShape/OutlineColor.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.ClassShape/OutlineColor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DefaultValue(typeof(Color), "44, 177, 68")]
		public Color OutlineColor
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return ClassShapeBase.OutlineColorPropertyHandler.Instance.GetValue(this);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				ClassShapeBase.OutlineColorPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Get/Set the color of the element's text.
		/// </summary>
		[DomainPropertyAttribute(Kind = DomainPropertyKind.Custom)]
		[DomainObjectId("89bdf5f4-3c8d-40d3-995f-4cb02983727b")]
		[DisplayNameResource("Telerik.Data.Dsl.ClassShape/TextColor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.ClassShape/TextColor.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.ClassShape/TextColor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DefaultValue(typeof(Color), "White")]
		public Color TextColor
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return ClassShapeBase.TextColorPropertyHandler.Instance.GetValue(this);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				ClassShapeBase.TextColorPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region Custom Get/Set
		private Color GetOutlineColorValue()
		{
			// Retrieve the ShapeOutline pen settings, the overriden value
			// will have precedence over the corresponding value in the
			// default style set. If such an override does not exist a
			// null value (Nothing in VB.Net) will be returned.
			PenSettings outlinePen = StyleSet.GetOverriddenPenSettings(DiagramPens.ShapeOutline);
			// Only an override with its colour flag set counts. An override holding just other
			// settings, such as width, falls through to the constant, which must stay equal to
			// InitializeResources and the DefaultValue on OutlineColor.
			if (outlinePen != null
				&& outlinePen.IsOverridden(PenSettingsFlags.Color))
			{
				return outlinePen.Color;
			}
			return global::System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(177)))), ((int)(((byte)(68)))));
		}

		/// <summary>
		/// An existing override is reused, so pen settings other than colour, such as width,
		/// survive and only the colour is replaced.
		/// </summary>
		private void SetOutlineColorValue(Color newValue)
		{
			// Retrieve any overriden ShapeOutline pen settings. Any overridden
			// value will have a higher precedence than the default
			// setting in the default style set. If no overridden settings
			// are found a null value will be returned (Nothing in VB.Net).
			PenSettings newPen = StyleSet.GetOverriddenPenSettings(DiagramPens.ShapeOutline);
			if (newPen == null)
			{
				// We don't have an overriden ShapeOutline pen settings, create one.
				newPen = new PenSettings();
			}

			// Set the new values
			newPen.Color = newValue;

			// Override the ShapeOutline pen settings in the StyleSet
			StyleSet.OverridePen(DiagramPens.ShapeOutline, newPen);

			// Invalidate the shape to reflect this change.
			Invalidate();
		}

		private Color GetFillColorValue()
		{
			// Retrieve the ShapeBackground brush settings, the overriden value
			// will have precedence over the corresponding value in the
			// default style set. If such an override does not exist a
			// null value (Nothing in VB.Net) will be returned.
			BrushSettings fillBrush = StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground);
			// Only an override with its colour flag set counts; otherwise the constant is
			// returned, which must stay equal to InitializeResources and the DefaultValue on
			// FillColor.
			if (fillBrush != null
				&& fillBrush.IsOverridden(BrushSettingsFlags.Color))
			{
				return fillBrush.Color;
			}

			return global::System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(177)))), ((int)(((byte)(68)))));
		}
		/// <summary>
		/// An existing override is reused, so brush settings other than colour survive and only the
		/// colour is replaced.
		/// </summary>
		private void SetFillColorValue(Color newValue)
		{
			// Retrieve any overriden ShapeBackground brush settings. Any overridden
			// value will have a higher precedence than the default
			// setting in the default style set. If no overridden settings
			// are found a null value will be returned (Nothing in VB.Net).
			BrushSettings newBrushSettings = StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground);
			if (newBrushSettings == null)
			{
				// We don't have an overriden ShapeBackground brush settings, create one.
				newBrushSettings = new BrushSettings();
			}

			// Set the new values
			newBrushSettings.Color = newValue;

			// Override the StyleSet brush settings
			StyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, newBrushSettings);
			
			// Invalidate the shape to reflect this change.
			Invalidate();
		}

		private Color GetTextColorValue()
		{
			// Retrieve the ShapeText brush settings, the overriden value
			// will have precedence over the corresponding value in the
			// default style set. If such an override does not exist a
			// null value (Nothing in VB.Net) will be returned.
			BrushSettings textBrush = StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeText);
			
			// Only an override with its colour flag set counts; otherwise White is returned,
			// matching InitializeResources and the DefaultValue on TextColor.
			if(textBrush != null
				&& textBrush.IsOverridden(BrushSettingsFlags.Color))
			{
					return textBrush.Color;
			}

			return global::System.Drawing.Color.FromKnownColor( global::System.Drawing.KnownColor.White);
		}
		/// <summary>
		/// An existing override is reused, so brush settings other than colour survive and only the
		/// colour is replaced.
		/// </summary>
		private void SetTextColorValue(Color newValue)
		{
			// Retrieve any overriden ShapeText brush settings. Any overridden
			// value will have a higher precedence than the default
			// setting in the default style set. If no overridden settings
			// are found a null value will be returned (Nothing in VB.Net).
			BrushSettings newBrushSettings = StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeText);
			if (newBrushSettings == null)
			{
				// We don't have an overriden ShapeText brush settings, create one.
				newBrushSettings = new BrushSettings();
			}

			// Set the new values
			newBrushSettings.Color = newValue;

			// Override the StyleSet brush settings
			StyleSet.OverrideBrush(DiagramBrushes.ShapeText, newBrushSettings);

			// Invalidate the shape to reflect this change.
			Invalidate();
		}
		#endregion


		#region Subclass support

		/// <summary>
		/// Adds Field instances to the method argument collection.
		/// </summary>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);


			// The names "Name", "ExpandCollapse" and "ClassImage" are the keys FindShapeField uses
			// in InitializeDecorators. Renaming one here without changing it there breaks that
			// lookup.
			TextField nameTextField = new TextField("Name");
			nameTextField.DefaultText = EntityDiagramsDomainModel.SingletonResourceManager.GetString("ClassShapeNameDefaultText");
			nameTextField.DefaultFocusable = true;
			nameTextField.DefaultAutoSize = true;
			// Keeps the name field at least one line tall and one character wide whatever text it
			// holds.
			nameTextField.AnchoringBehavior.MinimumHeightInLines = 1;
			nameTextField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			nameTextField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(nameTextField);


			ChevronButtonField expandCollapse = new ChevronButtonField("ExpandCollapse");
			// Neither selectable nor focusable, so clicking the button does not move selection or
			// focus onto it.
			expandCollapse.DefaultSelectable = false;
			expandCollapse.DefaultFocusable = false;
			shapeFields.Add(expandCollapse);


			ImageField classImage = new ImageField("ClassImage");
			classImage.DefaultImage = ImageHelper.GetImage(EntityDiagramsDomainModel.SingletonResourceManager.GetObject("ClassShapeClassImageDefaultImage"));
			shapeFields.Add(classImage);

		}
		
		/// <summary>
		/// Adds Decorator instances to the method argument collection.
		/// </summary>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);



			ShapeField nameTextShapeField = ShapeElement.FindShapeField(shapeFields, "Name");
			Decorator nameTextDecorator = new ShapeDecorator(nameTextShapeField, ShapeDecoratorPosition.InnerTopLeft, PointD.Empty);
			decorators.Add(nameTextDecorator);

			ShapeField expandCollapseShapeField = ShapeElement.FindShapeField(shapeFields, "ExpandCollapse");
			// The cast requires the "ExpandCollapse" field to be a ToggleButtonField, which the
			// ChevronButtonField added in InitializeShapeFields is.
			Decorator expandCollapseDecorator = new ExpandCollapseDecorator(this.Store, (ToggleButtonField)expandCollapseShapeField, ShapeDecoratorPosition.InnerTopRight, PointD.Empty);
			decorators.Add(expandCollapseDecorator);

			ShapeField classImageShapeField = ShapeElement.FindShapeField(shapeFields, "ClassImage");
			Decorator classImageDecorator = new ShapeDecorator(classImageShapeField, ShapeDecoratorPosition.InnerTopLeft, PointD.Empty);
			decorators.Add(classImageDecorator);
		}

		/// <summary>
		/// Called when diagram fixup can occur around this shape. Overridden to reposition adornments.
		/// </summary>
		/// <param name="fixupState">A flag indicating the current state of the diagram fixup</param>
		/// <param name="iteration">Zero-based iteration counter - subclasses can call OnBoundsFixup more than once, and increment this parameter each time so implementers will know which iteration they're dealing with.</param>
		/// <param name="createdDuringViewFixup">True if the shape was created as part of diagram fixup.</param>
		public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);

			// Subclasses may call OnBoundsFixup again with higher iteration numbers. Hosted
			// decorators are repositioned only on the first pass, so later passes don't move them
			// again.
			if (iteration == 0) // only on first fixup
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

		#region Tooltip support
		/// <summary>
		/// Indicates whether this Shape should display a tooltip in the Designer.
		/// </summary>
		public override bool HasToolTip
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the text to display in a tooltip in the Designer for this shape. 
		/// </summary>
		/// <param name="item">DiagramItem containing the DiagramPointEventArgs associated with the tooltip.</param>
		/// <returns>text to display in a tooltip</returns>
		public override string GetToolTipText(DiagramItem item)
		{
			return GetVariableTooltipText(item);
		}

		#endregion

		#region List Compartment support
		/// <summary>
		/// Indicates whether a Compartment is visible.
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				return true;
			}
		}

		private static CompartmentDescription[] compartmentDescriptions;

		/// <summary>
		/// Returns an array of descriptions for compartments.
		/// </summary>
		public override CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (compartmentDescriptions == null)
			{
				CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseCompartmentCount = 0;
				if (baseDescriptions != null)
				{
					baseCompartmentCount = baseDescriptions.Length;
				}
				// Layout is the base compartments at 0..n-1, then attributes at n, implementations
				// at n+1 and navigation at n+2. With no base compartments the array holds exactly
				// 3. The element type is ElementListCompartmentDescription, so every base
				// description copied in must be one too, or the copy throws.
				compartmentDescriptions = new ElementListCompartmentDescription[3 + baseCompartmentCount];
				if (baseDescriptions != null)
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
				string AttributesCompartmentTitle = global::Telerik.Data.Dsl.EntityDiagramsDomainModel.SingletonResourceManager.GetString("ClassShapeAttributesCompartmentTitle");
				ElementListCompartmentDescription AttributesCompartmentDescription = new ElementListCompartmentDescription("AttributesCompartment", AttributesCompartmentTitle,
				global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.WhiteSmoke)			,
				false,
				global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.WhiteSmoke)			,
				false,
				null				,
				null				,
				false				);
				compartmentDescriptions[baseCompartmentCount] = AttributesCompartmentDescription;
				FontSettings ImplementationsCompartmentTextFormat = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
				// Italic sets implemented properties apart from plain ones; 0.11111111 is 1/9.
				ImplementationsCompartmentTextFormat.Style = global::System.Drawing.FontStyle.Italic;
				ImplementationsCompartmentTextFormat.Size = 0.11111111f;
				string ImplementationsCompartmentTitle = global::Telerik.Data.Dsl.EntityDiagramsDomainModel.SingletonResourceManager.GetString("ClassShapeImplementationsCompartmentTitle");
				ElementListCompartmentDescription ImplementationsCompartmentDescription = new ElementListCompartmentDescription("ImplementationsCompartment", ImplementationsCompartmentTitle,
				global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.WhiteSmoke)			,
				false,
				global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.WhiteSmoke)			,
				false,
				null				,
				ImplementationsCompartmentTextFormat				,
				false				);
				compartmentDescriptions[baseCompartmentCount + 1] = ImplementationsCompartmentDescription;
				string NavigationCompartmentTitle = global::Telerik.Data.Dsl.EntityDiagramsDomainModel.SingletonResourceManager.GetString("ClassShapeNavigationCompartmentTitle");
				ElementListCompartmentDescription NavigationCompartmentDescription = new ElementListCompartmentDescription("NavigationCompartment", NavigationCompartmentTitle,
				global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.WhiteSmoke)			,
				false,
				global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White)			,
				false,
				null				,
				null				,
				false				);
				compartmentDescriptions[baseCompartmentCount + 2] = NavigationCompartmentDescription;
			}
			return compartmentDescriptions;
		}

		private static Dictionary<Type, CompartmentMapping[]> compartmentMappings;

		/// <summary>
		/// Returns an array of CompartmentMappings relevant to the given Type. The Type represents the type of the AssociatedDiagramElement of the ModelElement of the ShapeElement.
		/// </summary>
		/// <param name="melType">Type whose compartment mappings should be retrieved.</param>
		/// <returns>CompartmentMappings for this Type.</returns>
		protected override CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			if (melType == null)
			{
				throw new ArgumentNullException("melType");
			}
			if (compartmentMappings == null)
			{
				compartmentMappings = new Dictionary<Type, CompartmentMapping[]>();

				// Base mappings are always fetched for DomainClass, whatever melType is, because
				// the cache is built once and keyed by DomainClass alone.
				CompartmentMapping[] baseCompartmentMappings = base.GetCompartmentMappings(typeof(DomainClass));
				int baseCompartmentCount = 0;
				if (baseCompartmentMappings != null)
				{
					baseCompartmentCount = baseCompartmentMappings.Length;
				}
				// Same layout as the descriptions. Each mapping's name ("AttributesCompartment"
				// and so on) must equal a description name in GetCompartmentDescriptions, because
				// that name ties the element list to its compartment.
				CompartmentMapping[] mappings = new CompartmentMapping[3 + baseCompartmentCount];
				if (baseCompartmentMappings != null)
				{
					baseCompartmentMappings.CopyTo(mappings, 0);
				}
				CompartmentMapping AttributesCompartmentMapping = new ElementListCompartmentMapping("AttributesCompartment",
				MetaMember.LabelDomainPropertyId,
				Property.DomainClassId,
				GetElementsFromDomainClassForAttributesCompartment,
				null,
				null,
				null);
				mappings[baseCompartmentCount] = AttributesCompartmentMapping;
				CompartmentMapping ImplementationsCompartmentMapping = new ElementListCompartmentMapping("ImplementationsCompartment",
				MetaMember.LabelDomainPropertyId,
				ImplementedProperty.DomainClassId,
				GetElementsFromDomainClassForImplementationsCompartment,
				null,
				null,
				null);
				mappings[baseCompartmentCount + 1] = ImplementationsCompartmentMapping;
				CompartmentMapping NavigationCompartmentMapping = new ElementListCompartmentMapping("NavigationCompartment",
				MetaMember.LabelDomainPropertyId,
				NavigationalProperty.DomainClassId,
				GetElementsFromDomainClassForNavigationCompartment,
				null,
				null,
				null);
				mappings[baseCompartmentCount + 2] = NavigationCompartmentMapping;
				compartmentMappings.Add(typeof(DomainClass), mappings);
			}
			CompartmentMapping[] result;
			// An exact match on melType wins first. Otherwise the most derived registered type
			// that melType inherits from is used. Only DomainClass is ever registered, so a
			// subclass of DomainClass gets DomainClass's mappings, and any unrelated type gets a
			// new empty array on every call.
			if (compartmentMappings.TryGetValue(melType, out result))
			{
				return result;
			}
			Type mostDerivedType = null;
			foreach (Type type in compartmentMappings.Keys)
			{
				if (type.IsAssignableFrom(melType))
				{
					// A candidate replaces the current pick only if it derives from that pick.
					// With keys A and B (B : A) and melType C : B, both match and B is returned.
					if (mostDerivedType == null || mostDerivedType.IsAssignableFrom(type))
					{
						mostDerivedType = type;
					}
				}
			}
			if (mostDerivedType != null)
			{
				return compartmentMappings[mostDerivedType];
			}
			return new CompartmentMapping[0];
		}

		/// <summary>
		/// ElementListGetter method for the Telerik.Data.Dsl.DomainClass type.
		/// </summary>
		internal static global::System.Collections.IList GetElementsFromDomainClassForAttributesCompartment(ModelElement rootElement)
		{
			// Casts to DomainType, looser than the DomainClass casts in the other two getters. A
			// root of any other type throws InvalidCastException.
			DomainType domainClass = (DomainType)rootElement;
			LinkedElementCollection<Property> result = domainClass.Properties;
			return result;
		}

		/// <summary>
		/// ElementListGetter method for the Telerik.Data.Dsl.DomainClass type.
		/// </summary>
		internal static global::System.Collections.IList GetElementsFromDomainClassForImplementationsCompartment(ModelElement rootElement)
		{
			DomainClass domainClass = (DomainClass)rootElement;
			LinkedElementCollection<ImplementedProperty> result = domainClass.ImplementedProperties;
			return result;
		}

		/// <summary>
		/// ElementListGetter method for the Telerik.Data.Dsl.DomainClass type.
		/// </summary>
		internal static global::System.Collections.IList GetElementsFromDomainClassForNavigationCompartment(ModelElement rootElement)
		{
			DomainClass domainClass = (DomainClass)rootElement;
			LinkedElementCollection<NavigationalProperty> result = domainClass.NavigationalProperties;
			return result;
		}

		#endregion List Compartment support

		#region FillColorPropertyHandler
		/// <summary>
		/// FillColor domain property id.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
		public static readonly Guid FillColorDomainPropertyId = new Guid(0x8b3d2fe0, 0xc6ae, 0x4a9c, 0x96, 0xf9, 0x16, 0xc6, 0x10, 0x6d, 0x8e, 0xd1);

		/// <summary>
		/// FillColor domain property handler.
		/// </summary>
		internal sealed class FillColorPropertyHandler : DomainPropertyValueHandler<ClassShapeBase, Color>
		{
			private FillColorPropertyHandler()
			{
			}

			/// <summary>
			/// Gets the Id of the DomainProperty for which this is a handler.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Must equal the DomainObjectId on the FillColor property.
					return FillColorDomainPropertyId;
				}
			}

			public sealed override Color GetValue(ClassShapeBase element)
			{
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.GetFillColorValue();
			}

			public sealed override void SetValue(ClassShapeBase element, Color newValue)
			{
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
				// Equal colours raise no events. ValueChanged receives the value read back after
				// the set, not newValue, so it reports what the style set now holds.
				Color oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// Raise ValueChanging events
					base.ValueChanging(element, oldValue, newValue);

					// Allow Rules a chance to change the property value.
					element.SetFillColorValue(newValue);
					
					// Raise value changed events
					base.ValueChanged(element, oldValue, this.GetValue(element));
				}
			}

			/// <summary>
			/// Singleton for the containing type
			/// </summary>
			public static readonly FillColorPropertyHandler Instance = new FillColorPropertyHandler();
		}
		#endregion

		#region OutlineColorPropertyHandler
		/// <summary>
		/// OutlineColor domain property id.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
		public static readonly Guid OutlineColorDomainPropertyId = new Guid(0x77607fd1, 0xff96, 0x4c6c, 0xb2, 0x0f, 0x18, 0x74, 0x32, 0x42, 0x9e, 0x68);

		/// <summary>
		/// OutlineColor domain property handler.
		/// </summary>
		internal sealed class OutlineColorPropertyHandler : DomainPropertyValueHandler<ClassShapeBase, Color>
		{
			private OutlineColorPropertyHandler()
			{
			}

			/// <summary>
			/// Gets the Id of the DomainProperty for which this is a handler.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Must equal the DomainObjectId on the OutlineColor property.
					return OutlineColorDomainPropertyId;
				}
			}

			public sealed override Color GetValue(ClassShapeBase element)
			{
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.GetOutlineColorValue();
			}

			public sealed override void SetValue(ClassShapeBase element, Color newValue)
			{
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
				// Same rules as the fill handler: no events on an equal colour, and ValueChanged
				// reports the value read back after the set.
				Color oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// Raise ValueChanging events
					base.ValueChanging(element, oldValue, newValue);

					// Allow Rules a chance to change the property value.
					element.SetOutlineColorValue(newValue);
					
					// Raise value changed events
					base.ValueChanged(element, oldValue, this.GetValue(element));
				}
			}

			/// <summary>
			/// Singleton for the containing type
			/// </summary>
			public static readonly OutlineColorPropertyHandler Instance = new OutlineColorPropertyHandler();
		}
		#endregion

		#region TextColorPropertyHandler
		/// <summary>
		/// TextColor domain property id.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
		public static readonly Guid TextColorDomainPropertyId = new Guid(0x89bdf5f4, 0x3c8d, 0x40d3, 0x99, 0x5f, 0x4c, 0xb0, 0x29, 0x83, 0x72, 0x7b);

		/// <summary>
		/// TextColor domain property handler.
		/// </summary>
		internal sealed class TextColorPropertyHandler : DomainPropertyValueHandler<ClassShapeBase, Color>
		{
			private TextColorPropertyHandler()
			{
			}

			/// <summary>
			/// Gets the Id of the DomainProperty for which this is a handler.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Must equal the DomainObjectId on the TextColor property.
					return TextColorDomainPropertyId;
				}
			}

			public sealed override Color GetValue(ClassShapeBase element)
			{
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.GetTextColorValue();
			}

			public sealed override void SetValue(ClassShapeBase element, Color newValue)
			{
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
				// Same rules as the fill handler: no events on an equal colour, and ValueChanged
				// reports the value read back after the set.
				Color oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// Raise ValueChanging events
					base.ValueChanging(element, oldValue, newValue);

					// Allow Rules a chance to change the property value.
					element.SetTextColorValue(newValue);
					
					// Raise value changed events
					base.ValueChanged(element, oldValue, this.GetValue(element));
				}
			}

			/// <summary>
			/// Singleton for the containing type
			/// </summary>
			public static readonly TextColorPropertyHandler Instance = new TextColorPropertyHandler();
		}
		#endregion


		/// <summary>
		/// DomainClass Id for ClassShape.
		/// </summary>
		public static new readonly Guid DomainClassId = new Guid(0xa3796b5e, 0x874b, 0x4d87, 0xa8, 0x0d, 0xf9, 0x73, 0x54, 0xb4, 0x46, 0x03);
	}
	#endregion
}
