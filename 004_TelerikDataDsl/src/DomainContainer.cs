namespace Telerik.Data.Dsl
{
	/// <summary>
	/// ModelElement DomainContainer
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainContainer.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("c52ed849-0621-4493-b7db-22909d43be26")]
	[global::System.ComponentModel.TypeDescriptionProvider(typeof(global::Telerik.Data.Dsl.DomainContainerTypeDescriptionProvider))]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainContainer.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	public sealed class DomainContainer : DomainType
	{
		#region Constructor
		/// <summary>
		/// Creates new instance of DomainContainer.
		/// Required by serialization.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has
		/// been created. Note that initial property values must be specified for properties on the DomainContainer
		/// class and all base classes which do not specify a default value. These values are set before the
		/// DomainContainer constructors are run.</param>
		public DomainContainer(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Creates new instance of DomainContainer in the given partition.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.</param>
		public DomainContainer(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain Properties
		#endregion
		#region Domain Role Accessors
		/// <summary>
		/// Gets the collection of counterpart linked elements for role 'properties'
		/// </summary>
		/// <value>This relationship has a PropertyDescriptor.</value>
		public global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.EntitySetProperty> EntitySets
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Live view of the links in which this container holds the DomainContainer role.
				// Changing it edits the links, which needs a store transaction.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.EntitySetProperty>, global::Telerik.Data.Dsl.EntitySetProperty>(MetadataContainerHasProperties.DomainContainerDomainRoleId);
			}
		}
		#endregion
		#region Private member fields
		/// <summary>
		/// Must match the class's DomainObjectId. The store constructor uses it to choose the
		/// default partition.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid("c52ed849-0621-4493-b7db-22909d43be26");
		#endregion
	}
}
