#define CODE_ANALYSIS

namespace Telerik.Data.Dsl
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Collections.ObjectModel;
	using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;
	using DslModeling = global::Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Domain Relationship Implementation.
	/// </summary>
	[DslDesign::DisplayNameResource("Telerik.Data.Dsl.Implementation.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("Telerik.Data.Dsl.Implementation.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DslModeling::DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[DslModeling::DomainObjectId("d04df256-109e-4195-8b2d-57fabb139178")]
	[DslModeling::DomainRelationship]
	public class Implementation : DslModeling::ElementLink
	{
		#region Constructor, domain role player properties

		/// <summary>
		/// Implementation domain relationship identifier.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xd04df256, 0x109e, 0x4195, 0x8b, 0x2d, 0x57, 0xfa, 0xbb, 0x13, 0x91, 0x78);

		/// <summary>
		/// Implementation domain role Implement identifier.
		/// </summary>
		public static readonly global::System.Guid ImplementDomainRoleId = new global::System.Guid(0x35e5c36b, 0x5d2e, 0x4c99, 0xb8, 0x33, 0xf2, 0x68, 0xf0, 0xef, 0x24, 0x3a);

		/// <summary>
		/// Implementation domain role Implementor identifier.
		/// </summary>
		public static readonly global::System.Guid ImplementorDomainRoleId = new global::System.Guid(0x38911f47, 0xd4fc, 0x492a, 0xa9, 0x72, 0x62, 0xb1, 0x8c, 0x6d, 0x66, 0x49);

		/// <summary>
		/// Implementation relationship constructor.
		/// </summary>
		/// <param name="source">Source role of the Implementation.</param>
		/// <param name="target">Target role of the Implementation.</param>
		public Implementation(global::Telerik.Data.Dsl.Interface source, global::Telerik.Data.Dsl.DomainClass target)
			: base((source != null) ? source.Partition : null, new DslModeling::RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.Implementation.ImplementDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.Implementation.ImplementorDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// [Fully automated] Implementation relationship constructor.
		/// This constructor supports test generation and domain-specific language (DSL)
		/// tool infrastructure and is not intended for use in your code.
		/// </summary>
		public Implementation(DslModeling::Store store, params DslModeling::RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// [Fully automated] Implementation relationship constructor.
		/// This constructor supports test generation and domain-specific language (DSL)
		/// tool infrastructure and is not intended for use in your code.
		/// </summary>
		public Implementation(DslModeling::Store store, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// [Fully automated] Implementation relationship constructor.
		/// This constructor supports test generation and domain-specific language (DSL)
		/// tool infrastructure and is not intended for use in your code.
		/// </summary>
		public Implementation(DslModeling::Partition partition, params DslModeling::RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// [Fully automated] Implementation relationship constructor.
		/// This constructor supports test generation and domain-specific language (DSL)
		/// tool infrastructure and is not intended for use in your code.
		/// </summary>
		public Implementation(DslModeling::Partition partition, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Role properties

		/// <summary>
		/// Implementation domain role GetImplement gets the Implement property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("35e5c36b-5d2e-4c99-b833-f268f0ef243a")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Implementors", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Implementation/Implement.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Implementation/Implement.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.Interface Implement
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast throws if the source role player is not an Interface, and returns null
				// when that role is unset.
				return (global::Telerik.Data.Dsl.Interface)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.Implementation.ImplementDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigning the interface moves this link to another interface; the previous
				// interface loses this implementor.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.Implementation.ImplementDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the Implement.
		/// </summary>
		/// <param name="element">Element on which the role player navigation is starting.</param>
		/// <returns>Player of the Implement role.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Interface> GetImplements(global::Telerik.Data.Dsl.DomainClass element)
		{
			// Navigation starts from the Implementor role, so this lists every interface the class
			// implements. Both roles are ZeroMany, so a class may implement any number of
			// interfaces, including none.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Interface>, global::Telerik.Data.Dsl.Interface>(element, global::Telerik.Data.Dsl.Implementation.ImplementorDomainRoleId);
		}

		/// <summary>
		/// Implementation domain role GetImplementor gets the Implementor property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("38911f47-d4fc-492a-a972-62b18c6d6649")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "Implements", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Implementation/Implementor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Implementation/Implementor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainClass Implementor
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast throws if the target role player is not a DomainClass.
				return (global::Telerik.Data.Dsl.DomainClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.Implementation.ImplementorDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigning the class moves this link; neither role propagates delete, so
				// removing a link never deletes the interface or the class.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.Implementation.ImplementorDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the Implementor.
		/// </summary>
		/// <param name="element">Element on which the role player navigation is starting.</param>
		/// <returns>Player of the Implementor role.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass> GetImplementors(global::Telerik.Data.Dsl.Interface element)
		{
			// Live collection: adding a DomainClass creates an Implementation link, and removing
			// one deletes only the link, leaving the class in place.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass>, global::Telerik.Data.Dsl.DomainClass>(element, global::Telerik.Data.Dsl.Implementation.ImplementDomainRoleId);
		}
		#endregion
		#region Role link accessor methods

		/// <summary>
		/// Gets a list of relationship Implementation.
		/// </summary>
		/// <param name="implementInstance">Role player to use for the role link accessor.</param>
		/// <returns>Read-only link collection.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.Implementation> GetLinksToImplementors(global::Telerik.Data.Dsl.Interface implementInstance)
		{
			// Returns all Implementation links whose Implement side is this interface; the
			// collection is empty, not null, when nothing implements it.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.Implementation>(implementInstance, global::Telerik.Data.Dsl.Implementation.ImplementDomainRoleId);
		}

		/// <summary>
		/// Gets a list of relationship Implementation.
		/// </summary>
		/// <param name="implementorInstance">Role player to use for the role link accessor.</param>
		/// <returns>Read-only link collection.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.Implementation> GetLinksToImplements(global::Telerik.Data.Dsl.DomainClass implementorInstance)
		{
			// Mirror of GetLinksToImplementors starting from the class side; the collection is
			// empty when the class implements no interfaces.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.Implementation>(implementorInstance, global::Telerik.Data.Dsl.Implementation.ImplementorDomainRoleId);
		}

		/// <summary>
		/// Gets a relationship Implementation between a specific Interface and DomainClass.
		/// </summary>
		/// <param name="source">Source of the relationship.</param>
		/// <param name="target">Target of the relationship.</param>
		/// <returns>A read-only link collection that on implementation contains zero or more
		/// relationships that have the given source and target.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.Implementation> GetLinks(global::Telerik.Data.Dsl.Interface source, global::Telerik.Data.Dsl.DomainClass target)
		{
			// Both roles are ZeroMany, so nothing shown here prevents the same interface and class
			// from being linked twice, and every such duplicate is returned.
			System.Collections.Generic.List<global::Telerik.Data.Dsl.Implementation> result = new System.Collections.Generic.List<global::Telerik.Data.Dsl.Implementation>();
			// Only the interface's links are scanned, so cost grows with the number of its
			// implementors.
			foreach (global::Telerik.Data.Dsl.Implementation link in global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.Implementation>(source, global::Telerik.Data.Dsl.Implementation.ImplementDomainRoleId))
			{
				// target must be non-null because Equals is called on it.
				if (target.Equals(link.Implementor))
				{
					result.Add(link);
				}
			}
			// A read-only wrapper over a new list is returned, so later link changes do not show
			// up in this result.
			return result.AsReadOnly();
		}

		/// <summary>
		/// Gets a relationship Implementation between a specific Interface and DomainClass.
		/// </summary>
		/// <param name="source">Source of the relationship.</param>
		/// <param name="target">Target of the relationship.</param>
		/// <returns>First link matching the link query which may be null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.Implementation GetLink(global::Telerik.Data.Dsl.Interface source, global::Telerik.Data.Dsl.DomainClass target)
		{
			// Stops at the first link to target, so with duplicates the earliest in role order
			// wins.
			foreach (global::Telerik.Data.Dsl.Implementation link in global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.Implementation>(source, global::Telerik.Data.Dsl.Implementation.ImplementDomainRoleId))
			{
				if (target.Equals(link.Implementor))
				{
					return link;
				}
			}
			// Null means this interface and class are not linked.
			return null;
		}
		#endregion
	}
}
