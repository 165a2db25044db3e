using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;

namespace Telerik.Data.Dsl
{
	#region DomainMethodReturnShape
	/// <summary>
	/// ReturnType class.
	/// </summary>
	[CLSCompliant(true)]
	[DomainObjectId("d8bdaa83-f928-4c07-82c4-62d38af33d2b")]
	[DisplayNameResource("Telerik.Data.Dsl.DomainMethodReturnShape.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.DomainMethodReturnShape.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[TypeDescriptionProvider(typeof(DomainMethodReturnShapeTypeDescriptionProvider))]
	public class DomainMethodReturnShape : DomainType
	{
		/// <summary>
		/// This field holds the stored value, but every change should go through
		/// DomainMethodTypePropertyHandler so the store can record it and raise change events;
		/// writing the field directly skips both.
		/// </summary>
		private DomainFunctionType domainMethodTypePropertyStorage;

		#region Constructor, domain class Id
		/// <summary>
		/// DomainMethodReturnShape domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xd8bdaa83, 0xf928, 0x4c07, 0x82, 0xc4, 0x62, 0xd3, 0x8a, 0xf3, 0x3d, 0x2b);
		/// <summary>
		/// Initializes a new instance of the <see cref="DomainMethodReturnShape"/> class.
		/// </summary>
		/// <param name="store">Store in which DomainMethodReturnShape instance is to be created.</param>
		/// <param name="propertyAssignments">Optional list of attribute assignments for the new element.</param>
		public DomainMethodReturnShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(DomainMethodReturnShape.DomainClassId) : null, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="DomainMethodReturnShape"/> class.
		/// </summary>
		/// <param name="partition">Partition where DomainMethodReturnShape instance is to be created.</param>
		/// <param name="propertyAssignments">Optional list of attribute assignments for the new element.</param>
		public DomainMethodReturnShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		
		#region Custom domain property: DomainMethodType
		/// <summary>
		/// DomainProperty DomainMethodType domain property id.
		/// </summary>
		public static readonly global::System.Guid DomainMethodTypeDomainPropertyId = new global::System.Guid(0x03a117d3, 0x9642, 0x431d, 0x8b, 0x0e, 0x23, 0xd1, 0x38, 0x2a, 0x59, 0xee);

		/// <summary>
		/// Gets or sets the DomainMethodType property value. <see cref="DomainFunctionType"/>
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainMethodReturnShape/DomainMethodType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainMethodReturnShape/DomainMethodType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("03a117d3-9642-431d-8b0e-23d1382a59ee")]
		[ReadOnly(true)]
		public DomainFunctionType DomainMethodType
		{
			[DebuggerStepThrough]
			get
			{
				return this.domainMethodTypePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// The setter goes through the shared handler rather than assigning the field, so
				// the store sees the change, can undo it, and notifies anyone who listens.
				global::Telerik.Data.Dsl.DomainMethodReturnShape.DomainMethodTypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// There is one handler per domain property, reached through the static Instance; the
		/// private constructor keeps it from being created anywhere else.
		/// </summary>
		internal sealed class DomainMethodTypePropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainMethodReturnShape, global::Telerik.Data.Dsl.DomainFunctionType>
		{
			private DomainMethodTypePropertyHandler()
				: base()
			{
			}
			/// <summary>
			/// DomainProperty DomainMethodType domain property id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					// This id must match DomainMethodTypeDomainPropertyId, because the store uses
					// it to tie change notifications to this property.
					return DomainMethodTypeDomainPropertyId;
				}
			}
			public sealed override global::Telerik.Data.Dsl.DomainFunctionType GetValue(global::Telerik.Data.Dsl.DomainMethodReturnShape element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.domainMethodTypePropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.DomainMethodReturnShape element, global::Telerik.Data.Dsl.DomainFunctionType newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::Telerik.Data.Dsl.DomainFunctionType oldValue = this.GetValue(element);
				// When the new value equals the current one, the handler returns early and raises
				// no ValueChanging or ValueChanged event.
				if (newValue != oldValue)
				{
					// Changing comes before the assignment and Changed after it, so listeners see
					// the old value first and the new value last; changing this order would break
					// that contract.
					this.ValueChanging(element, oldValue, newValue);
					element.domainMethodTypePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Static accessor for this property handler.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainMethodReturnShape.DomainMethodTypePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainMethodReturnShape.DomainMethodTypePropertyHandler();
		}
		#endregion
		#region Role DomainMethods: ReturnShape/DomainMethod
		/// <summary>
		/// Get the value of the DomainMethods role.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod> DomainMethods
		{
			[DebuggerStepThrough]
			get
			{
				// The lookup is keyed by the return-shape side of
				// DomainMethodReferencesDomainMethodReturnShape, which gives every DomainMethod
				// that points to this shape; the collection can be empty.
				return this.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod>, global::Telerik.Data.Dsl.DomainMethod>(global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DomainMethodReturnShapeDomainRoleId);
			}
		}
		#endregion
	
	}
	#endregion
}
