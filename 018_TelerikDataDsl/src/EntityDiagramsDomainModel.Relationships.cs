#define CODE_ANALYSIS
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
	#region Relationships

	#region Inheritance

	/// <summary>
	/// 'Inheritance' Domain Relationship, from 'DomainType' to 'DomainType'.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Inheritance.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Inheritance.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("afd6b609-9100-462d-8da2-efa83f079fac")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	public class Inheritance : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties and links
		/// <summary>
		/// DomainRelationship Inheritance domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xafd6b609, 0x9100, 0x462d, 0x8d, 0xa2, 0xef, 0xa8, 0x3f, 0x7, 0x9f, 0xac);
		
		/// <summary>
		/// Initializes a new instance of the 'Inheritance' domain relationship.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		public Inheritance(DomainType source, DomainType target)
			: base(source == null ? null : source.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
				  new Microsoft.VisualStudio.Modeling.RoleAssignment(BaseTypeDomainRoleId, source),
				  new Microsoft.VisualStudio.Modeling.RoleAssignment(InheritorDomainRoleId, target)}, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the 'Inheritance' domain relationship.
		/// </summary>
		/// <param name="store">The element will be created in the DefaultPartition of this store.</param>
		/// <param name="roleAssignments">A list of relationship role assignments (can be empty for embedding relationships or if the caller intends to set these later, using rule-methods, for example).</param>
		public Inheritance(global::Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the 'Inheritance' domain relationship.
		/// </summary>
		/// <param name="store">The element will be created in the DefaultPartition of this store.</param>
		/// <param name="roleAssignments">A list of relationship role assignments (can be empty for embedding relationships or if the caller intends to set these later, using rule-methods, for example).</param>
		/// <param name="propertyAssignments">A list of domain properties to initialize on the newly created element, expressed as string/value pairs (the values will be converted to the correct domain property type using type converters). Values for TimeSpan properties can be passed either as TimeSpan instances or as the string representations of such.</param>
		public Inheritance(global::Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of the 'Inheritance' domain relationship.
		/// </summary>
		/// <param name="partition">Domain elements are created in explicitly specified <see cref="Microsoft.VisualStudio.Modeling.Partition">partitions</see> (cannot be <see langword="null"/>).</param>
		/// <param name="roleAssignments">A list of relationship role assignments (can be empty for embedding relationships or if the caller intends to set these later, using rule-methods, for example).</param>
		public Inheritance(global::Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the 'Inheritance' domain relationship.
		/// </summary>
		/// <param name="partition">Domain elements are created in explicitly specified <see cref="Microsoft.VisualStudio.Modeling.Partition">partitions</see> (cannot be <see langword="null"/>).</param>
		/// <param name="roleAssignments">A list of relationship role assignments (can be empty for embedding relationships or if the caller intends to set these later, using rule-methods, for example).</param>
		/// <param name="propertyAssignments">A list of domain properties to initialize on the newly created element, expressed as string/value pairs (the values will be converted to the correct domain property type using type converters). Values for TimeSpan properties can be passed either as TimeSpan instances or as the string representations of such.</param>
		public Inheritance(global::Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#region BaseType

		/// <summary>
		/// RoleInfo for the 'BaseType' domain role.
		/// </summary>
		public static readonly Guid BaseTypeDomainRoleId = new Guid(0x17e4e6c0, 0x6c1d, 0x4e9f, 0xa4, 0xb1, 0x50, 0x58, 0x78, 0xc, 0xc, 0x31);

		#region Domain Properties
		#endregion
		#region Domain Roles

		/// <summary>
		/// Gets or sets the value of the 'BaseType' domain role.
		/// Element to which the link instance holds a reference to (the link source).
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("17e4e6c0-6c1d-4e9f-a4b1-5058780c0c31")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Inheritors", PropertyDisplayNameKey="Telerik.Data.Dsl.Inheritance/BaseType.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Inheritance/BaseType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Inheritance/BaseType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainType BaseType
		{
			// The debugger steps over this accessor.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is a hard cast, unlike the "as" in GetBaseType, so a role player that is
				// not a DomainType throws here instead of yielding null.
				return (global::Telerik.Data.Dsl.DomainType)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, BaseTypeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning a new role player moves this same link to another base type. It does
				// not create a new link, so the link keeps its identity.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, BaseTypeDomainRoleId, value);
			}
		}

		/// <summary>
		/// The analysis warning on the parameter type is suppressed so the signature keeps the
		/// specific DomainType rather than a base class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainType GetBaseType(global::Telerik.Data.Dsl.DomainType element)
		{
			// The element is passed in its Inheritor role, not its BaseType role: asking from the
			// inheritor's side yields the one element across the link, which is its base. The role
			// is ZeroOne, so there is at most one such element. The result goes through "as", so a
			// player of another type comes back as null instead of throwing.
			return (Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, InheritorDomainRoleId)) as global::Telerik.Data.Dsl.DomainType;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetBaseType(global::Telerik.Data.Dsl.DomainType element, global::Telerik.Data.Dsl.DomainType newBaseType)
		{
			// The element again takes the Inheritor role, so the new base sits on the BaseType
			// side of the link. Because the Inheritor role allows at most one link, this replaces
			// any existing base rather than adding a second one.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, InheritorDomainRoleId, newBaseType);
		}
		#endregion
		#region Opposite Domain Roles
		#endregion
		#region Domain model updating (link fixup)

		#endregion
		#endregion
		#region Inheritor

		/// <summary>
		/// RoleInfo for the 'Inheritor' domain role.
		/// </summary>
		public static readonly Guid InheritorDomainRoleId = new Guid(0x89b0b675, 0x2799, 0x4b4b, 0xaa, 0x7b, 0x2c, 0x5, 0xf3, 0x22, 0xc4, 0xd1);

		#region Domain Properties
		#endregion
		#region Domain Roles

		/// <summary>
		/// Gets or sets the value of the 'Inheritor' domain role.
		/// Element to which the link instance holds a reference to (the link target).
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("89b0b675-2799-4b4b-aa7b-2c05f322c4d1")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="BaseType", PropertyDisplayNameKey="Telerik.Data.Dsl.Inheritance/Inheritor.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Inheritance/Inheritor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Inheritance/Inheritor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainType Inheritor
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is a hard cast, so a role player of another class throws rather than
				// returning null.
				return (global::Telerik.Data.Dsl.DomainType)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, InheritorDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning here re-targets this link to another inheritor. The ZeroOne rule on
				// the Inheritor role still applies to the element that receives the link.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, InheritorDomainRoleId, value);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType> GetInheritors(global::Telerik.Data.Dsl.DomainType element)
		{
			// The element is passed in its BaseType role, so the collection lists the types that
			// inherit from it. The BaseType role is ZeroMany, so one base may have any number of
			// inheritors, and an empty collection means none.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType>, global::Telerik.Data.Dsl.DomainType>(element, BaseTypeDomainRoleId);
		}
		#endregion
		#region Opposite Domain Roles
		#endregion
		#region Domain model updating (link fixup)

		#endregion
		#endregion
		#endregion
		#region Helper methods
		#region Handy accessors

		/// <summary>
		/// Get the <see cref="ReadOnlyCollection{Inheritance}"/> of links
		/// instances to which <paramref name="baseTypeInstance"/>
		/// currently links.
		/// </summary>
		/// <param name="baseTypeInstance">The link source. If <see langword="null"/>,
		/// then the method returns an empty collections of domain
		/// relationship instances.</param>
		[DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")] // consider returning something stronger typed than IList
		public static ReadOnlyCollection<Telerik.Data.Dsl.Inheritance> GetLinksToInheritors(global::Telerik.Data.Dsl.DomainType baseTypeInstance)
		{
			// Returns every Inheritance link in which the given type is the base; each link's
			// Inheritor is one derived type. The order is the order the store keeps the links in.
			return DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.Inheritance>(baseTypeInstance, BaseTypeDomainRoleId);
		}

		/// <summary>
		/// Get the single instance of type <see cref="Telerik.Data.Dsl.Inheritance"/>
		/// from which <paramref name="inheritorInstance"/> is a target, if there is such a link.
		/// If there is no such link to the domain relationship instance,
		/// the method returns <see langword="null"/>.  It is the caller's
		/// responsibility to distinguish this case from an exceptional error.
		/// </summary>
		/// <param name="inheritorInstance">The link target. Should not be <see langword="null"/>.</param>
		/// <returns>A link to inheritorInstance, or null if none exists.</returns>
		[DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")] // consider returning something stronger typed than IList
		public static Telerik.Data.Dsl.Inheritance GetLinkToBaseType(global::Telerik.Data.Dsl.DomainType inheritorInstance)
		{
			// The given type is looked up in its Inheritor role, so the links found are those
			// naming its base. The Inheritor role is declared ZeroOne, so this list holds zero or
			// one entry.
			IList<Telerik.Data.Dsl.Inheritance> links = DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.Inheritance>(inheritorInstance, InheritorDomainRoleId);
			// An empty list means the type has no base type. It is reported as null rather than as
			// an error, so callers must check for it.
			if (links.Count == 0)
			{
				return null;
			}
			// Given the ZeroOne multiplicity, the first entry is the only one, and nothing is
			// dropped.
			return links[0];
		}
		#endregion

		#region Find links

		/// <summary>
		///  Find all links from the specified source to the specified target.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <returns>A read-only collection of Inheritance relationships.</returns>
		[DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")] // consider returning something stronger typed than IList
		public static ReadOnlyCollection<Telerik.Data.Dsl.Inheritance> GetLinks(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.DomainType target)
		{
			// Matches are gathered into a fresh list, so the returned collection is a snapshot
			// that later link changes do not alter.
			List<Telerik.Data.Dsl.Inheritance> retVal = new List<Telerik.Data.Dsl.Inheritance>();

			// Only the source's outgoing links are scanned, so the cost grows with the number of
			// inheritors of the source, not with the size of the model.
			IList<Telerik.Data.Dsl.Inheritance> links = DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.Inheritance>(source, Inheritance.BaseTypeDomainRoleId);
			foreach (Telerik.Data.Dsl.Inheritance link in links)
			{
				// Equals is called on target, so target must not be null whenever the source has
				// links. With the Inheritor role at ZeroOne, at most one link can match a given
				// target.
				if (target.Equals(link.Inheritor)) //NOTE: Equality operator not supported for distinct DomainClasses.
				{
					retVal.Add(link);
				}
			}
			// The snapshot is wrapped read-only, so callers cannot add or remove entries. An empty
			// collection means no link joins the two types in this direction.
			return retVal.AsReadOnly();
		}

		/// <summary>
		/// Find the first link from the specified source to the specified target.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <returns>The Inheritance instance if any or null otherwise.</returns>
		[DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")] // consider returning something stronger typed than IList
		public static Telerik.Data.Dsl.Inheritance GetLink(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.DomainType target)
		{
			// The scan runs from the source side, so the direction matters. With the base type as
			// target and the inheritor as source, nothing is found.
			IList<Telerik.Data.Dsl.Inheritance> links = DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.Inheritance>(source, Inheritance.BaseTypeDomainRoleId);
			foreach (Telerik.Data.Dsl.Inheritance link in links)
			{
				// Equals is called on target, so a null target throws once the source has any
				// link.
				if (target.Equals(link.Inheritor)) //NOTE: Equality operator not supported for distinct DomainClasses.
				{
					// The scan stops at the first match and returns it in the source's link order.
					return link;
				}
			}
			// Null means no link runs from this source to this target. An empty source also ends
			// here.
			return null;
		}
		#endregion
		#endregion
	}
	#endregion
	#region DomainTypeReferencesDomainRoles

	/// <summary>
	/// 'DomainTypeReferencesDomainRoles' Domain Relationship, from 'DomainType' to 'DomainRole'.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("1289e906-41cd-4db5-a221-7b5fe91822e7")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	public class DomainTypeReferencesDomainRoles : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties and links
		/// <summary>
		/// DomainRelationship DomainTypeReferencesDomainRoles domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x1289e906, 0x41cd, 0x4db5, 0xa2, 0x21, 0x7b, 0x5f, 0xe9, 0x18, 0x22, 0xe7);
		
		/// <summary>
		/// Initializes a new instance of the 'DomainTypeReferencesDomainRoles' domain relationship.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		public DomainTypeReferencesDomainRoles(DomainType source, DomainRole target)
			: base(source == null ? null : source.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
				  new Microsoft.VisualStudio.Modeling.RoleAssignment(DomainTypeDomainRoleId, source),
				  new Microsoft.VisualStudio.Modeling.RoleAssignment(DomainRoleDomainRoleId, target)}, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the 'DomainTypeReferencesDomainRoles' domain relationship.
		/// </summary>
		/// <param name="store">The element will be created in the DefaultPartition of this store.</param>
		/// <param name="roleAssignments">A list of relationship role assignments (can be empty for embedding relationships or if the caller intends to set these later, using rule-methods, for example).</param>
		public DomainTypeReferencesDomainRoles(global::Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the 'DomainTypeReferencesDomainRoles' domain relationship.
		/// </summary>
		/// <param name="store">The element will be created in the DefaultPartition of this store.</param>
		/// <param name="roleAssignments">A list of relationship role assignments (can be empty for embedding relationships or if the caller intends to set these later, using rule-methods, for example).</param>
		/// <param name="propertyAssignments">A list of domain properties to initialize on the newly created element, expressed as string/value pairs (the values will be converted to the correct domain property type using type converters). Values for TimeSpan properties can be passed either as TimeSpan instances or as the string representations of such.</param>
		public DomainTypeReferencesDomainRoles(global::Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of the 'DomainTypeReferencesDomainRoles' domain relationship.
		/// </summary>
		/// <param name="partition">Domain elements are created in explicitly specified <see cref="Microsoft.VisualStudio.Modeling.Partition">partitions</see> (cannot be <see langword="null"/>).</param>
		/// <param name="roleAssignments">A list of relationship role assignments (can be empty for embedding relationships or if the caller intends to set these later, using rule-methods, for example).</param>
		public DomainTypeReferencesDomainRoles(global::Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the 'DomainTypeReferencesDomainRoles' domain relationship.
		/// </summary>
		/// <param name="partition">Domain elements are created in explicitly specified <see cref="Microsoft.VisualStudio.Modeling.Partition">partitions</see> (cannot be <see langword="null"/>).</param>
		/// <param name="roleAssignments">A list of relationship role assignments (can be empty for embedding relationships or if the caller intends to set these later, using rule-methods, for example).</param>
		/// <param name="propertyAssignments">A list of domain properties to initialize on the newly created element, expressed as string/value pairs (the values will be converted to the correct domain property type using type converters). Values for TimeSpan properties can be passed either as TimeSpan instances or as the string representations of such.</param>
		public DomainTypeReferencesDomainRoles(global::Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#region DomainType

		/// <summary>
		/// RoleInfo for the 'DomainType' domain role.
		/// Instances of this role hold references to: DomainType
		/// The opposite of this role is 'DomainRoles'.
		/// </summary>
		public static readonly Guid DomainTypeDomainRoleId = new Guid(0x4ab6ed0b, 0x5111, 0x471b, 0x8c, 0xbd, 0x6, 0x50, 0xdb, 0x2d, 0xfa, 0xd5);

		#region Domain Properties
		#endregion
		#region Domain Roles

		/// <summary>
		/// Gets or sets the value of the 'DomainType' domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("4ab6ed0b-5111-471b-8cbd-0650db2dfad5")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="DomainRoles", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainType.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainType DomainType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is a hard cast, so a role player of another class throws.
				return (global::Telerik.Data.Dsl.DomainType)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainTypeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning here moves this link to another domain type. Both roles are ZeroMany,
				// so no existing link is displaced.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainTypeDomainRoleId, value);
			}
		}

		/// <summary>
		/// The suppression keeps DomainRole as the parameter type, so that only role elements can
		/// be passed.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType> GetDomainTypes(global::Telerik.Data.Dsl.DomainRole element)
		{
			// The element is passed in its DomainRole role, so the result lists every DomainType
			// that references it. The role is ZeroMany, so the collection can be empty or hold
			// many types.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType>, global::Telerik.Data.Dsl.DomainType>(element, DomainRoleDomainRoleId);
		}
		#endregion
		#region Opposite Domain Roles
		#endregion
		#region Domain model updating (link fixup)

		#endregion
		#endregion
		#region DomainRole

		/// <summary>
		/// RoleInfo for the 'DomainRole' domain role.
		/// Instances of this role hold references to: DomainRole
		/// The opposite of this role is 'DomainType'.
		/// </summary>
		public static readonly Guid DomainRoleDomainRoleId = new Guid(0x42e3ef60, 0x8bc3, 0x4c9b, 0xbd, 0x4f, 0xbf, 0xd4, 0x85, 0xd1, 0xd4, 0x9b);

		#region Domain Properties
		#endregion
		#region Domain Roles

		/// <summary>
		/// Gets or sets the value of the 'DomainRole' domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("42e3ef60-8bc3-4c9b-bd4f-bfd485d1d49b")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DomainTypes", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainRole.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainRole.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainRole.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainRole DomainRole
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is a hard cast, so a role player that is not a DomainRole throws.
				return (global::Telerik.Data.Dsl.DomainRole)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainRoleDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning here re-points this link to another domain role and keeps the same
				// link instance.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainRoleDomainRoleId, value);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainRole> GetDomainRoles(global::Telerik.Data.Dsl.DomainType element)
		{
			// The element is passed in its DomainType role, so the result lists the roles this
			// type references. An empty collection means it references none.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainRole>, global::Telerik.Data.Dsl.DomainRole>(element, DomainTypeDomainRoleId);
		}
		#endregion
		#region Opposite Domain Roles
		#endregion
		#region Domain model updating (link fixup)

		#endregion
		#endregion
		#endregion
		#region Helper methods
		#region Handy accessors

		/// <summary>
		/// Get the <see cref="ReadOnlyCollection{DomainTypeReferencesDomainRoles}"/> of links
		/// instances to which <paramref name="domainTypeInstance"/>
		/// currently links.
		/// </summary>
		/// <param name="domainTypeInstance">The link source. If <see langword="null"/>,
		/// then the method returns an empty collections of domain
		/// relationship instances.</param>
		[DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")] // consider returning something stronger typed than IList
		public static ReadOnlyCollection<Telerik.Data.Dsl.DomainTypeReferencesDomainRoles> GetLinksToDomainRoles(global::Telerik.Data.Dsl.DomainType domainTypeInstance)
		{
			// These are the links seen from the type's side, one per referenced role, in store
			// order.
			return DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainTypeReferencesDomainRoles>(domainTypeInstance, DomainTypeDomainRoleId);
		}

		/// <summary>
		/// Get the <see cref="ReadOnlyCollection{DomainTypeReferencesDomainRoles}"/> of links
		/// instances to which <paramref name="domainRoleInstance"/>
		/// currently links.
		/// </summary>
		/// <param name="domainRoleInstance">The link target. If <see langword="null"/>,
		/// then the method returns an empty collections of domain
		/// relationship instances.</param>
		[DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")] // consider returning something stronger typed than IList
		public static ReadOnlyCollection<Telerik.Data.Dsl.DomainTypeReferencesDomainRoles> GetLinksToDomainTypes(global::Telerik.Data.Dsl.DomainRole domainRoleInstance)
		{
			// These are the links seen from the role's side, one per referencing type.
			return DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainTypeReferencesDomainRoles>(domainRoleInstance, DomainRoleDomainRoleId);
		}
		#endregion

		#region Find links

		/// <summary>
		///  Find all links from the specified source to the specified target.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <returns>A read-only collection of DomainTypeReferencesDomainRoles relationships.</returns>
		[DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")] // consider returning something stronger typed than IList
		public static ReadOnlyCollection<Telerik.Data.Dsl.DomainTypeReferencesDomainRoles> GetLinks(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.DomainRole target)
		{
			// A new list is built so the result does not track later changes to the model.
			List<Telerik.Data.Dsl.DomainTypeReferencesDomainRoles> retVal = new List<Telerik.Data.Dsl.DomainTypeReferencesDomainRoles>();

			// Both roles are ZeroMany and nothing shown forbids repeats, so the same type and role
			// pair may be linked more than once. This method returns every such link.
			IList<Telerik.Data.Dsl.DomainTypeReferencesDomainRoles> links = DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainTypeReferencesDomainRoles>(source, DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId);
			foreach (Telerik.Data.Dsl.DomainTypeReferencesDomainRoles link in links)
			{
				// Equals is called on target, so target must be non-null whenever the source has
				// links.
				if (target.Equals(link.DomainRole)) //NOTE: Equality operator not supported for distinct DomainClasses.
				{
					retVal.Add(link);
				}
			}
			// The result is read-only. It may hold several links when the pair is linked more than
			// once.
			return retVal.AsReadOnly();
		}

		/// <summary>
		/// Find the first link from the specified source to the specified target.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <returns>The DomainTypeReferencesDomainRoles instance if any or null otherwise.</returns>
		[DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")] // consider returning something stronger typed than IList
		public static Telerik.Data.Dsl.DomainTypeReferencesDomainRoles GetLink(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.DomainRole target)
		{
			// The scan runs only over links from this source, so swapping the arguments finds
			// nothing.
			IList<Telerik.Data.Dsl.DomainTypeReferencesDomainRoles> links = DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainTypeReferencesDomainRoles>(source, DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId);
			foreach (Telerik.Data.Dsl.DomainTypeReferencesDomainRoles link in links)
			{
				// Equals is called on target, so a null target throws once a link exists.
				if (target.Equals(link.DomainRole)) //NOTE: Equality operator not supported for distinct DomainClasses.
				{
					// When duplicate links exist, only the first in the source's order is
					// returned. Use GetLinks to see them all.
					return link;
				}
			}
			// Null means this type does not reference this role.
			return null;
		}
		#endregion
		#endregion
	}
	#endregion
	#endregion
}
#pragma warning restore 1591
