namespace Telerik.Data.Dsl
{
	#region InterfaceShape
	/// <summary>
	/// InterfaceShape
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class InterfaceShape : InterfaceShapeBase
	{
		#region Constants
		/// <summary>
		/// The name of this compartment
		/// </summary>
		public static readonly string PropertiesCompartmentName = "PropertiesCompartment";
		#endregion
		#region Constructor
		/// <summary>
		/// InterfaceShape domain class constructor.
		/// </summary>
		/// <param name="store">containing store.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public InterfaceShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		/// <summary>
		/// InterfaceShape domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where new element should be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public InterfaceShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Shape Core
		#region Style Set Resources

		/// <summary>
		/// Both icons are built once and shared by every InterfaceShape.
		/// </summary>
		private static global::System.Drawing.Bitmap propertyBitmapTransparent = null;
		private static global::System.Drawing.Bitmap propertyKeyBitmapTransparent = null;
        private static global::System.Drawing.Color TransparentColor = global::System.Drawing.Color.White;
		#endregion
		#region Compartment Support

		/// <summary>
		/// Indicates the standard shape outline for this shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get
			{
				// This replaces the rounded rectangle set in InterfaceShapeBase.
				return Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.Rectangle;
			}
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
		/// Override to add custom image getters
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings( System.Type melType )
		{
			// The base returns mappings held in its static cache, so assigning ImageGetter changes
			// the shared mapping and is redone on every call. The delegate is bound to whichever
			// shape called last. PropertyDisplayImageGetter uses only static state, so its result
			// does not depend on which shape that was.
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] mappings = base.GetCompartmentMappings(melType);

			// The base class should have generated ElementListCompartmentMappings. We want to pop in our own image getters.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping mapping in mappings)
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping listMapping = mapping as global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping;
				// The id is matched ignoring case.
				if ((listMapping != null) && listMapping.CompartmentId.Equals(PropertiesCompartmentName, global::System.StringComparison.OrdinalIgnoreCase))
				{
					// Provide our own custom image getter supplier
					listMapping.ImageGetter = new Microsoft.VisualStudio.Modeling.Diagrams.DisplayImageGetter(PropertyDisplayImageGetter);
				}
			}
			return mappings;
		}
		private global::System.Drawing.Image PropertyDisplayImageGetter(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::Telerik.Data.Dsl.Property prop = element as global::Telerik.Data.Dsl.Property;
			// The element must be a Property: anything else gives null here and throws on
			// Identity. Identity properties get the key icon.
			if (prop.Identity)
             {
 				return GetIdentityIcon();
             }
             else
             {
				return GetPropertyIcon();
            }
		}
		private global::System.Drawing.Bitmap GetIdentityIcon()
		{
			if (propertyKeyBitmapTransparent == null)
			{
				global::System.Drawing.Bitmap propertyKeyBitmap = global::Telerik.Data.Dsl.Properties.Resources.IdentityProperty; 
				// Every pure white pixel becomes transparent, including any white inside the icon.
				propertyKeyBitmap.MakeTransparent(TransparentColor);
				propertyKeyBitmapTransparent = propertyKeyBitmap;
			}
			return (propertyKeyBitmapTransparent);
		}
		private global::System.Drawing.Bitmap GetPropertyIcon()
		{
			if (propertyBitmapTransparent == null)
			{
				global::System.Drawing.Bitmap propertyBitmap = global::Telerik.Data.Dsl.Properties.Resources.AttributeTool; 
				propertyBitmap.MakeTransparent(TransparentColor);
				propertyBitmapTransparent = propertyBitmap;
			}
			return (propertyBitmapTransparent);
		}
		#endregion
		#region User Gesture Processing
		/// <summary>
		/// Process a KeyUp event
		/// </summary>
		public override void OnKeyUp(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramKeyEventArgs e)
		{
			base.OnKeyUp(e);
			// Base key handling runs before the member reordering.
			global::Telerik.Data.Dsl.SortingAndFilteringHelper.ProccessCompartmentShapeMemberReordering(this, e);
		}
		#endregion
		#region Compartment Accessor
		/// <summary>
		/// Accessor to get PropertiesCompartment
		/// </summary>
		public global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartment PropertiesCompartment
		{
			get
			{
				// This returns null if no compartment has that id or it is not an element list.
				return FindCompartment(PropertiesCompartmentName) as global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartment;
			}
		}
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
		#endregion
		#region Model Element accessor
		/// <summary>
		/// The ModelElement this shape portrays, typed as an instance of Interface
		/// </summary>
		public global::Telerik.Data.Dsl.Interface TypedModelElement
		{
			get
			{
				// This returns null when the shape's element is not an Interface.
				return this.ModelElement as global::Telerik.Data.Dsl.Interface;
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
