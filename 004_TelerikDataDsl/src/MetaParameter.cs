/*
 * MetaParameter models one parameter of an operation as a store element. It has two domain
 * properties, a direction and a default-value string, and a link back to its owning OperationBase
 * through the OperationHasParameters relationship. Reads of each property return the private
 * backing field directly. Writes go through a nested singleton handler that compares old and new
 * values and brackets the field write with the base handler's ValueChanging and ValueChanged
 * calls. The static ids bind the class and each property to the identifiers the store looks up,
 * and OperationBase checks the class id when deciding whether an element can be merged onto an
 * operation.
 */
namespace Telerik.Data.Dsl
{
	/// <summary>
	/// ModelElement MetaParameter
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("fdecc2fe-3580-479b-9279-dbfa07b6c0ff")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.MetaParameter.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.MetaParameter.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	public class MetaParameter : DomainElement
	{
		/// <summary>
		/// Backing field for Direction; only DirectionPropertyHandler.SetValue writes it, so every
		/// change passes through the handler's change hooks.
		/// </summary>
		private    global::Telerik.Data.Dsl.ParameterDirection directionPropertyStorage;
		/// <summary>
		/// Backing field for DefaultValue, starting as an empty string; like Direction, it is only
		/// written by its handler.
		/// </summary>
		private    string defaultValuePropertyStorage = string.Empty;
		#region Constructor
		/// <summary>
		/// Creates new instance of MetaParameter.
		/// Required by serialization.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has
		/// been created. Note that initial property values must be specified for properties on the MetaParameter
		/// class and all base classes which do not specify a default value. These values are set before the
		/// MetaParameter constructors are run.</param>
		public MetaParameter(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Creates new instance of MetaParameter in the given partition.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.</param>
		public MetaParameter(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain Properties
		
		/// <summary>
		/// Parameter direction
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.MetaParameter/Direction.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("5c39604d-d243-40b5-8c68-1983f1eea0b0")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.MetaParameter/Direction.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.MetaParameter/Direction.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue(global::Telerik.Data.Dsl.ParameterDirection.In)]
		public global::Telerik.Data.Dsl.ParameterDirection Direction
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the field directly without going through the handler, so a read raises no
				// notifications.
				return this.directionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes are routed through the shared handler rather than assigned to the field,
				// so an unchanged value is ignored and a changed one is reported through
				// ValueChanging and ValueChanged.
				global::Telerik.Data.Dsl.MetaParameter.DirectionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("294ae23e-07a8-4f2b-a8f0-9d90b83742f6")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.MetaParameter/DefaultValue.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.MetaParameter/DefaultValue.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.MetaParameter/DefaultValue.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public string DefaultValue
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the stored text; a new element yields an empty string here until a value
				// is set.
				return this.defaultValuePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Same path as Direction: the handler skips the write when the new string equals
				// the current one.
				global::Telerik.Data.Dsl.MetaParameter.DefaultValuePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Domain Role Accessors
		/// <summary>
		/// Gets or sets the counterpart linked element for role 'operation'
		/// </summary>
		/// <value>This relationship has a PropertyDescriptor.</value>
		public virtual global::Telerik.Data.Dsl.OperationBase Operation
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Follows the OperationHasParameters link from this element's parameter role; the
				// 'as' cast yields null when no OperationBase is linked.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, OperationHasParameters.ParameterDomainRoleId) as global::Telerik.Data.Dsl.OperationBase;
			}
			// Sets the link on the parameter role, so the parameter is attached to the given
			// operation through the same relationship that OperationBase.Parameters enumerates.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The model is already set up for in place link changes to roles other than the element's roles.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, OperationHasParameters.ParameterDomainRoleId, value);
			}
		}
		#endregion
		#region Private member fields
		/// <summary>
		/// Used by the store constructor to pick the default partition, and by
		/// OperationBase.CanMerge to recognise parameters and their subclasses during a merge.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid("fdecc2fe-3580-479b-9279-dbfa07b6c0ff");
		/// <summary>
		/// Property ids; each handler's DomainPropertyId returns one of these so the store can
		/// match the handler to its property.
		/// </summary>
		public static readonly global::System.Guid DirectionDomainPropertyId = new global::System.Guid("5c39604d-d243-40b5-8c68-1983f1eea0b0");
		public static readonly global::System.Guid DefaultValueDomainPropertyId = new global::System.Guid("294ae23e-07a8-4f2b-a8f0-9d90b83742f6");
		#endregion
		#region DomainPropertyHandler metadata
		/// <summary>
		/// Handler shared by every MetaParameter for Direction; the private constructor and the
		/// static Instance keep it to one object, and it holds no per-element state.
		/// </summary>
		internal sealed class DirectionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.MetaParameter, global::Telerik.Data.Dsl.ParameterDirection>
		{
			private DirectionPropertyHandler()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.MetaParameter.DirectionDomainPropertyId; }
			}
			/// <summary>
			/// Throws ArgumentNullException on a null element, otherwise returns the raw field.
			/// </summary>
			public sealed override global::Telerik.Data.Dsl.ParameterDirection GetValue(global::Telerik.Data.Dsl.MetaParameter element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.directionPropertyStorage;
			}
			/// <summary>
			/// On a difference it calls ValueChanging, writes the field, then calls ValueChanged,
			/// so the first hook runs before the write and the second after it, both with the old
			/// and new values.
			/// </summary>
			public sealed override void SetValue(global::Telerik.Data.Dsl.MetaParameter element, global::Telerik.Data.Dsl.ParameterDirection newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::Telerik.Data.Dsl.ParameterDirection oldValue = this.GetValue(element);
				// Setting the same direction again is a no-op: neither hook runs and the field is
				// untouched.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.directionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly global::Telerik.Data.Dsl.MetaParameter.DirectionPropertyHandler Instance = new global::Telerik.Data.Dsl.MetaParameter.DirectionPropertyHandler();
		}
		/// <summary>
		/// Handler for DefaultValue, built the same way as DirectionPropertyHandler but over a
		/// string.
		/// </summary>
		internal sealed class DefaultValuePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.MetaParameter, global::System.String>
		{
			private DefaultValuePropertyHandler()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.MetaParameter.DefaultValueDomainPropertyId; }
			}
			public sealed override global::System.String GetValue(global::Telerik.Data.Dsl.MetaParameter element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.defaultValuePropertyStorage;
			}
			public sealed override void SetValue(global::Telerik.Data.Dsl.MetaParameter element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::System.String oldValue = this.GetValue(element);
				// String != compares contents, so assigning an equal string from a different
				// instance does nothing, while going from an empty string to null counts as a
				// change and fires both hooks.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.defaultValuePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly global::Telerik.Data.Dsl.MetaParameter.DefaultValuePropertyHandler Instance = new global::Telerik.Data.Dsl.MetaParameter.DefaultValuePropertyHandler();
		}
		#endregion
	}
}
