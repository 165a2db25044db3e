/*
 * Customizes the diagram shape that shows a DomainClass: a rectangle with no outline or gradient,
 * a tooltip, a fixed luminosity while highlighted, and an icon beside each item in three list
 * compartments. GetCompartmentMappings attaches image getters to those compartments by id. The
 * getters choose an icon from the element's kind and its Identity flag. Each bitmap is loaded once
 * into a static field that all instances share. InitializeDecorators places the name text between
 * the class image and the expand/collapse button, UpdatePresentation switches a background colour
 * override on or off, and key-up events go to a member-reordering helper after base handling.
 */
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using Telerik.Data.Dsl.Properties;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// DomainClass is represented on a Diagram by this shape type
	/// </summary>
	[CLSCompliant(true)]
	public class ClassShape : ClassShapeBase
	{
		/// <summary>
		/// Compartment ids are matched ignoring case, and mappings that are not element lists or
		/// have other ids come back unchanged. The properties compartment gets
		/// PropertyDisplayImageGetter, while the implementations and navigation compartments share
		/// ExtendedPropertyDisplayImageGetter, since they can hold more than one element kind.
		/// </summary>
		protected override CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			CompartmentMapping[] compartmentMappings = base.GetCompartmentMappings(melType);

			foreach (CompartmentMapping mapping in compartmentMappings)
			{
				ElementListCompartmentMapping elementListMapping = mapping as ElementListCompartmentMapping;
				if (elementListMapping != null)
				{
					if (elementListMapping.CompartmentId.Equals(ClassShape.PropertiesCompartmentName, StringComparison.OrdinalIgnoreCase))
					{
						elementListMapping.ImageGetter = PropertyDisplayImageGetter;
					}
					else if (elementListMapping.CompartmentId.Equals(ClassShape.ImplementationsComapartmentName, StringComparison.OrdinalIgnoreCase) ||
						elementListMapping.CompartmentId.Equals(ClassShape.NavigationCompartmentName, StringComparison.OrdinalIgnoreCase))
					{
						elementListMapping.ImageGetter = ExtendedPropertyDisplayImageGetter;
					}
				}
			}

			return compartmentMappings;
		}

		/// <summary>
		/// The shape of the ClassShape is rectangular 
		/// </summary>
		public override ShapeGeometry ShapeGeometry
		{
			get { return ShapeGeometries.Rectangle; }
		}


		/// <summary>
		/// Don't draw outline
		/// </summary>
		public override bool HasOutline
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// No gradient
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Change shape luminosity when it is highlighted
		/// </summary>
		protected override int ModifyLuminosity(int currentLuminosity, DiagramClientView view)
		{
			// The shape counts as highlighted when a DiagramItem wrapping it is in the view's
			// highlighted set. In that case the incoming luminosity is ignored and 126 is used, so
			// an input of 200 and an input of 40 both become 126.
			if (!view.HighlightedShapes.Contains(new DiagramItem(this)))
			{
				return currentLuminosity;
			}

			return 126;
		}

		/// <summary>
		/// Returns the proper icon for each property depending on it's properties
		/// <param>element</param>
		/// </summary>
		private Image PropertyDisplayImageGetter(ModelElement element)
		{
			// An identity property gets the key icon, and every other property gets the plain
			// property icon.
			Property prop = element as Property;

			if (prop.Identity)
			{
				return GetIdentityIcon();
			}
			else
			{
				return GetPropertyIcon();
			}
		}

		/// <summary>
		/// Kinds are tested in order: a Property gets the key or plain icon by its Identity flag, a
		/// NavigationalProperty gets the navigation icon, and an ImplementedProperty reuses the
		/// plain icon. Any other element gets null, which means no icon.
		/// </summary>
		private Image ExtendedPropertyDisplayImageGetter(ModelElement element)
		{
			Property prop = element as Property;

			if (prop != null)
			{
				if (prop.Identity)
				{
					return GetIdentityIcon();
				}
				else
				{
					return GetPropertyIcon();
				}
			}
			else if (element is NavigationalProperty)
			{
				return GetNavigationalPropertyIcon();
			}
			else if (element is ImplementedProperty)
			{
				return GetPropertyIcon();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// These cached bitmaps stay null until first requested and are then shared by every
		/// ClassShape instance.
		/// </summary>
		private static Bitmap propertyBitmapTransparent = null;
		/// <summary>
		/// Pixels of this colour are turned transparent when each icon is first loaded.
		/// </summary>
		private static Color TransparentColor = Color.White;

		private static Bitmap propertyKeyBitmapTransparent = null;

		private static Bitmap propertyNavigableBitmapTransparent = null;

		private Bitmap GetIdentityIcon()
		{
			// On the first call the resource bitmap is fetched, its white pixels are made
			// transparent, and the result is cached. Later calls return that same cached Bitmap
			// object.
			if (propertyKeyBitmapTransparent == null)
			{
				Bitmap propertyKeyBitmap = Resources.IdentityProperty;
				propertyKeyBitmap.MakeTransparent(TransparentColor);
				propertyKeyBitmapTransparent = propertyKeyBitmap;
			}

			return propertyKeyBitmapTransparent;
		}

		private Bitmap GetNavigationalPropertyIcon()
		{
			if (propertyNavigableBitmapTransparent == null)
			{
				Bitmap propertyNavigableBitmap = Resources.AttributeTool_2;
				propertyNavigableBitmap.MakeTransparent(TransparentColor);
				propertyNavigableBitmapTransparent = propertyNavigableBitmap;
			}

			return propertyNavigableBitmapTransparent;
		}

		private Bitmap GetPropertyIcon()
		{
			if (propertyBitmapTransparent == null)
			{
				Bitmap propertyBitmap = Resources.AttributeTool;
				propertyBitmap.MakeTransparent(TransparentColor);
				propertyBitmapTransparent = propertyBitmap;
			}

			return propertyBitmapTransparent;
		}

		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);

			// The name field is anchored on the left to the right edge of the ClassImage field and
			// on the right to the left edge of the ExpandCollapse field, with an offset of 0.03 on
			// each side, so the name text fills the space between them.
			TextField nameField = ShapeElement.FindShapeField(shapeFields, "Name") as TextField;

			ShapeField icond = ShapeElement.FindShapeField(shapeFields, "ClassImage");

			nameField.AnchoringBehavior.SetLeftAnchor(icond, AnchoringBehavior.Edge.Right, 0.03);

			ShapeField expandCollapseField = ShapeElement.FindShapeField(shapeFields, "ExpandCollapse");

			nameField.AnchoringBehavior.SetRightAnchor(expandCollapseField, AnchoringBehavior.Edge.Left, 0.03);
		}

		/// <summary>
		/// These ids are used both in GetCompartmentMappings, where case is ignored, and by the
		/// compartment accessors through FindCompartment.
		/// </summary>
		public static readonly string PropertiesCompartmentName = "AttributesCompartment";
		public static readonly string ImplementationsComapartmentName = "ImplementationsCompartment";
        public static readonly string NavigationCompartmentName = "NavigationCompartment";

		#region Extended code
		public override bool HasToolTip
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the properties compartment
		/// </summary>
		public ElementListCompartment PropertiesCompartment
		{
			get
			{
				// The as-cast yields null when the compartment is missing or is not an element
				// list compartment.
				return FindCompartment(PropertiesCompartmentName) as ElementListCompartment;
			}
		}

		/// <summary>
		/// Returns the implementations compartment
		/// </summary>
		public ElementListCompartment ImplementationsCompartment
		{
			get
			{
				return FindCompartment(ImplementationsComapartmentName) as ElementListCompartment;
			}
		}

		/// <summary>
		/// Returns the navigation compartment
		/// </summary>
		public ElementListCompartment NavigationCompartment
		{
			get
			{
				return FindCompartment(NavigationCompartmentName) as ElementListCompartment;
			}
		}

		#endregion Extended code

		public DomainClass TypedModelElement
		{
			get
			{
				// This is null when the shape's model element is not a DomainClass.
				return this.ModelElement as DomainClass;
			}
		}

		/// <summary>
		/// Constructor for use when creating a new element for a store.
		/// </summary>
		/// <param name="store">Store where the shape is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and values for initialization.</param>
		public ClassShape(Store store, params PropertyAssignment[] propertyAssignments) 
			: this((store != null ? store.DefaultPartitionForClass(ClassShapeBase.DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor for use when creating a new element for a partition.
		/// </summary>
		/// <param name="partition">Partition where the shape is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and values for initialization.</param>
		public ClassShape(Partition partition, params PropertyAssignment[] propertyAssignments) 
			: base(partition, propertyAssignments) 
		{
		}
		/// <summary>
		/// When the flag is true, the existing overridden background brush settings are reused, or
		/// new ones are created, then set to CadetBlue and applied as an override. When it is
		/// false, the override is cleared, so the style's own background returns. Invalidate then
		/// repaints the shape.
		/// </summary>
		internal void UpdatePresentation(bool @override)
		{
			StyleSet presentation = this.StyleSet;
			BrushSettings bs = presentation.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground);
			if (bs == null)
			{
				bs = new BrushSettings();
			}

			if (@override)
			{
				bs.Color = Color.FromKnownColor(KnownColor.CadetBlue);
				presentation.OverrideBrush(DiagramBrushes.ShapeBackground, bs);
			}
			else
			{
				presentation.ClearBrushOverride(DiagramBrushes.ShapeBackground);
			}

			this.Invalidate();
		}

        public override void OnKeyUp(DiagramKeyEventArgs e)
        {
            base.OnKeyUp(e);

            // The base key handling runs first, and then the helper receives this shape and the
            // key event so it can reorder compartment members.
            SortingAndFilteringHelper.ProccessCompartmentShapeMemberReordering(this, e);
            
        }
	}
}
