/*
 * Defines a link type in the modeling store that ties one Association, as source, to one
 * NavigationalProperty, as target. Each constructor ends in the ElementLink base constructor with
 * a partition and a pair of role assignments. They differ only in where the partition comes from
 * and whether property values are passed. The three Guid fields identify the relationship and its
 * two roles, and the partial class's accessors pass the role identifiers to read and write the
 * element at each end of a link.
 */
namespace Telerik.Data.Dsl {
	/// <summary>
	/// ElementLink AssociationDefinesSourceProperty.
	/// Description for ORM.AssociationDefinesSourceProperty
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("8b1c3d0e-d07e-4bf5-af7e-7b69448a3500")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.AssociationDefinesSourceProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute()]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.AssociationDefinesSourceProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public partial class AssociationDefinesSourceProperty : global::Microsoft.VisualStudio.Modeling.ElementLink {
		#region ORM generated code

		/// <summary>
		/// Takes the partition from the source Association, so the link is created beside it; a
		/// null source gives a null partition. The explicit role array pairs source with the
		/// Association role and target with the NavigationalProperty role, and no property values
		/// are set.
		/// </summary>
		public AssociationDefinesSourceProperty(Association source, NavigationalProperty target) : 
				base(source==null ? null : source.Partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId, target) }, ((global::Microsoft.VisualStudio.Modeling.PropertyAssignment[])(null))) {
		}
		/// <summary>
		/// Places the link in the store's default partition for this relationship, found by
		/// DomainClassId; a null store passes a null partition on. The caller supplies the roles,
		/// and property assignments stay null.
		/// </summary>
		public AssociationDefinesSourceProperty(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store == null ? null : store.DefaultPartitionForClass(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.DomainClassId)), roleAssignments, ((global::Microsoft.VisualStudio.Modeling.PropertyAssignment[])(null))) {
		}
		/// <summary>
		/// Same partition choice as the overload above, but the caller's property assignments reach
		/// the base unchanged.
		/// </summary>
		public AssociationDefinesSourceProperty(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store == null ? null : store.DefaultPartitionForClass(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.DomainClassId)), roleAssignments, propertyAssignments) {
		}
		/// <summary>
		/// Uses the caller's partition as given, with no property assignments.
		/// </summary>
		public AssociationDefinesSourceProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, ((global::Microsoft.VisualStudio.Modeling.PropertyAssignment[])(null))) {
		}
		/// <summary>
		/// Full form: partition, role assignments and property assignments are all forwarded
		/// untouched.
		/// </summary>
		public AssociationDefinesSourceProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments) {
		}
		/// <summary>
		/// Holds the same identifier as the class's DomainObjectIdAttribute and is the key the
		/// store-based constructors pass to DefaultPartitionForClass.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x8b1c3d0e, 0xd07e, 0x4bf5, 0xaf, 0x7e, 0x7b, 0x69, 0x44, 0x8a, 0x35, 0x00);
		/// <summary>
		/// Identifies the source role; the accessors use it to reach the Association end of a link.
		/// </summary>
		public static readonly global::System.Guid AssociationDomainRoleId = new global::System.Guid(0xbb1e0152, 0x84b8, 0x492d, 0xbb, 0x0b, 0xee, 0x1d, 0x02, 0x6e, 0xf5, 0x62);
		/// <summary>
		/// Identifies the target role; the accessors use it to reach the NavigationalProperty end
		/// of a link.
		/// </summary>
		public static readonly global::System.Guid NavigationalPropertyDomainRoleId = new global::System.Guid(0xff318604, 0xcdd7, 0x49cc, 0xaf, 0xf9, 0x4a, 0xe7, 0x9f, 0x1c, 0xba, 0x32);
		#endregion
	}
}
