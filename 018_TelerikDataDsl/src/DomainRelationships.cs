/*
 * Two embedding relationships of a Visual Studio Modeling SDK domain model are declared here.
 * DomainTypeHasProperties links a DomainType to its Property children, and DomainTypeHasMethods
 * links a DomainType to its Method children. Each is an ElementLink whose two ends are identified
 * by Guid role ids, and the constructors place a new link in the source's partition or in the
 * store's default partition for the class. The instance properties and static helpers read or
 * change ends through DomainRoleInfo or ModelElement using those ids. The source role is ZeroMany
 * and the target role is One with PropagatesDelete, so a DomainType may own any number of children
 * while each child has a single owner.
 */
namespace Telerik.Data.Dsl
{
	#region DomainTypeHasProperties domain class

	/// <summary>
	/// DomainClass DomainTypeHasProperties.
	/// </summary>
	[System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("1f6d9c14-b162-45d3-82b2-f99b85f20fbc")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasProperties.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeHasProperties.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	public class DomainTypeHasProperties : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties

		/// <summary>
		/// DomainRelationship DomainTypeHasProperties.
		/// </summary>
		public DomainTypeHasProperties(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Property target)
			: base((source != null) ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// DomainRelationship DomainTypeHasProperties.
		/// </summary>
		public DomainTypeHasProperties(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainClassId) : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// DomainRelationship DomainTypeHasProperties.
		/// </summary>
		public DomainTypeHasProperties(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// DomainRelationship DomainTypeHasProperties.
		/// </summary>
		public DomainTypeHasProperties(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// DomainRelationship DomainTypeHasProperties.
		/// </summary>
		public DomainTypeHasProperties(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// DomainClass Id for DomainTypeHasProperties.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x1f6d9c14,0xb162,0x45d3,0x82,0xb2,0xf9,0x9b,0x85,0xf2,0x0f,0xbc);

		#endregion
		#region Domain roles

		/// <summary>
		/// DomainType domain role Id.
		/// </summary>
		public static readonly global::System.Guid DomainTypeDomainRoleId = new global::System.Guid(0x5a761813,0x3686,0x4c2c,0xb7,0x61,0x55,0xbe,0x02,0x0f,0x52,0xab);

		/// <summary>
		/// DomainRole DomainType.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("5a761813-3686-4c2c-b761-55be020f52ab")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Properties", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainTypeHasProperties/DomainType.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasProperties/DomainType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeHasProperties/DomainType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainType DomainType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element at the source end of this link by DomainTypeDomainRoleId and
				// casts it directly, so unlike the static GetDomainType below, a player of another
				// type throws here instead of giving null.
				return (global::Telerik.Data.Dsl.DomainType)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces only the DomainType end of this existing link; the Property end is
				// untouched, so the same link, carrying the same Property, now hangs under another
				// owner.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the linked DomainType instance related to the Property instance.
		/// </summary>
		/// <param name="element"></param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainType GetDomainType(global::Telerik.Data.Dsl.Property element)
		{
			// Navigates from the Property side: PropertyDomainRoleId is the role the Property
			// itself plays, and GetLinkedElement returns the element across the link from it. The
			// as cast gives null rather than throwing when the result is not a DomainType, and a
			// null result also stays null.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId) as global::Telerik.Data.Dsl.DomainType;
		}

		/// <summary>
		/// Sets the linked DomainType instance related to the Property instance.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="newDomainType"></param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetDomainType(global::Telerik.Data.Dsl.Property element, global::Telerik.Data.Dsl.DomainType newDomainType)
		{
			// Uses the Property's own role id, so newDomainType becomes the element at the far end
			// of this relationship from element; passing DomainTypeDomainRoleId here would address
			// the wrong end.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId, newDomainType);
		}

		/// <summary>
		/// Property domain role Id.
		/// </summary>
		public static readonly global::System.Guid PropertyDomainRoleId = new global::System.Guid(0x835e882d,0xe97d,0x4b0c,0xb9,0x44,0x6d,0xa2,0xa6,0x0d,0xa1,0x37);

		/// <summary>
		/// DomainRole Property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("835e882d-e97d-4b0c-b944-6da2a60da137")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DomainType", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainTypeHasProperties/Property.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasProperties/Property.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeHasProperties/Property.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.Property Property
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Mirror of the DomainType getter for the target end, keyed by
				// PropertyDomainRoleId; the direct cast again means a non-Property player would
				// throw.
				return (global::Telerik.Data.Dsl.Property)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Swaps which Property this link points at while keeping its DomainType; because
				// the target role is marked PropagatesDelete, whichever Property is on this link
				// when it is deleted is the element removed with it.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the linked Property instances related to the DomainType instance.
		/// </summary>
		/// <param name="element"></param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Property> GetProperties(global::Telerik.Data.Dsl.DomainType element)
		{
			// Starts at the DomainType, which plays DomainTypeDomainRoleId, and asks the framework
			// for the collection of elements at the other end of its links. The collection is
			// built by the framework, not by this method, and holds the Property of every
			// DomainTypeHasProperties link from element, empty when it owns none.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Property>, global::Telerik.Data.Dsl.Property>(element, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId);
		}

		/// <summary>
		/// Gets a read-only collection of Telerik.Data.Dsl.DomainTypeHasProperties instances that target the current type instance.
		/// </summary>
		/// <param name="domainTypeInstance">look up the navigation</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainTypeHasProperties> GetLinksToProperties(global::Telerik.Data.Dsl.DomainType domainTypeInstance)
		{
			// Returns the link objects rather than the Property elements, for callers that need an
			// ElementLink itself, for example to inspect or delete one particular link; every link
			// in which domainTypeInstance plays the source role is included.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasProperties>(domainTypeInstance, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId); 
		}

		/// <summary>
		/// Gets the Telerik.Data.Dsl.DomainTypeHasProperties that targets the current type instance.
		/// </summary>
		/// <param name="propertyInstance">look up the navigation</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainTypeHasProperties GetLinkToDomainType(global::Telerik.Data.Dsl.Property propertyInstance)
		{
			// Looks up, from the Property side, all DomainTypeHasProperties links in which
			// propertyInstance plays the target role.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainTypeHasProperties> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasProperties>(propertyInstance, global::Telerik.Data.Dsl.DomainTypeHasProperties.PropertyDomainRoleId);
			// A Property with no owner yields an empty list, and null is returned here instead of
			// indexing into it.
			if (links.Count == 0)
				return null;

			// The target role has multiplicity One, so a Property is expected in at most one such
			// link; only the first entry is returned and any later ones are ignored.
			return links[0];
		}
		/// <summary>
		/// Gets a linked ReadOnlyCollection of DomainTypeHasProperties instances
		/// </summary>
		/// <param name="source">Instance of DomainType</param>
		/// <param name="target">Instance of Property</param>
		/// <returns>A ReadOnlyCollection of the links between source and target; empty if there are none.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainTypeHasProperties> GetLinks(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Property target)
		{
			// Collects every link from source to target, so a pair linked more than once
			// contributes each of its links; the list stays local and is only handed out wrapped.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainTypeHasProperties> linkedList = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainTypeHasProperties>();
			// Only links in which source plays the DomainType role are scanned; links that touch
			// target through other relationships are not considered.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainTypeHasProperties> elementLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasProperties>(source, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId);
			// A linear scan over the source's links: for a DomainType owning P1, P2 and P3 with
			// target P2, three comparisons run and the result holds one link.
			foreach (global::Telerik.Data.Dsl.DomainTypeHasProperties elementLink in elementLinks)
			{
				// Equals is called on target, so target must be non-null whenever source has at
				// least one link; with no links the body never runs and an empty collection comes
				// back even for a null target.
				if (target.Equals(elementLink.Property))
					linkedList.Add(elementLink);
			}

			// AsReadOnly wraps the local list, and since nothing else keeps a reference to that
			// list, the returned view does not change afterwards.
			return linkedList.AsReadOnly();
		}
		/// <summary>
		/// Gets a linked DomainTypeHasProperties instance
		/// </summary>
		/// <param name="source">Instance of DomainType</param>
		/// <param name="target">Instance of Property</param>
		/// <returns>The first link between source and target, otherwise null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainTypeHasProperties GetLink(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Property target)
		{
			// Same lookup as GetLinks, but it returns at the first match instead of building a
			// list.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainTypeHasProperties> elementLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasProperties>(source, global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainTypeDomainRoleId);
			foreach (global::Telerik.Data.Dsl.DomainTypeHasProperties elementLink in elementLinks)
			{
				// For a DomainType owning P1 and P2 with target P2, the loop compares P1, fails,
				// compares P2 and returns that link at once; any later links are never examined.
				// The same non-null rule on target holds as in GetLinks.
				if (target.Equals(elementLink.Property))
					return elementLink;
			}

			// Reached when source has no links or none of them points at target; null here means
			// the two are not linked.
			return null;
		}
		#endregion
	}

	#endregion

	#region DomainTypeHasMethods domain class

	/// <summary>
	/// DomainClass DomainTypeHasMethods.
	/// </summary>
	[System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("58e0c8cc-f8c7-47dd-9bc8-ad1976f1d192")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasMethods.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeHasMethods.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	public class DomainTypeHasMethods : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties

		/// <summary>
		/// DomainRelationship DomainTypeHasMethods.
		/// </summary>
		public DomainTypeHasMethods(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Method target)
			: base((source != null) ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// DomainRelationship DomainTypeHasMethods.
		/// </summary>
		public DomainTypeHasMethods(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainClassId) : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// DomainRelationship DomainTypeHasMethods.
		/// </summary>
		public DomainTypeHasMethods(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// DomainRelationship DomainTypeHasMethods.
		/// </summary>
		public DomainTypeHasMethods(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// DomainRelationship DomainTypeHasMethods.
		/// </summary>
		public DomainTypeHasMethods(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// DomainClass Id for DomainTypeHasMethods.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x58e0c8cc,0xf8c7,0x47dd,0x9b,0xc8,0xad,0x19,0x76,0xf1,0xd1,0x92);

		#endregion
		#region Domain roles

		/// <summary>
		/// DomainType domain role Id.
		/// </summary>
		public static readonly global::System.Guid DomainTypeDomainRoleId = new global::System.Guid(0xd1c6fe51,0xba6a,0x455e,0x9b,0x0d,0xcf,0x95,0xd5,0x4e,0x7f,0xe1);

		/// <summary>
		/// DomainRole DomainType.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("d1c6fe51-ba6a-455e-9b0d-cf95d54e7fe1")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Methods", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainTypeHasMethods/DomainType.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasMethods/DomainType.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeHasMethods/DomainType.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainType DomainType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the owning DomainType of this Method link through DomainTypeDomainRoleId
				// of this class, a different id from the one used by DomainTypeHasProperties, so
				// the two relationships never see each other's links.
				return (global::Telerik.Data.Dsl.DomainType)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this link to another owner; the Method stays attached to the link, so the
				// Method changes owner with it.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the linked DomainType instance related to the Method instance.
		/// </summary>
		/// <param name="element"></param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainType GetDomainType(global::Telerik.Data.Dsl.Method element)
		{
			// Walks from the Method, which plays MethodDomainRoleId, to the element across the
			// link; the as cast yields null instead of an exception when nothing of type
			// DomainType comes back.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId) as global::Telerik.Data.Dsl.DomainType;
		}

		/// <summary>
		/// Sets the linked DomainType instance related to the Method instance.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="newDomainType"></param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetDomainType(global::Telerik.Data.Dsl.Method element, global::Telerik.Data.Dsl.DomainType newDomainType)
		{
			// Keyed by the Method's own role id, so newDomainType is set as the element opposite
			// element in a DomainTypeHasMethods link; it has no effect on any
			// DomainTypeHasProperties links.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId, newDomainType);
		}

		/// <summary>
		/// Method domain role Id.
		/// </summary>
		public static readonly global::System.Guid MethodDomainRoleId = new global::System.Guid(0xac87a914,0xcb7e,0x4082,0xbf,0xbb,0x0b,0xaa,0xf2,0x7e,0xcf,0x28);

		/// <summary>
		/// DomainRole Method.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("ac87a914-cb7e-4082-bfbb-0baaf27ecf28")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DomainType", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainTypeHasMethods/Method.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainTypeHasMethods/Method.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainTypeHasMethods/Method.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.Method Method
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Target-end getter keyed by MethodDomainRoleId, with the same direct cast as the
				// other role getters.
				return (global::Telerik.Data.Dsl.Method)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Points this link at a different Method while the owner stays; with
				// PropagatesDelete on the Method role, the Method on the link when it is deleted
				// is the one removed with it.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the linked Method instances related to the DomainType instance.
		/// </summary>
		/// <param name="element"></param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Method> GetMethods(global::Telerik.Data.Dsl.DomainType element)
		{
			// Gives the Method elements of every DomainTypeHasMethods link in which element plays
			// the source role, in a collection produced by the framework; a DomainType with no
			// methods yields an empty collection.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Method>, global::Telerik.Data.Dsl.Method>(element, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId);
		}

		/// <summary>
		/// Gets a read-only collection of Telerik.Data.Dsl.DomainTypeHasMethods instances that target the current type instance.
		/// </summary>
		/// <param name="domainTypeInstance">look up the navigation</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainTypeHasMethods> GetLinksToMethods(global::Telerik.Data.Dsl.DomainType domainTypeInstance)
		{
			// Hands back the DomainTypeHasMethods links themselves rather than their Method ends,
			// covering every link owned by domainTypeInstance.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasMethods>(domainTypeInstance, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId); 
		}

		/// <summary>
		/// Gets the Telerik.Data.Dsl.DomainTypeHasMethods that targets the current type instance.
		/// </summary>
		/// <param name="methodInstance">look up the navigation</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainTypeHasMethods GetLinkToDomainType(global::Telerik.Data.Dsl.Method methodInstance)
		{
			// Collects the links in which methodInstance plays the Method role.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainTypeHasMethods> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasMethods>(methodInstance, global::Telerik.Data.Dsl.DomainTypeHasMethods.MethodDomainRoleId);
			// An unowned Method gives an empty list, and null is returned before any indexing.
			if (links.Count == 0)
				return null;

			// Multiplicity One on the Method role means at most one link is expected, so the first
			// is taken as the answer and any others are skipped.
			return links[0];
		}
		/// <summary>
		/// Gets a linked ReadOnlyCollection of DomainTypeHasMethods instances
		/// </summary>
		/// <param name="source">Instance of DomainType</param>
		/// <param name="target">Instance of Method</param>
		/// <returns>A ReadOnlyCollection of the links between source and target; empty if there are none.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainTypeHasMethods> GetLinks(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Method target)
		{
			// Gathers every DomainTypeHasMethods link joining source to target; the list is local
			// and later returned only as a read-only wrapper.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainTypeHasMethods> linkedList = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainTypeHasMethods>();
			// Scans links from the source side only, using the DomainType role id of this class.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainTypeHasMethods> elementLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasMethods>(source, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId);
			// Each owned link is visited once: a DomainType with methods M1 and M2 and target M1
			// gives two comparisons and one result.
			foreach (global::Telerik.Data.Dsl.DomainTypeHasMethods elementLink in elementLinks)
			{
				// target.Equals needs a non-null target once source has any link; an owner with no
				// links returns an empty collection without ever touching target.
				if (target.Equals(elementLink.Method))
					linkedList.Add(elementLink);
			}

			// The wrapper reflects the local list, which no other code holds, so the result is
			// fixed once returned.
			return linkedList.AsReadOnly();
		}
		/// <summary>
		/// Gets a linked DomainTypeHasMethods instance
		/// </summary>
		/// <param name="source">Instance of DomainType</param>
		/// <param name="target">Instance of Method</param>
		/// <returns>The first link between source and target, otherwise null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainTypeHasMethods GetLink(global::Telerik.Data.Dsl.DomainType source, global::Telerik.Data.Dsl.Method target)
		{
			// Same source-side scan as GetLinks, used when only one link is wanted.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainTypeHasMethods> elementLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainTypeHasMethods>(source, global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainTypeDomainRoleId);
			foreach (global::Telerik.Data.Dsl.DomainTypeHasMethods elementLink in elementLinks)
			{
				// Returns the first link whose Method equals target and stops; for methods M1, M2,
				// M3 and target M1, only one comparison runs.
				if (target.Equals(elementLink.Method))
					return elementLink;
			}

			// No link from source reaches target, including when source owns no methods, so the
			// result is null.
			return null;
		}
		#endregion
	}

	#endregion
}
