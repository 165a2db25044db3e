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
	using System.Diagnostics.CodeAnalysis;
	
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	#endregion
	
	/// <summary>
	/// This class represents 'CommentConnectorBase'. Do NOT add new members into this class; instead add them to its derived class ('CommentConnector').
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[DescriptionResource("Telerik.Data.Dsl.CommentConnector.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Telerik.Data.Dsl.CommentConnector.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("c7051f08-3285-418c-8015-0e81f50c5d74")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[CLSCompliant(true)]
	public abstract class CommentConnectorBase : BinaryLinkShape
	{
		#region Constructor
	
		/// <summary>
		/// CommentConnectorBase domain class Id.
		/// </summary>
		public new static readonly Guid DomainClassId = new Guid(0xc7051f08,0x3285,0x418c,0x80,0x15,0x0e,0x81,0xf5,0x0c,0x5d,0x74);

		/// <summary>
		/// CommentConnectorBase constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the newly created element.</param>
		protected CommentConnectorBase(Partition partition, PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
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
			// The style set is static to this base class and is created once on first request,
			// then shared by every comment connector.
			get
			{
				// This is never reset, so the first style set built stays in use for all later
				// instances.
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
			// The shape field list is built once and shared across all instances of the class.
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
		/// This is a static event, raised only when the shared decorator list is first built, not
		/// for each connector.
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
				// The first instance to read this property builds the list and is passed as the
				// sender to the event handlers.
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
		public static Decorator FindCommentConnectorDecorator(string decoratorName)
		{
		    // This returns null before any instance has read Decorators, because the list is
		    // filled only there.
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
			// The base resources are applied first, then the line, decorator pen and decorator
			// brush are overridden.
			base.InitializeResources(classStyleSet);
			PenSettings pseForeColor = new PenSettings();
			// An opaque gray with equal red, green and blue values of 99 is used for both the pens
			// and the brush.
			pseForeColor.Color = System.Drawing.Color.FromArgb(255, 99, 99, 99);
			classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, pseForeColor);
			// The width and dot style are assigned after the decorator pen override is registered,
			// and the same settings object then defines the connection line.
			pseForeColor.Width = (float)(0.01);
			pseForeColor.DashStyle = DashStyle.Dot;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, pseForeColor);
			BrushSettings bsFillColor = new BrushSettings();
			bsFillColor.Color = System.Drawing.Color.FromArgb(255, 99, 99, 99);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, bsFillColor);
		}


		#endregion

		#region Routing Style Methods

		/// <summary>
		/// Sets the default routing style for shape instances that are created.
		/// </summary>
		[SuppressMessage("Microsoft.Interoperability", "CA1404:CallGetLastErrorImmediatelyAfterPInvoke")]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		[CLSCompliant(false)]
		protected override GraphObject.VGRoutingStyle DefaultRoutingStyle
        {
            // Comment links are drawn as straight lines rather than routed around shapes.
            get {return GraphObject.VGRoutingStyle.VGRouteStraight;}
        } 
		#endregion
	}

	/// <summary>
	/// Members belong in this class, as the base class summary requires. Both constructors create
	/// instances in the partition chosen by the base class domain Id.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[CLSCompliant(true)]
	public class CommentConnector : CommentConnectorBase
	{
		#region Constructor

		/// <summary>
		/// CommentConnector constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the newly created element.</param>
		public CommentConnector(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(CommentConnectorBase.DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// CommentConnector constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the newly created element.</param>
		public CommentConnector(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
	}
}
