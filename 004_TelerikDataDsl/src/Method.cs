namespace Telerik.Data.Dsl
{
	/// <summary>
	/// ModelElement Method
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("070bc46c-ddc2-4e7c-a9c7-2db23aa263e5")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Method.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Method.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	public class Method : OperationBase
	{
		#region Constructor
		/// <summary>
		/// Creates new instance of Method.
		/// Required by serialization.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has
		/// been created. Note that initial property values must be specified for properties on the Method class
		/// and all base classes which do not specify a default value. These values are set before the Method
		/// constructors are run.</param>
		public Method(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Creates new instance of Method in the given partition.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.</param>
		public Method(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain Role Accessors
		/// <summary>
		/// Gets or sets the counterpart linked element for role 'domainType'
		/// </summary>
		/// <value>This relationship has a PropertyDescriptor.</value>
		public virtual global::Telerik.Data.Dsl.DomainType DomainType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Null when the method is not owned by a type through DomainTypeHasMethods, or
				// when the linked element is not a DomainType.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, DomainTypeHasMethods.MethodDomainRoleId) as global::Telerik.Data.Dsl.DomainType;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The model is already set up for in place link changes to roles other than the element's roles.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, DomainTypeHasMethods.MethodDomainRoleId, value);
			}
		}
		#endregion
		#region Private member fields
		/// <summary>
		/// Hides OperationBase.DomainClassId, so the store constructor above picks the partition
		/// for Method and not for the base class.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid("070bc46c-ddc2-4e7c-a9c7-2db23aa263e5");
		#endregion
	}
}
