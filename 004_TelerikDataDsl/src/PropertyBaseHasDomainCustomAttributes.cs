/*
 * Defines the embedding relationship that links a PropertyBase, as source, to the
 * DomainCustomAttribute elements it owns, as target, and gives typed static helpers for reading
 * and changing those links. Every helper goes through the modeling framework's DomainRoleInfo or
 * ModelElement role APIs, keyed by the role GUIDs declared at the end of the class, so those ids
 * must match the DomainObjectId attributes on the two role properties. The source role is ZeroMany
 * and copies the link and the attribute along with the PropertyBase; the target role is ZeroOne,
 * propagates delete and does not propagate copy. The constructor overloads all end in the
 * framework's partition-based base constructor: store overloads resolve the default partition for
 * DomainClassId, and the source/target overload uses the source's partition.
 */
namespace Telerik.Data.Dsl
{
	#region PropertyBaseHasDomainCustomAttributes relationship

	#region PropertyBaseHasDomainCustomAttributes domain class

	/// <summary>
	/// DomainRelationship PropertyBaseHasDomainCustomAttributes.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("faf188a7-a01b-4238-a9df-9041325bed2d")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding=true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	public class PropertyBaseHasDomainCustomAttributes : global::Microsoft.VisualStudio.Modeling.ElementLink
	{

		#region Constructor, domain class Id

		/// <summary>
		/// PropertyBaseHasDomainCustomAttributes domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xfaf188a7, 0xa01b, 0x4238, 0xa9, 0xdf, 0x90, 0x41, 0x32, 0x5b, 0xed, 0x2d);

		/// <summary>
		/// PropertyBaseHasDomainCustomAttributes domain relationship constructor.
		/// </summary>
		public PropertyBaseHasDomainCustomAttributes(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// PropertyBaseHasDomainCustomAttributes domain relationship constructor.
		/// </summary>
		public PropertyBaseHasDomainCustomAttributes(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				this((store != null) ? store.DefaultPartitionForClass(PropertyBaseHasDomainCustomAttributes.DomainClassId) : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// PropertyBaseHasDomainCustomAttributes domain relationship constructor.
		/// </summary>
		public PropertyBaseHasDomainCustomAttributes(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				this((store != null) ? store.DefaultPartitionForClass(PropertyBaseHasDomainCustomAttributes.DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// PropertyBaseHasDomainCustomAttributes domain relationship constructor.
		/// </summary>
		public PropertyBaseHasDomainCustomAttributes(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Domain relationship constructor.
		/// </summary>
		public PropertyBaseHasDomainCustomAttributes(PropertyBase source, DomainCustomAttribute target)
			: 
				base((source != null) ? source.Partition : null, new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
					new Microsoft.VisualStudio.Modeling.RoleAssignment(PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId, source),
					new Microsoft.VisualStudio.Modeling.RoleAssignment(PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, target)}, null)
		{
		}

		#endregion

		#region Accessor and ResolveLinks methods

		#region PropertyBase domain role accessor methods

		/// <summary>
		/// Gets the DomainCustomAttributes collection.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttribute> GetDomainCustomAttributes(PropertyBase element)
		{
			// Returns the attributes reached from element through the PropertyBase role, typed as
			// DomainCustomAttribute. The collection is looked up by PropertyBaseDomainRoleId, so
			// an element with no links yields an empty collection rather than null.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttribute>, global::Telerik.Data.Dsl.DomainCustomAttribute>(element, PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId);
		}

		/// <summary>
		/// Gets the PropertyBaseHasDomainCustomAttributes links from the given PropertyBase to its DomainCustomAttributes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> GetLinksToDomainCustomAttributes(PropertyBase propertyBaseInstance)
		{
			// Unlike GetDomainCustomAttributes, this yields the link objects themselves, in a
			// read-only collection. Use it when the caller needs the relationship instances, for
			// example to inspect or delete a specific link, rather than the attributes at the
			// other end.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<PropertyBaseHasDomainCustomAttributes>(propertyBaseInstance, PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId);
		}

		/// <summary>
		/// Gets the PropertyBase playing the PropertyBase role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("59a8434a-544a-40fe-8a27-d19f300ed25f")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/PropertyBase.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/PropertyBase.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "DomainCustomAttributes", PropertyDisplayNameKey = "Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/PropertyBase.PropertyDisplayName", PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::Telerik.Data.Dsl.PropertyBase PropertyBase
		{
			// DebuggerStepThrough makes the debugger step over this accessor instead of into it,
			// as on the other helpers here.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// GetRolePlayer returns a plain ModelElement, so the direct cast throws if the
				// source end holds some other element type; an unassigned role comes back as null.
				return (global::Telerik.Data.Dsl.PropertyBase)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId);
			}
			// Same stepping behavior as the getter above.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this existing link to a different source element; the link itself stays,
				// only its PropertyBase end changes.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the PropertyBase that owns the given DomainCustomAttribute.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.PropertyBase GetPropertyBase(DomainCustomAttribute element)
		{
			// Starts from the attribute's side, the DomainCustomAttribute role, and returns the
			// element at the opposite end. The 'as' cast gives null instead of throwing when there
			// is no owner or it is not a PropertyBase.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId) as global::Telerik.Data.Dsl.PropertyBase;
		}

		/// <summary>
		/// Sets the PropertyBase that owns the given DomainCustomAttribute.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetPropertyBase(DomainCustomAttribute element, PropertyBase newPropertyBase)
		{
			// Reassigns the owner through the attribute's role, so the caller need not find the
			// link first as with the PropertyBase property setter.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, newPropertyBase);
		}

		#endregion

		#region DomainCustomAttribute domain role accessor methods

		/// <summary>
		/// Gets the PropertyBaseHasDomainCustomAttributes link from the given DomainCustomAttribute to its PropertyBase.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes GetLinkToPropertyBase(DomainCustomAttribute domainCustomAttributeInstance)
		{
			// Looks up links where the attribute plays the target role; the ZeroOne multiplicity
			// on that role means at most one such link is expected.
			System.Collections.Generic.IList<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<PropertyBaseHasDomainCustomAttributes>(domainCustomAttributeInstance, PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId);
			// No link gives null; otherwise the first link is returned, so any extra links past
			// the first are ignored here.
			return ((links.Count == 0) ? null : links[0]);
		}

		/// <summary>
		/// Gets the DomainCustomAttribute playing the DomainCustomAttribute role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("aa4c7a6b-dc33-4430-86e5-e47bb0c30588")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/DomainCustomAttribute.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/DomainCustomAttribute.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "PropertyBase", PropertyDisplayNameKey = "Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/DomainCustomAttribute.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		public virtual global::Telerik.Data.Dsl.DomainCustomAttribute DomainCustomAttribute
		{
			// Same stepping behavior as on the source role accessor.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Mirror of the PropertyBase getter: a wrong element type at the target end makes
				// the cast throw.
				return (global::Telerik.Data.Dsl.DomainCustomAttribute)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId);
			}
			// Same stepping behavior as the getter above.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Points this link at a different attribute while keeping the same owning
				// PropertyBase.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, value);
			}
		}

		#endregion

		#region Link query

		/// <summary>
		/// Get the first instance of the relationship PropertyBaseHasDomainCustomAttributes in which PropertyBase and DomainCustomAttribute play the given roles.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes GetLink(PropertyBase source, DomainCustomAttribute target)
		{
			// Collects every link going out of source, then filters by target below; the work
			// grows with how many attributes the source owns.
			System.Collections.Generic.IList<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes>(source, PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId);
			// Links are checked in the order the framework returns them, and the loop stops at the
			// first match.
			foreach (global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes relLink in links)
			{
                // Equals is called on target, so target must not be null whenever source has at
                // least one link; relLink's attribute may be null without harm here.
                if (target.Equals(relLink.DomainCustomAttribute))
				{
					// Returns immediately, so when duplicate links join the same pair only the
					// first one is reported.
					return relLink;
				}
			}
			// No link between this source and target, including when source has no links at all.
			return null;
		}

		/// <summary>
		/// Get all instances of the relationship PropertyBaseHasDomainCustomAttributes in which PropertyBase and DomainCustomAttribute play the given roles.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> GetLinks(PropertyBase source, DomainCustomAttribute target)
		{
			// A fresh list, so the result is independent of the framework's link list gathered on
			// the next line.
			System.Collections.Generic.List<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> foundLinks = new System.Collections.Generic.List<PropertyBaseHasDomainCustomAttributes>();
			// Same lookup as in GetLink: every link where source plays the PropertyBase role.
			System.Collections.Generic.IList<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<PropertyBaseHasDomainCustomAttributes>(source, PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId);
			// Unlike GetLink, the scan runs to the end so that every matching link is kept.
			foreach (global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes relLink in links)
			{
                // As in GetLink, target is dereferenced and must be non-null when any link exists.
                if (target.Equals(relLink.DomainCustomAttribute))
				{
					// More than one entry appears only if the same PropertyBase is linked to the
					// same attribute more than once; for example three links from source, two of
					// them to target, give a result of two.
					foundLinks.Add(relLink);
				}
			}
			// Wraps the list read-only; no matches give an empty collection, never null.
			return foundLinks.AsReadOnly();
		}

		#endregion

		#endregion

		#region Domain role Ids

		/// <summary>
		/// PropertyBaseHasDomainCustomAttributes domain role "PropertyBase" Id.
		/// </summary>
		public static readonly global::System.Guid PropertyBaseDomainRoleId = new global::System.Guid(0x59a8434a, 0x544a, 0x40fe, 0x8a, 0x27, 0xd1, 0x9f, 0x30, 0x0e, 0xd2, 0x5f);

		/// <summary>
		/// PropertyBaseHasDomainCustomAttributes domain role "DomainCustomAttribute" Id.
		/// </summary>
		public static readonly global::System.Guid DomainCustomAttributeDomainRoleId = new global::System.Guid(0xaa4c7a6b, 0xdc33, 0x4430, 0x86, 0xe5, 0xe4, 0x7b, 0xb0, 0xc3, 0x05, 0x88);

		#endregion
	}

	#endregion

	#endregion
}
