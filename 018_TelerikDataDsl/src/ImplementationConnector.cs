namespace Telerik.Data.Dsl
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.Diagnostics;
	
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	#endregion
	
	/// <summary>
	/// This class represents 'ImplementationConnector'.
	/// </summary>
	[DescriptionResource("Telerik.Data.Dsl.ImplementationConnector.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Telerik.Data.Dsl.ImplementationConnector.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[DomainObjectId("b81aa2ab-4294-4411-8167-ad7e6739b1dd")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	public class ImplementationConnector : BinaryLinkShape
	{
		#region Constructor
	
		/// <summary>
		/// ImplementationConnector domain class Id.
		/// </summary>
		public new static readonly Guid DomainClassId = new Guid(0xb81aa2ab,0x4294,0x4411,0x81,0x67,0xad,0x7e,0x67,0x39,0xb1,0xdd);

		/// <summary>
		/// ImplementationConnector constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the newly created element.</param>
		public ImplementationConnector(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(ImplementationConnector.DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// ImplementationConnector constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the newly created element.</param>
		public ImplementationConnector(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
		
		#region DefaultStyleSet Members


		/// <summary>
		/// The StyleSet that is associated with this shape class.
		/// </summary>
		private static StyleSet classStyleSet;

		/// <summary>
		/// Returns the StyleSet for this DomainClass, the first time a request is made a new StyleSet is
		/// created using the settings (if any) in the .dsl file. 
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			// All instances share one style set, created on the first request and then reused for
			// every connector of this class.
			get
			{
				// The cache is filled on first use and never reset, so later changes to the
				// resource settings affect no new instances.
				if (classStyleSet == null)
				{
        			classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion

		#region DefaultShapeFields Members

		/// <summary>
		/// The list that contains the <see cref="ShapeField"/> that represents the 
		/// fields of this shape.
		/// </summary>
		private static IList<ShapeField> shapeFields;

		/// <summary>
		/// Return the <see cref="ShapeField"/> objects that represents the displayed fields  
		/// for this shape. Override this property and return customized list of obejcts.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			// The field list is static and built once, so every connector of this class uses the
			// same list.
			get
			{
				if (shapeFields == null)
				{
					shapeFields = CreateShapeFields();
				}
				return shapeFields;
			}
		}

		#endregion

		#region Decorator Members

		/// <summary>
		/// This is a static event, so a handler added here hears about the one-time decorator
		/// initialization of the class, not about each instance.
		/// </summary>
		private static EventHandler decoratorsInitialized;
		/// <summary>
		/// Event that fires after all decorators have been initialized.
		/// </summary>
		public static event EventHandler DecoratorsInitialized
		{
			add { decoratorsInitialized += value; }
			remove { decoratorsInitialized -= value; }
		}

		/// <summary>
		/// Override the Decorators property to add custom decorators to this shape.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			[DebuggerStepThrough]
			get
			{
				// Decorators are built once for the whole class. The event fires only on that
				// first build, with the first instance that asked as the sender.
				if (decorators == null)
				{
					decorators = CreateDecorators();
					if(decoratorsInitialized != null)
					{
						decoratorsInitialized(this, EventArgs.Empty);
					}
				}

				return decorators;
			}
		}
		/// <summary>
		/// Searches the list of decorators for the named decorator.
		/// This method only searches the immediate level and does not search children. Returns null if not found.
		/// The name is case sensitive.
		/// </summary>
		/// <param name="decoratorName">The name of the decorator to find.</param>
		/// <returns>Decorator</returns>
		public static Decorator FindImplementationConnectorDecorator(string decoratorName)
		{
		    // This returns null until some instance has read Decorators, because the static list
		    // is filled only by that getter.
		    if (decorators == null)
		        return null;
		        
			return ShapeElement.FindDecorator(decorators, decoratorName);
		}


		/// <summary>
		/// Used for tracking which decorators exist.
		/// </summary>
		private static IList<Decorator> decorators;


		#endregion

		#region InitializeShape methods

		/// <summary>
		/// Initialize the resources for this shape.
		/// </summary>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			// The base resources are set first, and the overrides below then replace the connector
			// pens and brush.
			base.InitializeResources(classStyleSet);
			PenSettings pseForeColor = new PenSettings();
			pseForeColor.Color = System.Drawing.Color.FromKnownColor(KnownColor.Gray);
			classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, pseForeColor);
			// The same pen settings object carries the gray color to both pens. The decorator pen
			// override is registered before the width and dash are assigned.
			pseForeColor.Width = (float)(0.01);
			pseForeColor.DashStyle = DashStyle.Dash;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, pseForeColor);
			// The fill brush uses the same gray, so the arrow head matches its outline.
			BrushSettings bsFillColor = new BrushSettings();
			bsFillColor.Color = System.Drawing.Color.FromKnownColor(KnownColor.Gray);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, bsFillColor);
		}

		/// <summary>
		/// InitializeInstanceResources is called to perform any per-instance initializations.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			// A hollow arrow of 0.1 by 0.1 is placed at one end and no decorator at the other, so
			// the connector has a single arrow head.
			SetDecorators(LinkDecorator.DecoratorHollowArrow, new SizeD(0.1, 0.1), null, new SizeD(0.1, 0.1), false);
			}
		#endregion
	}
}
