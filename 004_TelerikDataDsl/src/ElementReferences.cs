#define CODE_ANALYSIS
#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region Domain Relationships

	#region Inheritance Domain Relationship

	/// <summary>
	/// DomainRelationship Inheritance.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("afd6b609-9100-462d-8da2-efa83f079fac")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Inheritance.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Inheritance.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class Inheritance : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties
		/// <summary>
		/// InheritanceDomainClassId
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xafd6b609, 0x9100, 0x462d, 0x8d, 0xa2, 0xef, 0xa8, 0x3f, 0x07, 0x9f, 0xac);

		/// <summary>
		/// Initializes a new instance of <see cref="Inheritance"/>.
		/// </summary>
		/// <param name="source"><see cref="DomainType"/> to relate.</param>
		/// <param name="target"><see cref="DomainType"/> to relate.</param>
		public Inheritance(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.DomainType target) : base((source != null ? source.Partition : null), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {new global::Microsoft.VisualStudio.Modeling.RoleAssignment(Inheritance.BaseTypeDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(Inheritance.InheritorDomainRoleId, target)}, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Inheritance"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="RoleAssignment"/> for the new <see cref="Inheritance"/></param>
		public Inheritance(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : this(store, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Inheritance"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="RoleAssignment"/> for the new <see cref="Inheritance"/></param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.</param>
		public Inheritance(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : base((store != null ? store.DefaultPartitionForClass(Inheritance.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Inheritance"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="RoleAssignment"/> for the new <see cref="Inheritance"/></param>
		public Inheritance(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Inheritance"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="RoleAssignment"/> for the new <see cref="Inheritance"/></param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.</param>
		public Inheritance(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region Role id fields

		/// <summary>
		/// DomainRole 'BaseType'.
		/// </summary>
		public static readonly global::System.Guid BaseTypeDomainRoleId = new global::System.Guid(0x17e4e6c0, 0x6c1d, 0x4e9f, 0xa4, 0xb1, 0x50, 0x58, 0x78, 0x0c, 0x0c, 0x31);
		/// <summary>
		/// DomainRole 'Inheritor'.
		/// </summary>
		public static readonly global::System.Guid InheritorDomainRoleId = new global::System.Guid(0x89b0b675, 0x2799, 0x4b4b, 0xaa, 0x7b, 0x2c, 0x05, 0xf3, 0x22, 0xc4, 0xd1);
		#endregion
		#region Domain role 'BaseType' getter and setter methods

		/// <summary>
		/// Gets the single linked element that plays the role of 'BaseType'. Get the <see cref="DomainType"/> target which is referenced by this instance of <see cref="Inheritance"/> across the <see cref="Inheritance.BaseTypeDomainRoleId"/> role.
		/// </summary>
		/// <value>The <see cref="DomainType"/> instance which participates in this relationship in the DomainRole that is represented by this property, or <c>null</c>.</value>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("17e4e6c0-6c1d-4e9f-a4b1-5058780c0c31")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Inheritance/BaseType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Inheritors", PropertyDisplayNameKey = "Telerik.Data.Dsl.Inheritance/BaseType.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Inheritance/BaseType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainType BaseType
		{
			// DebuggerStepThrough makes the debugger step over these accessors instead of into
			// them.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The player of the BaseType role is read from this link and cast directly. A
				// player of another type would throw here instead of yielding null.
				return (global::Telerik.Data.Dsl.DomainType)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Inheritance.BaseTypeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning a new player re-points this existing link to another base type. No new
				// link is created.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Inheritance.BaseTypeDomainRoleId, value);
			}
		}
		/// <summary>
		/// Retrieves a single linked element that plays the role of 'BaseType'.
		/// </summary>
		/// <param name="element"><see cref="DomainType"/> that is used in the search.</param>
		/// <returns>The <see cref="DomainType"/> target which is referenced by the specified <see cref="DomainType"/> instance across the <see cref="Inheritance.BaseTypeDomainRoleId"/> role.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainType GetBaseType(global::Telerik.Data.Dsl.DomainType element)
		{
			// The element passed in plays the Inheritor role, so the lookup starts from
			// InheritorDomainRoleId and returns whatever sits at the opposite end, which is its
			// base type. Swapping this id for BaseTypeDomainRoleId would return an inheritor
			// instead. The Inheritor role has ZeroOne multiplicity, so at most one base type is
			// found; the "as" cast yields null when there is no link.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, Inheritance.InheritorDomainRoleId) as global::Telerik.Data.Dsl.DomainType;
		}
		/// <summary>
		/// Sets the single linked element that plays the role of 'BaseType'.
		/// </summary>
		/// <param name="element"><see cref="DomainType"/> that is used in the search.</param>
		/// <param name="newBaseType">New <see cref="DomainType"/> instance to be related.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetBaseType(global::Telerik.Data.Dsl.DomainType element, global::Telerik.Data.Dsl.DomainType newBaseType)
		{
			// The Inheritor role id is used here for the same reason as in GetBaseType: element is
			// the inheriting type and newBaseType goes on the far end. Because the Inheritor side
			// is ZeroOne, element ends up with a single base type link.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, Inheritance.InheritorDomainRoleId, newBaseType);
		}
		#endregion
		#region Domain role 'Inheritor' getter and setter methods

		/// <summary>
		/// Gets the single linked element that plays the role of 'Inheritor'. Get the <see cref="DomainType"/> target which is referenced by this instance of <see cref="Inheritance"/> across the <see cref="Inheritance.InheritorDomainRoleId"/> role.
		/// </summary>
		/// <value>The <see cref="DomainType"/> instance which participates in this relationship in the DomainRole that is represented by this property, or <c>null</c>.</value>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("89b0b675-2799-4b4b-aa7b-2c05f322c4d1")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Inheritance/Inheritor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="BaseType", PropertyDisplayNameKey = "Telerik.Data.Dsl.Inheritance/Inheritor.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Inheritance/Inheritor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainType Inheritor
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The player of the Inheritor role is read from this link and cast directly to
				// DomainType.
				return (global::Telerik.Data.Dsl.DomainType)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Inheritance.InheritorDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This re-points the link to a different inheritor. Because the Inheritor role is
				// ZeroOne, the new inheritor should not already have a base type link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Inheritance.InheritorDomainRoleId, value);
			}
		}
		/// <summary>
		/// Retrieves a linked element collection that plays the role of 'Inheritor'.
		/// </summary>
		/// <param name="element"><see cref="DomainType"/> that is used in the search.</param>
		/// <returns>Get the <see cref="DomainType"/> targets which are referenced by the specified <see cref="DomainType"/> instance across the <see cref="Inheritance.InheritorDomainRoleId"/> role.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType> GetInheritors(global::Telerik.Data.Dsl.DomainType element)
		{
			// The element passed in plays the BaseType role, so the collection is keyed on
			// BaseTypeDomainRoleId and holds the types at the Inheritor end. BaseType is ZeroMany,
			// so this can list any number of inheritors, or none.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType>, global::Telerik.Data.Dsl.DomainType>(element, Inheritance.BaseTypeDomainRoleId);
		}
		#endregion

		#region Explicit role based getters
		/// <summary>
		/// Retrieves a linked element collection across the <see cref="Inheritance.InheritorDomainRoleId"/> role based on the specified target role instance.
		/// </summary>
		/// <param name="baseTypeInstance">Source ModelElement to start search from.</param>
		/// <returns>List of this relationship instances encountered in the search.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.Inheritance> GetLinksToInheritors(global::Telerik.Data.Dsl.DomainType baseTypeInstance)
		{
			// These are the links in which the instance plays the BaseType role, one per direct
			// inheritor. The result is empty when nothing inherits from it.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.Inheritance>(baseTypeInstance, BaseTypeDomainRoleId);
		}
		/// <summary>
		/// Retrieves a single linked element instance across the <see cref="Inheritance.BaseTypeDomainRoleId"/> role based on the specified target role instance.
		/// </summary>
		/// <param name="inheritorInstance">Source ModelElement to start search from.</param>
		/// <returns>Related <see cref="Inheritance"/> instance or <see langword="null"/>.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.Inheritance GetLinkToBaseType(global::Telerik.Data.Dsl.DomainType inheritorInstance)
		{
			// These are the Inheritance links in which the instance plays the Inheritor role. The
			// ZeroOne multiplicity on that role means the list holds zero or one entries.
			global::System.Collections.Generic.IList<Inheritance> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.Inheritance>(inheritorInstance, Inheritance.InheritorDomainRoleId);
			// An inheritor with no base type has no link, so this returns null rather than
			// indexing an empty list.
			if (links.Count == 0)
				return null;
			// Given the ZeroOne multiplicity, the first entry is the only link.
			return links[0];
		}
		#endregion
		
		#region Explicit role based link getters

		/// <summary>
		/// Gets an instance of this relationship based on its role players.
		/// </summary>
		/// <param name="source">Instance of <see cref="global::Telerik.Data.Dsl.DomainType"/> that plays the role of <see cref="Inheritance.BaseTypeDomainRoleId"/> in the relationship.</param>
		/// <param name="target">Instance of <see cref="global::Telerik.Data.Dsl.DomainType"/> that plays the role of <see cref="Inheritance.InheritorDomainRoleId"/> in the relationship.</param>
		/// <returns>Readonly Collection of <see cref="Inheritance"/> instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.Inheritance> GetLinks(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.DomainType target)
		{
			global::System.Collections.Generic.List<Inheritance> identifiedLinks = new global::System.Collections.Generic.List<Inheritance>();
			// Only links in which source plays the BaseType role are scanned. A pair passed in the
			// reverse order, inheritor first, matches nothing.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.Inheritance> linksToCheck = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.Inheritance>(source, BaseTypeDomainRoleId);
			
			foreach(global::Telerik.Data.Dsl.Inheritance link in linksToCheck)
			{
				// The comparison is called on target. A null target therefore throws as soon as
				// source has any link, although it returns an empty result when source has none.
				if(target.Equals(link.Inheritor))
				{
					identifiedLinks.Add(link);
				}
			}
			// Callers get a read-only view of the list. When nothing matches, it is an empty
			// collection, never null.
			return identifiedLinks.AsReadOnly();
		}

		/// <summary>
		/// Gets an instance of this relationship based on its role players.
		/// </summary>
		/// <param name="source">Instance of <see cref="global::Telerik.Data.Dsl.DomainType"/> that plays the role of <see cref="Inheritance.BaseTypeDomainRoleId"/> in the relationship.</param>
		/// <param name="target">Instance of <see cref="global::Telerik.Data.Dsl.DomainType"/> that plays the role of <see cref="Inheritance.InheritorDomainRoleId"/> in the relationship.</param>
		/// <returns>Instance of <see cref="Inheritance"/>.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.Inheritance GetLink(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.DomainType target)
		{
			// The scan covers only the links in which source plays the BaseType role, as GetLinks
			// does.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.Inheritance> linksToCheck = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.Inheritance>(source, BaseTypeDomainRoleId);
			
			foreach(global::Telerik.Data.Dsl.Inheritance link in linksToCheck)
			{
				// As in GetLinks, target must be non-null whenever source has links.
				if(target.Equals(link.Inheritor))
				{
					// The first matching link in store order is returned and any later match is
					// ignored. Use GetLinks to see every link between the pair.
					return link;
				}
			}
			// Null means source has no Inheritance link to target in that direction.
			return null;
		}
		#endregion
	}
	#endregion

	#region DomainTypeReferencesDomainRoles Domain Relationship

	/// <summary>
	/// DomainRelationship DomainTypeReferencesDomainRoles.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("1289e906-41cd-4db5-a221-7b5fe91822e7")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class DomainTypeReferencesDomainRoles : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties
		/// <summary>
		/// DomainTypeReferencesDomainRolesDomainClassId
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x1289e906, 0x41cd, 0x4db5, 0xa2, 0x21, 0x7b, 0x5f, 0xe9, 0x18, 0x22, 0xe7);

		/// <summary>
		/// Initializes a new instance of <see cref="DomainTypeReferencesDomainRoles"/>.
		/// </summary>
		/// <param name="source"><see cref="DomainType"/> to relate.</param>
		/// <param name="target"><see cref="DomainRole"/> to relate.</param>
		public DomainTypeReferencesDomainRoles(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.DomainRole target) : base((source != null ? source.Partition : null), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId, target)}, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="DomainTypeReferencesDomainRoles"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="RoleAssignment"/> for the new <see cref="DomainTypeReferencesDomainRoles"/></param>
		public DomainTypeReferencesDomainRoles(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : this(store, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="DomainTypeReferencesDomainRoles"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="RoleAssignment"/> for the new <see cref="DomainTypeReferencesDomainRoles"/></param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.</param>
		public DomainTypeReferencesDomainRoles(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : base((store != null ? store.DefaultPartitionForClass(DomainTypeReferencesDomainRoles.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="DomainTypeReferencesDomainRoles"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="RoleAssignment"/> for the new <see cref="DomainTypeReferencesDomainRoles"/></param>
		public DomainTypeReferencesDomainRoles(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="DomainTypeReferencesDomainRoles"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="RoleAssignment"/> for the new <see cref="DomainTypeReferencesDomainRoles"/></param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.</param>
		public DomainTypeReferencesDomainRoles(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region Role id fields

		/// <summary>
		/// DomainRole 'DomainType'.
		/// </summary>
		public static readonly global::System.Guid DomainTypeDomainRoleId = new global::System.Guid(0x4ab6ed0b, 0x5111, 0x471b, 0x8c, 0xbd, 0x06, 0x50, 0xdb, 0x2d, 0xfa, 0xd5);
		/// <summary>
		/// DomainRole 'DomainRole'.
		/// </summary>
		public static readonly global::System.Guid DomainRoleDomainRoleId = new global::System.Guid(0x42e3ef60, 0x8bc3, 0x4c9b, 0xbd, 0x4f, 0xbf, 0xd4, 0x85, 0xd1, 0xd4, 0x9b);
		#endregion
		#region Domain role 'DomainType' getter and setter methods

		/// <summary>
		/// Gets the single linked element that plays the role of 'DomainType'. Get the <see cref="global::Telerik.Data.Dsl.DomainType"/> target which is referenced by this instance of <see cref="DomainTypeReferencesDomainRoles"/> across the <see cref="DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId"/> role.
		/// </summary>
		/// <value>The <see cref="global::Telerik.Data.Dsl.DomainType"/> instance which participates in this relationship in the DomainRole that is represented by this property, or <c>null</c>.</value>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("4ab6ed0b-5111-471b-8cbd-0650db2dfad5")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="DomainRoles", PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainType.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainType DomainType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The player of the DomainType role is read from this link with a direct cast.
				return (global::Telerik.Data.Dsl.DomainType)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This re-points the link's DomainType end. The DomainRole end stays as it is.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId, value);
			}
		}
		/// <summary>
		/// Retrieves a linked element collection that plays the role of 'DomainType'.
		/// </summary>
		/// <param name="element"><see cref="global::Telerik.Data.Dsl.DomainRole"/> that is used in the search.</param>
		/// <returns>Get the <see cref="global::Telerik.Data.Dsl.DomainType"/> targets which are referenced by the specified <see cref="global::Telerik.Data.Dsl.DomainRole"/> instance across the <see cref="DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId"/> role.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType> GetDomainTypes(global::Telerik.Data.Dsl.DomainRole element)
		{
			// The element passed in is a DomainRole, so the collection starts from
			// DomainRoleDomainRoleId and holds the DomainType players at the other end. That role
			// is ZeroMany, so one DomainRole can be linked to many DomainTypes.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType>, global::Telerik.Data.Dsl.DomainType>(element, DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId);
		}
		#endregion
		#region Domain role 'DomainRole' getter and setter methods

		/// <summary>
		/// Gets the single linked element that plays the role of 'DomainRole'. Get the <see cref="global::Telerik.Data.Dsl.DomainRole"/> target which is referenced by this instance of <see cref="DomainTypeReferencesDomainRoles"/> across the <see cref="DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId"/> role.
		/// </summary>
		/// <value>The <see cref="global::Telerik.Data.Dsl.DomainRole"/> instance which participates in this relationship in the DomainRole that is represented by this property, or <c>null</c>.</value>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("42e3ef60-8bc3-4c9b-bd4f-bfd485d1d49b")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainRole.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DomainTypes", PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainRole.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeReferencesDomainRoles/DomainRole.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainRole DomainRole
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The player of the DomainRole role is read from this link with a direct cast.
				return (global::Telerik.Data.Dsl.DomainRole)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This re-points the link's DomainRole end. The DomainType end stays as it is.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId, value);
			}
		}
		/// <summary>
		/// Retrieves a linked element collection that plays the role of 'DomainRole'.
		/// </summary>
		/// <param name="element"><see cref="global::Telerik.Data.Dsl.DomainType"/> that is used in the search.</param>
		/// <returns>Get the <see cref="global::Telerik.Data.Dsl.DomainRole"/> targets which are referenced by the specified <see cref="global::Telerik.Data.Dsl.DomainType"/> instance across the <see cref="DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId"/> role.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainRole> GetDomainRoles(global::Telerik.Data.Dsl.DomainType element)
		{
			// The element passed in is a DomainType, so the collection starts from
			// DomainTypeDomainRoleId and yields the DomainRole players at the other end. That end
			// is also ZeroMany.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainRole>, global::Telerik.Data.Dsl.DomainRole>(element, DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId);
		}
		#endregion

		#region Explicit role based getters
		/// <summary>
		/// Retrieves a linked element collection across the <see cref="DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId"/> role based on the specified target role instance.
		/// </summary>
		/// <param name="domainTypeInstance">Source ModelElement to start search from.</param>
		/// <returns>List of this relationship instances encountered in the search.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles> GetLinksToDomainRoles(global::Telerik.Data.Dsl.DomainType domainTypeInstance)
		{
			// These are the links in which domainTypeInstance plays the DomainType role, one per
			// DomainRole it references.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles>(domainTypeInstance, DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId);
		}
		/// <summary>
		/// Retrieves a linked element collection across the <see cref="DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId"/> role based on the specified target role instance.
		/// </summary>
		/// <param name="domainRoleInstance">Source ModelElement to start search from.</param>
		/// <returns>List of this relationship instances encountered in the search.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles> GetLinksToDomainTypes(global::Telerik.Data.Dsl.DomainRole domainRoleInstance)
		{
			// These are the links in which domainRoleInstance plays the DomainRole role, one per
			// DomainType that references it.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles>(domainRoleInstance, DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId);
		}
		#endregion
		
		#region Explicit role based link getters

		/// <summary>
		/// Gets an instance of this relationship based on its role players.
		/// </summary>
		/// <param name="source">Instance of <see cref="global::Telerik.Data.Dsl.DomainType"/> that plays the role of <see cref="DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId"/> in the relationship.</param>
		/// <param name="target">Instance of <see cref="global::Telerik.Data.Dsl.DomainRole"/> that plays the role of <see cref="DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId"/> in the relationship.</param>
		/// <returns>Readonly Collection of <see cref="DomainTypeReferencesDomainRoles"/> instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles> GetLinks(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.DomainRole target)
		{
			global::System.Collections.Generic.List<DomainTypeReferencesDomainRoles> identifiedLinks = new global::System.Collections.Generic.List<DomainTypeReferencesDomainRoles>();
			// Only links in which source plays the DomainType role are scanned. Both ends of this
			// relationship are ZeroMany, so the scan covers every DomainRole that source is linked
			// to.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles> linksToCheck = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles>(source, DomainTypeDomainRoleId);
			
			foreach(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles link in linksToCheck)
			{
				// The comparison is called on target, so a null target throws whenever source has
				// links.
				if(target.Equals(link.DomainRole))
				{
					identifiedLinks.Add(link);
				}
			}
			// Callers get a read-only view of the list, which is empty and not null when nothing
			// matches.
			return identifiedLinks.AsReadOnly();
		}

		/// <summary>
		/// Gets an instance of this relationship based on its role players.
		/// </summary>
		/// <param name="source">Instance of <see cref="global::Telerik.Data.Dsl.DomainType"/> that plays the role of <see cref="DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId"/> in the relationship.</param>
		/// <param name="target">Instance of <see cref="global::Telerik.Data.Dsl.DomainRole"/> that plays the role of <see cref="DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId"/> in the relationship.</param>
		/// <returns>Instance of <see cref="DomainTypeReferencesDomainRoles"/>.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles GetLink(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.DomainRole target)
		{
			// The scan covers links from source's DomainType side, as GetLinks does.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles> linksToCheck = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles>(source, DomainTypeDomainRoleId);
			
			foreach(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles link in linksToCheck)
			{
				// As in GetLinks, target must be non-null whenever source has any link.
				if(target.Equals(link.DomainRole))
				{
					// The first match in store order is returned. GetLinks returns every matching
					// link.
					return link;
				}
			}
			// Null means no DomainTypeReferencesDomainRoles link joins source to target.
			return null;
		}
		#endregion
	}
	#endregion

	#endregion
}
#pragma warning restore 1591
