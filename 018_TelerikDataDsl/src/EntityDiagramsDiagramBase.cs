using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Guid = System.Guid;

// Disable "Missing XML comment for publicly visible type or member"
#pragma warning disable 1591
namespace Telerik.Data.Dsl
{
	/// <summary>
	/// Represents a diagram that visualizes a model.
	/// </summary>
	[DomainModelOwner(typeof(EntityDiagramsDomainModel))]
	[DomainObjectId("879647f8-c034-43bc-90be-efdf417a9405")]
	[DisplayNameResource("Telerik.Data.Dsl.EntityDiagramsDiagram.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.EntityDiagramsDiagram.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public abstract class EntityDiagramsDiagramBase : global::Microsoft.VisualStudio.Modeling.Diagrams.Diagram
	{
		#region EntityDiagramsDiagramBase domain properties
		[DisplayNameResource("Telerik.Data.Dsl.EntityDiagramsDiagram/FillColor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.EntityDiagramsDiagram/FillColor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.EntityDiagramsDiagram/FillColor.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DefaultValue(typeof(Color), "Gainsboro")]
		[DomainProperty(Kind = DomainPropertyKind.CustomStorage)]
		[DomainObjectId("986c5b13-fab7-4380-96fb-b7798cba38c6")]
		public global::System.Drawing.Color FillColor
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// FillColor has no backing field. Its value lives in the diagram's style set as
				// the background brush override.
				return FillColorPropertyHandler.Instance.GetValue(this);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				FillColorPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion // EntityDiagramsDiagramBase domain properties
		#region EntityDiagramsDiagramBase domain properties
		[DisplayNameResource("Telerik.Data.Dsl.EntityDiagramsDiagram/TextColor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.EntityDiagramsDiagram/TextColor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.EntityDiagramsDiagram/TextColor.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DefaultValue(typeof(Color), "Black")]
		[DomainProperty(Kind = DomainPropertyKind.CustomStorage)]
		[DomainObjectId("62d5b0bb-1ad9-488f-982c-b54452249584")]
		public global::System.Drawing.Color TextColor
		{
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
		#endregion // EntityDiagramsDiagramBase domain properties
		#region EntityDiagramsDiagramBase domain properties
		/// <summary>
		/// This field is the backing store for IsDefault. The IsDefault handler reads and writes it
		/// directly.
		/// </summary>
		private bool isDefaultPropertyStorage;

		/// <summary>
		/// ReadOnly only affects the property grid. Code can still set the value through the
		/// setter.
		/// </summary>
		[ReadOnly(true)]
		[DisplayNameResource("Telerik.Data.Dsl.EntityDiagramsDiagram/IsDefault.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.EntityDiagramsDiagram/IsDefault.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("18f85ace-d75a-4ae5-922b-e96976f84549")]
		public bool IsDefault
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The getter reads the field directly. Only the setter goes through the handler,
				// which raises the changing and changed notifications.
				return this.isDefaultPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				IsDefaultPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion // EntityDiagramsDiagramBase domain properties
		#region ShapeMap class
		#region EntityDiagramsDiagramBase shape maps
		internal static class ClassShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				// This binds the Name decorator to NamedElement.Name, so the shape shows and edits
				// the element's name.
				AssociatedPropertyInfo propertyInfo = new AssociatedPropertyInfo(NamedElement.NameDomainPropertyId);
				FindDecorator(shape.Decorators, "Name").AssociateValueWith(shape.Store, propertyInfo);
			}
		}
		internal static class InterfaceShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo propertyInfo = new AssociatedPropertyInfo(NamedElement.NameDomainPropertyId);
				FindDecorator(shape.Decorators, "Name").AssociateValueWith(shape.Store, propertyInfo);
			}
		}
		internal static class CommentBoxShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				// The Comment decorator shows and edits the comment's Text property.
				AssociatedPropertyInfo propertyInfo = new AssociatedPropertyInfo(Comment.TextDomainPropertyId);
				FindDecorator(shape.Decorators, "Comment").AssociateValueWith(shape.Store, propertyInfo);
			}
		}
		internal static class AssociationConnectorDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo propertyInfo;
				propertyInfo = new AssociatedPropertyInfo(Association.TargetMultiplicityDecoratorValueDomainPropertyId);
				// The decorator named SourceMultiplicity is bound to the target multiplicity
				// value, and the one named TargetMultiplicity to the source value, so each end
				// shows the value stored for the opposite end. Swapping the two property ids would
				// swap what each end of the line shows.
				FindDecorator(shape.Decorators, "SourceMultiplicity").AssociateValueWith(shape.Store, propertyInfo);
				propertyInfo = new AssociatedPropertyInfo(Association.SourceMultiplicityDecoratorValueDomainPropertyId);
				FindDecorator(shape.Decorators, "TargetMultiplicity").AssociateValueWith(shape.Store, propertyInfo);
			}
		}
		#endregion
		#endregion // ShapeMap class
		#region Domain properties
		#region FillColor domain property code
		/// <summary>
		/// FillColorPropertyHandler
		/// </summary>
		internal sealed class FillColorPropertyHandler : DomainPropertyValueHandler<EntityDiagramsDiagramBase, global::System.Drawing.Color>
		{
			/// <summary>
			/// The constructor is private, so the only handler is the shared Instance.
			/// </summary>
			private FillColorPropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// Get domain property id.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return EntityDiagramsDiagramBase.FillColorDomainPropertyId; }
			}
			/// <summary>
			/// Get value for FillColor domain property.
			/// </summary>
			public sealed override global::System.Drawing.Color GetValue(EntityDiagramsDiagramBase element)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				
				return element.GetFillColorValue();
			}
			/// <summary>
			/// Change value handling for FillColor domain property.
			/// </summary>
			public sealed override void SetValue(EntityDiagramsDiagramBase element, global::System.Drawing.Color newValue)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				Color oldValue = GetValue(element);
				// System.Drawing.Color equality compares name and known-colour state as well as
				// ARGB. Color.Gainsboro and Color.FromArgb(Color.Gainsboro.ToArgb()) have the same
				// ARGB value but are not equal, so that change still raises both events and
				// rewrites the brush.
				if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
					element.SetFillColorValue(newValue);
                    // The changed event reports the colour read back from the style set rather
                    // than newValue, so listeners get what was actually stored.
                    ValueChanged(element, oldValue, GetValue(element));
                }
			}
			public static readonly FillColorPropertyHandler Instance = new FillColorPropertyHandler();
		}
		#endregion

		#region TextColor domain property code
		/// <summary>
		/// TextColorPropertyHandler
		/// </summary>
		internal sealed class TextColorPropertyHandler : DomainPropertyValueHandler<EntityDiagramsDiagramBase, global::System.Drawing.Color>
		{
			private TextColorPropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// Get domain property id.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return EntityDiagramsDiagramBase.TextColorDomainPropertyId; }
			}
			/// <summary>
			/// Get value for TextColor domain property.
			/// </summary>
			public sealed override global::System.Drawing.Color GetValue(EntityDiagramsDiagramBase element)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				
				return element.GetTextColorValue();
			}
			/// <summary>
			/// Change value handling for TextColor domain property.
			/// </summary>
			public sealed override void SetValue(EntityDiagramsDiagramBase element, global::System.Drawing.Color newValue)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				Color oldValue = GetValue(element);
				if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
					element.SetTextColorValue(newValue);
                    ValueChanged(element, oldValue, GetValue(element));
                }
			}
			public static readonly TextColorPropertyHandler Instance = new TextColorPropertyHandler();
		}
		#endregion
		#region IsDefault domain property code
		/// <summary>
		/// IsDefaultPropertyHandler
		/// </summary>
		internal sealed class IsDefaultPropertyHandler : DomainPropertyValueHandler<EntityDiagramsDiagramBase, bool>
		{
			private IsDefaultPropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// Get domain property id.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return EntityDiagramsDiagramBase.IsDefaultDomainPropertyId; }
			}
			/// <summary>
			/// Get value for IsDefault domain property.
			/// </summary>
			public sealed override bool GetValue(EntityDiagramsDiagramBase element)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				
				return element.isDefaultPropertyStorage;
			}
			/// <summary>
			/// Change value handling for IsDefault domain property.
			/// </summary>
			public sealed override void SetValue(EntityDiagramsDiagramBase element, bool newValue)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				bool oldValue = GetValue(element);
				if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
					element.isDefaultPropertyStorage = newValue;
                    // The value goes straight into the field, so newValue is exactly what is
                    // stored and can be reported without reading it back.
                    ValueChanged(element, oldValue, newValue);
                }
			}
			public static readonly IsDefaultPropertyHandler Instance = new IsDefaultPropertyHandler();
		}
		#endregion
		#endregion // Domain properties
		#region Constructor, domain class Id
		/// <summary>
		/// Domain class Id for EntityDiagramsDiagram.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x879647f8, 0xc034, 0x43bc, 0x90, 0xbe, 0xef, 0xdf, 0x41, 0x7a, 0x94, 0x05);
		
		/// <summary>
		/// FillColor domain property Id.
		/// </summary>
		public static readonly Guid FillColorDomainPropertyId = new Guid(0x986c5b13, 0xfab7, 0x4380, 0x96, 0xfb, 0xb7, 0x79, 0x8c, 0xba, 0x38, 0xc6);

		/// <summary>
		/// TextColor domain property Id.
		/// </summary>
		public static readonly Guid TextColorDomainPropertyId = new Guid(0x62d5b0bb, 0x1ad9, 0x488f, 0x98, 0x2c, 0xb5, 0x44, 0x52, 0x24, 0x95, 0x84);

		/// <summary>
		/// IsDefault domain property Id.
		/// </summary>
		public static readonly Guid IsDefaultDomainPropertyId = new Guid(0x18f85ace, 0xd75a, 0x4ae5, 0x92, 0x2b, 0xe9, 0x69, 0x76, 0xf8, 0x45, 0x49);

		#endregion
		#region BrushManager class
		/// <summary>
		/// Called to initialize style set resources.  Call
		/// base before adding any additional resource overrides.
		/// </summary>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			// The base resources are set up first so this override is not replaced by them.
			base.InitializeResources(classStyleSet);
			BrushSettings bs;

			bs = new BrushSettings();
			bs.Color = Color.FromKnownColor(KnownColor.Gainsboro);
			classStyleSet.OverrideBrush(DiagramBrushes.DiagramBackground, bs);
		}
		static private StyleSet classStyleSet;
		/// <summary>
		/// Gets the style set associated with the DiagramBase type
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				// The style set is held in a static field, so it is created lazily once and shared
				// by all diagrams of this type and its subclasses. Per-diagram colour overrides go
				// to this.StyleSet instead. The lazy creation is not synchronised.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion // BrushManager class
		#region Color handling
		private Color GetFillColorValue()
		{
			// GetOverriddenBrushSettings returns null when the background brush has no override.
			// Other brush settings can be overridden without the colour, hence the IsOverridden
			// check.
			BrushSettings bs = this.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.DiagramBackground);
			if (bs != null && bs.IsOverridden(BrushSettingsFlags.Color))
			{
				return bs.Color;
			}
			// This fallback, the DefaultValue attribute on FillColor and the brush set in
			// InitializeResources must all name the same colour. Otherwise the property grid shows
			// the wrong default.
			return Color.FromKnownColor(KnownColor.Gainsboro);
		}

		private void SetFillColorValue(Color newValue)
		{
			BrushSettings bs = this.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.DiagramBackground);
			// An existing override is reused so any other overridden brush settings are kept. Only
			// the colour is replaced.
			if (bs == null)
			{
				bs = new BrushSettings();
			}
			bs.Color = newValue;
			this.StyleSet.OverrideBrush(DiagramBrushes.DiagramBackground, bs);
			// Invalidate makes the new background visible immediately.
			this.Invalidate();
		}

		private Color GetTextColorValue()
		{
			BrushSettings bs = this.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.DiagramText);
			if (bs != null && bs.IsOverridden(BrushSettingsFlags.Color))
			{
				return bs.Color;
			}
			// This must match the DefaultValue of TextColor.
			return Color.FromKnownColor(KnownColor.Black);
		}

		private void SetTextColorValue(Color newValue)
		{
			BrushSettings bs = this.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.DiagramText);
			if (bs == null)
			{
				bs = new BrushSettings();
			}
			bs.Color = newValue;
			this.StyleSet.OverrideBrush(DiagramBrushes.DiagramText, bs);
			this.Invalidate();
		}
		#endregion // Color handling
		#region Shape fields
		private static System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// Called when a new set of shape field definitions are required. Creates a
		/// collection of new field instances. Derived classes should call the
		/// base implementation.
		/// </summary>
		/// <returns>A collection of ShapeField instances to represent abstract field elements</returns>
		public override System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					// The list is built once and shared by every diagram of this type.
					// Per-instance changes must not go into it.
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion // Shape fields
		#region ToolboxItemFilter
		/// <summary>
		/// With Require, only toolbox items carrying the "EntityDiagrams.2.0" filter are offered on
		/// this diagram.
		/// </summary>
		private static System.ComponentModel.ToolboxItemFilterAttribute[] toolboxFilters =
		{
			new ToolboxItemFilterAttribute("EntityDiagrams.2.0", System.ComponentModel.ToolboxItemFilterType.Require)
		};
		/// <summary>
		/// Return the ToolboxItem filter attributes used by this diagram.
		/// </summary>
		public override System.Collections.ICollection TargetToolboxItemFilterAttributes
		{
			get
			{
				return toolboxFilters;
			}
		}
		#endregion // ToolboxItemFilter
		#region Compartment items support
		private bool subscribedCompartmentItemsEvents = false;
		/// <summary>
		/// Subscribes the underlying store events to add behavior to compartment items.
		/// Call if you are overriding default compartment item rendering behavior.
		/// </summary>
		public void SubscribeCompartmentItemsEvents()
		{
			if (!subscribedCompartmentItemsEvents && Store != null)
			{
				// The flag is set before the handlers are added, and the Store check skips
				// diagrams not yet in a store. Together they keep each handler from being added
				// twice.
				subscribedCompartmentItemsEvents = true;
				Store.EventManagerDirectory.ElementAdded.Add(new System.EventHandler<ElementAddedEventArgs>(CompartmentItemAdded));
				Store.EventManagerDirectory.ElementDeleted.Add(new System.EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted));
				Store.EventManagerDirectory.ElementPropertyChanged.Add(new System.EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged));
				Store.EventManagerDirectory.RolePlayerChanged.Add(new System.EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged));
				Store.EventManagerDirectory.RolePlayerOrderChanged.Add(new System.EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged));
			}
		}
		/// <summary>
		/// Unsubscribes the underlying store events. This is called as appropriate (e.g.
		/// when the diagram is being disposed of).
		/// </summary>
		public void UnsubscribeCompartmentItemsEvents()
		{
			if (subscribedCompartmentItemsEvents)
			{
				// Remove works with a fresh delegate because delegates compare equal when target
				// and method match.
				Store.EventManagerDirectory.ElementAdded.Remove(new System.EventHandler<ElementAddedEventArgs>(CompartmentItemAdded));
				Store.EventManagerDirectory.ElementDeleted.Remove(new System.EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted));
				Store.EventManagerDirectory.ElementPropertyChanged.Remove(new System.EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged));
				Store.EventManagerDirectory.RolePlayerChanged.Remove(new System.EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged));
				Store.EventManagerDirectory.RolePlayerOrderChanged.Remove(new System.EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged));
				subscribedCompartmentItemsEvents = false;
			}
		}
		private void CompartmentItemAdded(object sender, ElementAddedEventArgs e)
		{
			// fullyConnected is false while the store is undoing, redoing or rolling back, so the
			// rule can tell those replays apart from live edits.
			bool fullyConnected = !e.ModelElement.Store.InUndoRedoOrRollback;
			CompartmentItemAddRule.ElementAdded(e, fullyConnected);
		}
		private void CompartmentItemDeleted(object sender, ElementDeletedEventArgs e)
		{
			bool fullyConnected = !e.ModelElement.Store.InUndoRedoOrRollback;
			CompartmentItemDeleteRule.ElementDeleted(e, fullyConnected);
		}
		private void CompartmentItemPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
		{
			bool fullyConnected = !e.ModelElement.Store.InUndoRedoOrRollback;
			CompartmentItemChangeRule.ElementPropertyChanged(e, fullyConnected);
		}
		private void CompartmentItemRolePlayerChanged(object sender, RolePlayerChangedEventArgs e)
		{
			// Link events expose the store through ElementLink here and through Link in the
			// order-changed event.
			bool fullyConnected = !e.ElementLink.Store.InUndoRedoOrRollback;
			CompartmentItemRolePlayerChangeRule.RolePlayerChanged(e, fullyConnected);
		}
		private void CompartmentItemRolePlayerOrderChanged(object sender, RolePlayerOrderChangedEventArgs e)
		{
			bool fullyConnected = !e.Link.Store.InUndoRedoOrRollback;
			CompartmentItemRolePlayerPositionChangeRule.RolePlayerPositionChanged(e, fullyConnected);
		}
		#endregion // Compartment items support
		#region Diagram
		/// <summary>
		/// True in a diagram that uses auto layout behavior.
		/// </summary>
		public override bool ShouldAutoPlaceChildShapes
		{
			get
			{
				// Child shapes are always placed automatically.
				return true;
			}
		}
		/// <summary>
		/// Overridden to ensure that all domain model elements are added to the diagram. This method is called
		/// when a view of a model is being serialized from a file.
		/// </summary>
		/// <param name="element">Element at the root of a model, passed into InitializeDiagram method.</param>
		/// <returns>True if you want the element to end up on the diagram.</returns>
		protected override bool ShouldAddShapeForElement(ModelElement element)
		{
            // Every model element gets a shape on this diagram.
            return true;
		}
		/// <summary>
		/// Overridden to configure newly-created shapes.
		/// </summary>
		/// <param name="child">A shape element that has just been created.</param>
		/// <param name="createdDuringViewFixup">Flag to indicate if the shape was created
		/// because of a diagram fixup.</param>
		protected override void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
			// Shapes that are not binary links are configured by the base. Links are connected
			// explicitly to the end shapes found on this diagram, and the base is not called for
			// them.
			BinaryLinkShape cn = child as BinaryLinkShape;
			if (cn == null)
			{
			    base.OnChildConfiguring(child, createdDuringViewFixup);
			    return;
			}
			
            NodeShape sourceShape, targetShape;
			GetSourceAndTargetForConnector(cn, out sourceShape, out targetShape);
			cn.Connect(sourceShape, targetShape);
		}
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		internal void GetSourceAndTargetForConnector(BinaryLinkShape connector, out NodeShape sourceShape, out NodeShape targetShape)
		{
			sourceShape = null;
			targetShape = null;
			
			// Generalization connectors resolve their ends through their own lookups first. Any
			// end still null falls back to the plain LinkedElements order below.
			if (connector is GeneralizationConnector)
			{
				sourceShape = GetSourceShapeForGeneralizationConnector((GeneralizationConnector)connector);
				targetShape = GetTargetShapeForGeneralizationConnector((GeneralizationConnector)connector);
			}
			
            if (sourceShape == null || targetShape == null)
            {
	            // The array always has two slots, source at 0 and target at 1, and either may be
	            // null.
	            NodeShape[] endShapes = GetEndShapesForConnector(connector);
	            
	            if (sourceShape == null)
		            sourceShape = endShapes[0];
		            
	            if (targetShape == null)
		            targetShape = endShapes[1];
            }
        }

		private NodeShape[] GetEndShapesForConnector(BinaryLinkShape connector)
		{
			ElementLink link = connector.ModelElement as ElementLink;
			NodeShape fromShape = null;
			NodeShape toShape = null;
			if (link != null)
			{
				ReadOnlyCollection<ModelElement> linkedElements = link.LinkedElements;
				// Only links with exactly two linked elements are resolved. Any other count leaves
				// both ends null.
				if (linkedElements.Count == 2)
				{
					Diagram currentDiagram = Diagram;
					foreach (PresentationElement pel in PresentationViewsSubject.GetPresentation(linkedElements[0]))
					{
						NodeShape presentedNode = pel as NodeShape;
						// An element can be presented on several diagrams. Only the first shape
						// that belongs to this diagram is used.
						if (presentedNode != null && presentedNode.Diagram == currentDiagram)
						{
							fromShape = presentedNode;
							break;
						}
					}
					foreach (PresentationElement pel in PresentationViewsSubject.GetPresentation(linkedElements[1]))
					{
						NodeShape presentedNode = pel as NodeShape;
						if (presentedNode != null && presentedNode.Diagram == currentDiagram)
						{
							toShape = presentedNode;
							break;
						}
					}
				}
			}
			return new NodeShape[] { fromShape, toShape };
		}
		#endregion // Diagram
		#region GetSourceShapeForConnector and GetTargetShapeForConnector support
		/// <summary>
		/// The 'from' end is taken from the first linked element, not from Subject1.
		/// </summary>
		private NodeShape GetSourceShapeForGeneralizationConnector(GeneralizationConnector connector)
		{
			// We need to get the 'source' (whatever that means to the user) diagram shape,
			// but Subject1 on the element link may not be the model element that is linked to the
			// 'source' diagram shape. We'll look at the 'linked' elements and ignore the diagram Subject1,
			// using the 'from' diagram shape that is associated with the model element first on the LinkedElements.
			ElementLink link = connector.ModelElement as ElementLink;
			NodeShape fromShape = null;
			if (link != null)
			{
				ReadOnlyCollection<ModelElement> linkedElements = link.LinkedElements;
				if (linkedElements.Count == 2)
				{
					Diagram currentDiagram = Diagram;
					foreach (PresentationElement pel in PresentationViewsSubject.GetPresentation(linkedElements[0]))
					{
						NodeShape presentedNode = pel as NodeShape;
						if (presentedNode != null && presentedNode.Diagram == currentDiagram)
						{
							fromShape = presentedNode;
							break;
						}
					}
				}
			}
			return fromShape;
		}
		/// <summary>
		/// The 'to' end is taken from the second linked element, not from Subject2.
		/// </summary>
		private NodeShape GetTargetShapeForGeneralizationConnector(GeneralizationConnector connector)
		{
			// We need to get the 'target' (whatever that means to the user) diagram shape,
			// but Subject2 on the element link may not be the model element that is linked to the
			// 'target' diagram shape. We'll look at the 'linked' elements and ignore the diagram Subject2,
			// using the 'to' diagram shape that is associated with the model element second on the LinkedElements.
			ElementLink link = connector.ModelElement as ElementLink;
			NodeShape toShape = null;
			if (link != null)
			{
				ReadOnlyCollection<ModelElement> linkedElements = link.LinkedElements;
				if (linkedElements.Count == 2)
				{
					Diagram currentDiagram = Diagram;
					foreach (PresentationElement pel in PresentationViewsSubject.GetPresentation(linkedElements[1]))
					{
						NodeShape presentedNode = pel as NodeShape;
						if (presentedNode != null && presentedNode.Diagram == currentDiagram)
						{
							toShape = presentedNode;
							break;
						}
					}
				}
			}
			return toShape;
		}
		/// <summary>
		/// Override to get source for connectors
		/// </summary>
		protected override ModelElement GetSourceRolePlayerForLinkMappedByConnector(BinaryLinkShape connector)
		{
			if (connector is GeneralizationConnector)
				return GetSourceRolePlayerForLinkMappedByGeneralizationConnector((GeneralizationConnector)connector);
			return base.GetSourceRolePlayerForLinkMappedByConnector(connector);
		}
		/// <summary>
		/// Override to get target for connectors
		/// </summary>
		protected override ModelElement GetTargetRolePlayerForLinkMappedByConnector(BinaryLinkShape connector)
		{
			if (connector is GeneralizationConnector)
				return GetTargetRolePlayerForLinkMappedByGeneralizationConnector((GeneralizationConnector)connector);
			return base.GetTargetRolePlayerForLinkMappedByConnector(connector);
		}
		
		private ModelElement GetSourceRolePlayerForLinkMappedByGeneralizationConnector(GeneralizationConnector instanceOfGeneralizationConnector)
		{
			return base.GetSourceRolePlayerForLinkMappedByConnector((BinaryLinkShape)instanceOfGeneralizationConnector);

		}
		private ModelElement GetTargetRolePlayerForLinkMappedByGeneralizationConnector(GeneralizationConnector instanceOfGeneralizationConnector)
		{
			return base.GetTargetRolePlayerForLinkMappedByConnector((BinaryLinkShape)instanceOfGeneralizationConnector);
		}
		#endregion // GetSourceShapeForConnector and GetTargetShapeForConnector support
		#region CreateChildShape
		/// <summary>
		/// This method is called by the ShapeMap when it needs to create a shape to
		/// represent the model element specified by <paramref name="element"/>.  Override
		/// this function to control which shapes are created for which model elements.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "Generated code.")]
		protected override ShapeElement CreateChildShape(ModelElement element)
		{
			// The type checks run in order and the first match wins. Reordering them matters if
			// any of these model types derive from one another.
			if (element is global::Telerik.Data.Dsl.DomainClass)
			{
				ClassShape retVal = new ClassShape(Partition, new PropertyAssignment[0]);
				// Node shapes start at their default size. Connectors are not sized because their
				// route comes from their ends.
				if (retVal != null) { retVal.Size = retVal.DefaultSize; }
				return retVal;
			}
			if (element is global::Telerik.Data.Dsl.Interface)
			{
				InterfaceShape retVal = new InterfaceShape(Partition, new PropertyAssignment[0]);
				if (retVal != null) { retVal.Size = retVal.DefaultSize; }
				return retVal;
			}
			if (element is global::Telerik.Data.Dsl.Comment)
			{
				CommentBoxShape retVal = new CommentBoxShape(Partition, new PropertyAssignment[0]);
				if (retVal != null) { retVal.Size = retVal.DefaultSize; }
				return retVal;
			}
			if (element is global::Telerik.Data.Dsl.Association)
			{
				AssociationConnector retVal = new AssociationConnector(Partition, new PropertyAssignment[0]);
				return retVal;
			}
			if (element is global::Telerik.Data.Dsl.Implementation)
			{
				ImplementationConnector retVal = new ImplementationConnector(Partition, new PropertyAssignment[0]);
				return retVal;
			}
			// Both comment-reference link types share one connector shape.
			if (element is global::Telerik.Data.Dsl.CommentReferencesMetaClasses)
			{
				CommentConnector retVal = new CommentConnector(Partition, new PropertyAssignment[0]);
				return retVal;
			}
			if (element is global::Telerik.Data.Dsl.CommentReferencesInterfaces)
			{
				CommentConnector retVal = new CommentConnector(Partition, new PropertyAssignment[0]);
				return retVal;
			}
			if (element is global::Telerik.Data.Dsl.Inheritance)
			{
				GeneralizationConnector retVal = new GeneralizationConnector(Partition, new PropertyAssignment[0]);
				return retVal;
			}
			// Elements not matched above get whatever shape the base creates.
			return base.CreateChildShape(element); // Here just in case this class changes.
		}

		#endregion // CreateChildShape
		#region Custom MouseActions
		/// <summary>
		/// <see cref="InitializeShapeFields(IList{ShapeField})"/>
		/// </summary>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			// These are static events, and each += adds another handler. This must run only once,
			// which the static shapeFields cache ensures by building the list a single time.
			ClassShape.DecoratorsInitialized += ClassShapeDecoratorMap.OnDecoratorsInitialized;
			InterfaceShape.DecoratorsInitialized += InterfaceShapeDecoratorMap.OnDecoratorsInitialized;
			CommentBoxShape.DecoratorsInitialized += CommentBoxShapeDecoratorMap.OnDecoratorsInitialized;
			AssociationConnector.DecoratorsInitialized += AssociationConnectorDecoratorMap.OnDecoratorsInitialized;
		}

		private bool changingMouseAction;
		private AssociationToolConnectAction associationToolConnectAction;
		private InheritanceToolConnectAction inheritanceToolConnectAction;
		private CommentsReferenceToolConnectAction commentsReferenceToolConnectAction;

		/// <summary>
		/// Determines whether the selected toolbox item supports the specified
		/// filter string.
		/// </summary>
		/// <param name="activeView">The diagram you are using.</param>
		/// <param name="filter">The filter string.</param>
		/// <returns>true if the selected toolbox item supports the filter string</returns>
		protected virtual bool SelectedToolboxItemSupportsFilterString(DiagramView activeView, string filter)
		{
			// This is virtual so a subclass can change how toolbox filters are matched.
			return activeView.SelectedToolboxItemSupportsFilterString(filter);
		}

		/// <summary>
		/// Overrides <see cref="Diagram.OnViewMouseEnter"/>.
		/// </summary>
		public override void OnViewMouseEnter(DiagramPointEventArgs pointArgs)
		{
			// A null pointArgs is rejected before anything else is read.
			if (pointArgs == null)
				throw new ArgumentNullException("pointArgs");
			DiagramView diagramView = ActiveDiagramView;
			if (diagramView != null)
			{
				MouseAction customMouseAction = null;
				// The filters are tested in this order, and the first one the selected toolbox
				// item supports picks the action. With none, the custom action is cleared.
				if (SelectedToolboxItemSupportsFilterString(diagramView, "AssociationTool.2.0"))
				{
					// Each connect action is created on first use and then reused. The
					// deactivation handler is therefore attached only once.
					if (associationToolConnectAction == null)
					{
						associationToolConnectAction = new AssociationToolConnectAction(this);
						associationToolConnectAction.MouseActionDeactivated += OnConnectActionDeactivated;
					}
					customMouseAction = associationToolConnectAction;
				}
				else if (SelectedToolboxItemSupportsFilterString(diagramView, "InheritanceTool.2.0"))
				{
					if (inheritanceToolConnectAction == null)
					{
						inheritanceToolConnectAction = new InheritanceToolConnectAction(this);
						inheritanceToolConnectAction.MouseActionDeactivated += OnConnectActionDeactivated;
					}
					customMouseAction = inheritanceToolConnectAction;
				}
				else if (SelectedToolboxItemSupportsFilterString(diagramView, "CommentsReferenceTool.2.0"))
				{
					if (commentsReferenceToolConnectAction == null)
					{
						commentsReferenceToolConnectAction = new CommentsReferenceToolConnectAction(this);
						commentsReferenceToolConnectAction.MouseActionDeactivated += OnConnectActionDeactivated;
					}
					customMouseAction = commentsReferenceToolConnectAction;
				}
				else
				{
					customMouseAction = null;
				}

				// The client view is only touched when the action really changes. The flag stays
				// set while the old action is replaced, so its deactivation does not count as
				// using the selected toolbox item.
				if (pointArgs.DiagramClientView.ActiveMouseAction != customMouseAction)
				{
					try
					{
						changingMouseAction = true;
						pointArgs.DiagramClientView.ActiveMouseAction = customMouseAction;
					}
					finally
					{
						// Resetting in finally keeps the flag from sticking at true if the setter
						// throws. A stuck flag would stop every later toolbox reset.
						changingMouseAction = false;
					}
				}
			}
		}

		/// <summary>
		/// Handles the <see cref="System.EventHandler{DiagramEventArgs}"/> event of a any connect actions.
		/// </summary>
		private void OnConnectActionDeactivated(object sender, DiagramEventArgs e)
		{
			// All three connect actions share this handler.
			OnMouseActionDeactivated();
		}

		/// <summary>
		/// Applies the current tool to the toolbox or resets the toolbox.
		/// </summary>
		protected virtual void OnMouseActionDeactivated()
		{
			DiagramView diagramView = ActiveDiagramView;
			// SelectedToolboxItemUsed is only called when a connect action ends by itself, not
			// while OnViewMouseEnter is swapping actions.
			if (diagramView != null && diagramView.Toolbox != null && !changingMouseAction)
				diagramView.Toolbox.SelectedToolboxItemUsed();
		}

		/// <summary>
		/// Releases any unmanaged resources used by the this <see cref="EntityDiagramsDiagramBase"/>, and optionally releases the managed
		/// resources.
		/// </summary>
		/// <param name="disposing"><see langword="true"/> to release both managed
		/// and unmanaged resources; <see langword="false"/> to release only unmanaged
		/// resources.</param>
		protected override void Dispose(bool disposing)
		{
			// base.Dispose runs even if disposing a connect action throws.
			try
			{
				if (disposing)
				{
					if (associationToolConnectAction != null)
					{
						associationToolConnectAction.Dispose();
						// The field is cleared so a second Dispose does not dispose the action
						// again.
						associationToolConnectAction = null;
					}
					if (inheritanceToolConnectAction != null)
					{
						inheritanceToolConnectAction.Dispose();
						inheritanceToolConnectAction = null;
					}
					if (commentsReferenceToolConnectAction != null)
					{
						commentsReferenceToolConnectAction.Dispose();
						commentsReferenceToolConnectAction = null;
					}
					// This does nothing when the events were never subscribed.
					UnsubscribeCompartmentItemsEvents();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		#endregion
		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="EntityDiagramsDiagramBase"/>.
		/// </summary>
		protected EntityDiagramsDiagramBase( global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}
}
