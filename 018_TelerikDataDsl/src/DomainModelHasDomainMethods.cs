/*
 * Defines the embedding link through which a DomainModel owns its DomainMethods in the modeling
 * store. IsEmbedding marks the DomainModel as parent and each DomainMethod as child. All
 * constructors end in the ElementLink base constructor and differ only in how the partition is
 * chosen and whether property values are supplied. The Guid fields name the relationship and its
 * two roles for the role accessors in the partial class.
 */
namespace Telerik.Data.Dsl {
	/// <summary>
	/// ElementLink DomainModelHasDomainMethods.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("893010ae-dc2e-4a60-833d-367e48596754")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.DomainModelHasDomainMethods.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.DomainModelHasDomainMethods.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public partial class DomainModelHasDomainMethods : global::Microsoft.VisualStudio.Modeling.ElementLink {
		#region ORM generated code

		/// <summary>
		/// Takes the partition from the DomainModel, or null if source is null. The two role
		/// assignments go to the base through its params array, so no property assignments are
		/// passed. target fills the DomainMethod role.
		/// </summary>
		public DomainModelHasDomainMethods(DomainModel source, DomainMethod target) : 
				base(source==null ? null : source.Partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainModelDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainMethodDomainRoleId, target)) {
		}
		/// <summary>
		/// Looks up the store's default partition for this relationship by DomainClassId; a null
		/// store passes a null partition on, and property assignments stay null.
		/// </summary>
		public DomainModelHasDomainMethods(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store == null ? null : store.DefaultPartitionForClass(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainClassId)), roleAssignments, ((global::Microsoft.VisualStudio.Modeling.PropertyAssignment[])(null))) {
		}
		/// <summary>
		/// Same partition choice as the overload above, but the caller's property assignments reach
		/// the base unchanged.
		/// </summary>
		public DomainModelHasDomainMethods(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store == null ? null : store.DefaultPartitionForClass(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainClassId)), roleAssignments, propertyAssignments) {
		}
		/// <summary>
		/// The caller picks the partition; no property values are set.
		/// </summary>
		public DomainModelHasDomainMethods(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, ((global::Microsoft.VisualStudio.Modeling.PropertyAssignment[])(null))) {
		}
		/// <summary>
		/// Full form: partition, roles and properties are all forwarded as given.
		/// </summary>
		public DomainModelHasDomainMethods(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments) {
		}
		/// <summary>
		/// DomainClass DomainModelHasDomainMethods.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x893010ae, 0xdc2e, 0x4a60, 0x83, 0x3d, 0x36, 0x7e, 0x48, 0x59, 0x67, 0x54);
		/// <summary>
		/// DomainRole DomainModelDomainRoleId.
		/// </summary>
		public static readonly global::System.Guid DomainModelDomainRoleId = new global::System.Guid(0xa4d24f0c, 0xe4d8, 0x4c6d, 0x9e, 0x57, 0x25, 0x0c, 0x46, 0x52, 0xa3, 0x1d);
		/// <summary>
		/// DomainRole DomainMethodDomainRoleId.
		/// </summary>
		public static readonly global::System.Guid DomainMethodDomainRoleId = new global::System.Guid(0x443c9bd4, 0xf210, 0x4f14, 0xb3, 0xe5, 0xa7, 0x9b, 0xc9, 0x63, 0x1e, 0x04);
		#endregion
	}
}
