namespace Telerik.Data.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing.Design;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	
	/// <summary>
	///The relationship between an Interface and the DomainClass instances implementing it. 
	/// </summary>
	[DomainObjectId("d04df256-109e-4195-8b2d-57fabb139178")]
	[DisplayNameResource("Telerik.Data.Dsl.Implementation.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.Implementation.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(EntityDiagramsDomainModel))]
	[DomainRelationship]
	[CLSCompliant(true)]
	public class Implementation : ElementLink
	{
		#region Constructor
		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="source">Interface instance to be used as source.</param>
		/// <param name="target">DomainClass instance to be used as target.</param>
		public Implementation(Interface source, DomainClass target) :
				base((source != null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(Implementation.ImplementDomainRoleId, source), new RoleAssignment(Implementation.ImplementorDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public Implementation(Store store, params RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, null)
		{
		}

		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Attribute assignments for the relationship.</param>
		public Implementation(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public Implementation(Partition partition, params RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Attribute assignments for the relationship.</param>
		public Implementation(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region Static fields
		/// <summary>
		/// DomainRelationship metadata.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xd04df256,0x109e,0x4195,0x8b,0x2d,0x57,0xfa,0xbb,0x13,0x91,0x78);

		/// <summary>
		/// DomainRole metadata.
		/// </summary>
		public static readonly Guid ImplementDomainRoleId = new Guid(0x35e5c36b,0x5d2e,0x4c99,0xb8,0x33,0xf2,0x68,0xf0,0xef,0x24,0x3a);

		/// <summary>
		/// DomainRole metadata.
		/// </summary>
		public static readonly Guid ImplementorDomainRoleId = new Guid(0x38911f47,0xd4fc,0x492a,0xa9,0x72,0x62,0xb1,0x8c,0x6d,0x66,0x49);
		#endregion

		#region Domain roles accessors

		#region Implement domain role accessors
		/// <summary>
		/// Gets or sets the link's Implement.
		/// </summary>
		[DomainRoleAttribute(DomainRoleOrder.Source, PropertyName="Implementors", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
		[DescriptionResource("Telerik.Data.Dsl.Implementation/Implement.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.Implementation/Implement.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("35e5c36b-5d2e-4c99-b833-f268f0ef243a")]
		public virtual Interface Implement
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the Interface at the source end. The relationship is not embedding and
				// neither role propagates delete, so deleting an interface removes only its links
				// and leaves the implementing classes in place.
				return (Interface)DomainRoleInfo.GetRolePlayer(((ElementLink)(this)), Implementation.ImplementDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Setting a different interface re-points only this link. The class keeps any
				// other Implementation links it already has.
				DomainRoleInfo.SetRolePlayer(((ElementLink)(this)), Implementation.ImplementDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Retrieves the collection of interfaces implemented by the class.
		/// </summary>
		/// <param name="element">The DomainClass instance.</param>
		/// <returns>The collection of Interface instances.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static LinkedElementCollection<Interface> GetImplements(DomainClass element)
		{
			// Starts from the class's Implementor role and reaches the Interface players on the
			// other end. Changing the collection adds or removes Implementation links.
			return element.GetRoleCollection<LinkedElementCollection<Interface>, Interface>(Implementation.ImplementorDomainRoleId);
		}
		#endregion

		#region Implementor domain role accessors
		/// <summary>
		/// Gets or sets the link's Implementor.
		/// </summary>
		[DomainRoleAttribute(DomainRoleOrder.Target, PropertyName="Implements", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
		[DescriptionResource("Telerik.Data.Dsl.Implementation/Implementor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.Implementation/Implementor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("38911f47-d4fc-492a-a972-62b18c6d6649")]
		public virtual DomainClass Implementor
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the DomainClass at the target end. The cast relies on the role being
				// declared for DomainClass.
				return (DomainClass)DomainRoleInfo.GetRolePlayer(((ElementLink)(this)), Implementation.ImplementorDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Re-points the link to another class. Both ends are ZeroMany, so no existing link
				// of the new class is replaced.
				DomainRoleInfo.SetRolePlayer(((ElementLink)(this)), Implementation.ImplementorDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Retrieves the collection of link's implementors.
		/// </summary>
		/// <param name="element">The Implement instance.</param>
		/// <returns>The collection of DomainClass instances.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static LinkedElementCollection<DomainClass> GetImplementors(Interface element)
		{
			// Starts from the interface's Implement role and returns its classes. The collection
			// is empty when no class implements the interface.
			return element.GetRoleCollection<LinkedElementCollection<DomainClass>, DomainClass>(Implementation.ImplementDomainRoleId);
		}
		#endregion
		#endregion

		#region Link accessors
		/// <summary>
		/// Retrieves all the Implementation links for the specified Interfaceinstance.
		/// </summary>
		/// <param name="implementInstance">The implementInstance role player.</param>
		/// <returns>
		///   <see cref="ReadOnlyCollection{T}">ReadOnlyCollection</see> of Implementation
		/// links where the specified Interface plays the "Implement" role.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static ReadOnlyCollection<Implementation> GetLinksToImplementors(Interface implementInstance)
		{
			// Both ends are ZeroMany, so an interface can have any number of links, including
			// several to the same class.
			return DomainRoleInfo.GetElementLinks<Implementation>(implementInstance, Implementation.ImplementDomainRoleId);
		}

		/// <summary>
		/// Retrieves all the Implementation links for the specified DomainClass.
		/// </summary>
		/// <param name="implementorInstance">The DomainClass role player.</param>
		/// <returns>
		///   <see cref="ReadOnlyCollection{T}">ReadOnlyCollection</see> of Implementation
		/// links where the specified DomainClass plays the "Implementor" role.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static ReadOnlyCollection<Implementation> GetLinksToImplements(DomainClass implementorInstance)
		{
			// Gets every link where the class is the implementor, one link for each interface it
			// implements. The list is empty when the class implements none.
			return DomainRoleInfo.GetElementLinks<Implementation>(implementorInstance, Implementation.ImplementorDomainRoleId);
		}

		/// <summary>
		/// Retrieves a set of links from the store given a source and a target.
		/// </summary>
		/// <param name="source">Interface instance representing the source role of the desired links.</param>
		/// <param name="target">DomainClass instance representing the target role of the desired links.</param>
		/// <returns>A read-only collection of links of type <see cref="Implementation"/> which have the specified source
		/// <paramref name="source"/> and target <paramref name="target"/>.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static ReadOnlyCollection<Implementation> GetLinks(Interface source, DomainClass target)
		{
			// Results are gathered into a fresh list and returned read-only, so callers cannot
			// change the store through the result.
			List<Implementation> resultCandidates = new List<Implementation>();
			// The search runs from the interface's side, so its cost grows with the number of
			// classes that implement that interface.
			IList<Implementation> candidates = DomainRoleInfo.GetElementLinks<Implementation>(source, Implementation.ImplementDomainRoleId);
			foreach (Implementation candidate in candidates)
			{
				// Calls Equals on target, so a null target throws once any link is visited.
				if (target.Equals(candidate.Implementor))
				{
					resultCandidates.Add(candidate);
				}
			}
			// Unlike the embedding relationship, nothing here limits the pair to a single link, so
			// the result may hold more than one.
			return resultCandidates.AsReadOnly();
		}

		/// <summary>
		/// Retrieves a specific link from the store given a source and a target.
		/// </summary>
		/// <param name="source">Interface instance representing the source role of the desired link.</param>
		/// <param name="target">DomainClass instance representing the target role of the desired link.</param>
		/// <returns>A link of type <see cref="Implementation"/> which has the specified source
		/// <paramref name="source"/> and target <paramref name="target"/>. Returns <see langword="null" />
		/// if no such link exists.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static Implementation GetLink(Interface source, DomainClass target)
		{
			// Returns the first matching link in store order. Other links between the same pair
			// are left out.
			IList<Implementation> candidates = DomainRoleInfo.GetElementLinks<Implementation>(source, Implementation.ImplementDomainRoleId);
			foreach (Implementation candidate in candidates)
			{
				// As in GetLinks, a null target throws only when the interface has at least one
				// link.
				if (target.Equals(candidate.Implementor))
				{
					return candidate;
				}
			}
			// Returned when the class does not implement this interface.
			return null;
		}
		#endregion
	}
}
