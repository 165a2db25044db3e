/*
 * Two embedding relationships of the entity diagram domain model make up an ownership tree in the
 * modeling store. A domain class owns custom attributes, and each custom attribute owns
 * parameters. Each link class exposes its two ends as role properties. It also has static helpers
 * that read or change links from either end by passing a role GUID to DomainRoleInfo or
 * ModelElement. In every helper, the role ID passed is the role the given element plays, and the
 * framework returns what sits at the opposite end. The role attributes make the child end
 * single-valued and delete-propagating, so deleting a parent's link also deletes the child.
 */
namespace Telerik.Data.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Validation;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	/// <summary>
	/// Link from a custom attribute to one of its parameters. IsEmbedding makes the attribute the
	/// owner of the parameter. The constructors only choose a partition and role assignments, then
	/// hand both to ElementLink. The first constructor takes both role players and uses the
	/// source's partition, so a null source passes a null partition to the base. The Store
	/// overloads use the store's default partition for this relationship's DomainClassId. The
	/// Partition overloads pass the caller's partition through unchanged.
	/// </summary>
	[DescriptionResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.Description", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DisplayName", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("45d8bca1-b29e-4225-bd5e-f4c8023f5b0b")]
	[DomainRelationship(IsEmbedding = true)]
	[CLSCompliant(true)]
	[DomainModelOwner(typeof(EntityDiagramsDomainModel))]
	public class DomainCustomAttributeHasDomainCustomAttributeParameters : ElementLink
	{
		#region Constructor, domain properties
		/// <summary>
		/// DomainRelationship DomainCustomAttributeHasDomainCustomAttributeParameters.
		/// </summary>
		/// <param name="source">Source DomainRole DomainCustomAttribute instance.</param>
		/// <param name="target">Target DomainRole DomainCustomAttributeParameter instance.</param>
		public DomainCustomAttributeHasDomainCustomAttributeParameters(DomainCustomAttribute source, DomainCustomAttributeParameter target) : 
				base((source == null) ? null : source.Partition, new RoleAssignment[] { new RoleAssignment(DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId, source), new RoleAssignment(DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainCustomAttributeHasDomainCustomAttributeParameters.
		/// </summary>
		/// <param name="store">The Store in which this instance should be created.</param>
		/// <param name="roleAssignments">An array of role assignments.</param>
		public DomainCustomAttributeHasDomainCustomAttributeParameters(Store store, params  RoleAssignment[] roleAssignments) : 
				base((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainCustomAttributeHasDomainCustomAttributeParameters.
		/// </summary>
		/// <param name="store">The Store in which this instance should be created.</param>
		/// <param name="roleAssignments">An array of role assignments.</param>
		/// <param name="propertyAssignments">An array of property assignments.</param>
		public DomainCustomAttributeHasDomainCustomAttributeParameters(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainCustomAttributeHasDomainCustomAttributeParameters.
		/// </summary>
		/// <param name="partition">Partition that should contain the newly created instance.</param>
		/// <param name="roleAssignments">An array of role assignments.</param>
		public DomainCustomAttributeHasDomainCustomAttributeParameters(Partition partition, params  RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainCustomAttributeHasDomainCustomAttributeParameters.
		/// </summary>
		/// <param name="partition">Partition that should contain the newly created instance.</param>
		/// <param name="roleAssignments">An array of role assignments.</param>
		/// <param name="propertyAssignments">An array of property assignments.</param>
		public DomainCustomAttributeHasDomainCustomAttributeParameters(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region DomainRole Properties
		#region DomainCustomAttribute Domain Role
		/// <summary>
		/// Returns DomainRoleId for DomainCustomAttribute DomainRole.
		/// </summary>
		public static readonly global::System.Guid DomainCustomAttributeDomainRoleId = new System.Guid(2969061679u, (ushort)19991, (ushort)18236, (byte)132, (byte)106, (byte)99, (byte)197, (byte)59, (byte)45, (byte)224, (byte)211);
		/// <summary>
		/// Gets or sets the linked DomainCustomAttribute instance.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttribute.Description", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttribute.PropertyDisplayName", PropertyName = "DomainCustomAttributeParameters", PropagatesCopy = PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity = Multiplicity.ZeroMany)]
		[DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttribute.DisplayName", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("b0f8492f-4e17-473c-846a-63c53b2de0d3")]
		public virtual global::Telerik.Data.Dsl.DomainCustomAttribute DomainCustomAttribute
		{
			// The accessors hold no field. Both go through DomainRoleInfo with the source role ID,
			// so the value is read from, and written to, the link data in the store.
			// DebuggerStepThrough makes the debugger step over them.
			[DebuggerStepThrough()]
			get
			{
				// This is a direct cast, so an unset role yields null. The static
				// GetDomainCustomAttribute helper uses "as" instead.
				return ((global::Telerik.Data.Dsl.DomainCustomAttribute)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainCustomAttributeDomainRoleId)));
			}
			[DebuggerStepThrough()]
			set
			{
				// Replaces the source end of this existing link. The parameter it embeds then
				// hangs under the new attribute.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainCustomAttributeDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets linked DomainCustomAttributeParameters instances.
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttributeParameter> GetDomainCustomAttributeParameters(global::Telerik.Data.Dsl.DomainCustomAttribute element)
		{
			// Returns the live collection of parameters for which element plays the source role.
			// Adding to or removing from it creates or deletes links of this type, rather than
			// editing a copy.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttributeParameter>, global::Telerik.Data.Dsl.DomainCustomAttributeParameter>(element, DomainCustomAttributeDomainRoleId);
		}
		
		/// <summary>
		/// Gets a list of links of type DomainCustomAttributeHasDomainCustomAttributeParameters
		/// for which DomainCustomAttribute role is played by the given domainCustomAttributeInstance
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> GetLinksToDomainCustomAttributeParameters(global::Telerik.Data.Dsl.DomainCustomAttribute domainCustomAttributeInstance)
		{
			// Returns the link objects rather than the parameters, for callers that need the links
			// themselves. The result is empty when the attribute has no parameters.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters>(domainCustomAttributeInstance, DomainCustomAttributeDomainRoleId); 
		}
		#endregion
		#region DomainCustomAttributeParameter Domain Role
		/// <summary>
		/// Returns DomainRoleId for DomainCustomAttributeParameter DomainRole.
		/// </summary>
		public static readonly global::System.Guid DomainCustomAttributeParameterDomainRoleId = new System.Guid(4129434930u, (ushort)1120, (ushort)16465, (byte)182, (byte)15, (byte)249, (byte)33, (byte)149, (byte)1, (byte)14, (byte)69);
		/// <summary>
		/// Gets or sets the linked DomainCustomAttributeParameter instance.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttributeParameter.Description", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttributeParameter.PropertyDisplayName", PropertyName = "DomainCustomAttribute", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, PropagatesDelete = true, Multiplicity = Multiplicity.One)]
		[DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttributeParameter.DisplayName", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("f6222d32-0460-4051-b60f-f92195010e45")]
		public virtual global::Telerik.Data.Dsl.DomainCustomAttributeParameter DomainCustomAttributeParameter
		{
			// Same pattern as the source role, keyed by the target role ID. The target role is
			// marked Multiplicity One and PropagatesDelete, so each parameter sits under a single
			// attribute and goes away with its link.
			[DebuggerStepThrough()]
			get
			{
				// Reads the parameter end, which is the embedded child of this link.
				return ((global::Telerik.Data.Dsl.DomainCustomAttributeParameter)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainCustomAttributeParameterDomainRoleId)));
			}
			[DebuggerStepThrough()]
			set
			{
				// Points this link at a different parameter, while the attribute end stays as it
				// is.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainCustomAttributeParameterDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets reference to linked DomainCustomAttribute instance.
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainCustomAttribute GetDomainCustomAttribute(global::Telerik.Data.Dsl.DomainCustomAttributeParameter element)
		{
			// The role ID is the one the given parameter plays. GetLinkedElement returns the
			// player at the opposite end, which is the owning attribute. The "as" cast gives null
			// when that player is some other type, and the result is also null when the parameter
			// has no link.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, DomainCustomAttributeParameterDomainRoleId) as global::Telerik.Data.Dsl.DomainCustomAttribute;
		}
		
		/// <summary>
		/// Sets the linked DomainCustomAttribute instance.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough()]
		public static void SetDomainCustomAttribute(global::Telerik.Data.Dsl.DomainCustomAttributeParameter element, global::Telerik.Data.Dsl.DomainCustomAttribute newDomainCustomAttribute)
		{
			// Uses the same role ID as the getter. It sets who stands at the other end of the
			// parameter's link, which re-parents the parameter under newDomainCustomAttribute.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, DomainCustomAttributeParameterDomainRoleId, newDomainCustomAttribute);
		}
		
		/// <summary>
		/// Gets domainCustomAttributeParameterInstance's link to DomainCustomAttribute instance.
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters GetLinkToDomainCustomAttribute(global::Telerik.Data.Dsl.DomainCustomAttributeParameter domainCustomAttributeParameterInstance)
		{
			// Collects links where the parameter plays the target role. Because the role has
			// Multiplicity One, this is expected to hold zero or one link.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters>(domainCustomAttributeParameterInstance, DomainCustomAttributeParameterDomainRoleId);
			// An empty list means the parameter is not attached to any attribute.
			if (links.Count == 0)
			{
		         // Callers must handle null for a detached parameter.
		         return null;
			}
			else
			{
				// Only the first link is returned. Any extra links would be ignored here, since
				// the role's multiplicity does not expect them.
				return links[0];
			}
		}
		#endregion
		#endregion
		#region Collection getters
		
		/// <summary>
		/// Gets a list of links of type DomainCustomAttributeHasDomainCustomAttributeParameters
		/// for which DomainCustomAttribute role is played by the given source
		/// and DomainCustomAttributeParameter role is played by the given target
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> GetLinks(global::Telerik.Data.Dsl.DomainCustomAttribute source, global::Telerik.Data.Dsl.DomainCustomAttributeParameter target)
		{
			// Filters the source's links by target. The cost grows with the attribute's parameter
			// count. Example: an attribute with three parameters gives three Equals checks. The
			// result holds one link if target is among them, and none otherwise.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> result = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters>();
			// Scans only links where source plays the attribute role; the target end is compared
			// afterwards.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters>(source, DomainCustomAttributeDomainRoleId);
			
			// Each link's DomainCustomAttributeParameter getter is read once per iteration.
			foreach (global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters linkInstance in links)
			{
				// Equals is called on target itself. A null target therefore throws a
				// NullReferenceException as soon as source has at least one link. With no links,
				// the method returns an empty collection.
				if (target.Equals(linkInstance.DomainCustomAttributeParameter))
					result.Add(linkInstance);
			}
			// Wraps a freshly built list, so the returned collection is a snapshot and does not
			// follow later changes in the store.
			return result.AsReadOnly();
		}
		/// <summary>
		/// Gets link of type DomainCustomAttributeHasDomainCustomAttributeParameters
		/// for which DomainCustomAttribute role is played by the given source
		/// and DomainCustomAttributeParameter role is played by the given target
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters GetLink(global::Telerik.Data.Dsl.DomainCustomAttribute source, global::Telerik.Data.Dsl.DomainCustomAttributeParameter target)
		{
			// Same scan as GetLinks, but it returns at the first match instead of collecting every
			// match.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters>(source, DomainCustomAttributeDomainRoleId);
			// Links come back in the order the framework stores them, so the first match wins.
			foreach (global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters linkInstance in links)
			{
				// Same null rule as GetLinks, because target is the receiver of Equals.
				if (target.Equals(linkInstance.DomainCustomAttributeParameter))
					return linkInstance;
			}
			
			// Returns null when no link from source reaches target, including when source has no
			// links at all.
			return null;
		}
		#endregion
		#region DomainRelationship Id
		/// <summary>
		/// DomainRelationship DomainCustomAttributeHasDomainCustomAttributeParameters.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new System.Guid(1171831969u, (ushort)45726, (ushort)16933, (byte)189, (byte)94, (byte)244, (byte)200, (byte)2, (byte)63, (byte)91, (byte)11);
		#endregion
	}
}
namespace Telerik.Data.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Validation;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	/// <summary>
	/// Link from a domain class to one of its custom attributes. IsEmbedding makes the class the
	/// owner, so each attribute belongs to one class. Together with the attribute-to-parameter
	/// link, this gives the class → attribute → parameter chain. The constructors choose the
	/// partition the same way as the other link class: the source's partition, the store's default
	/// partition for DomainClassId, or the given one.
	/// </summary>
	[DescriptionResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.Description", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DisplayName", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("5dc62e6d-804a-4d07-9ecf-ab11c2a2ff3c")]
	[DomainRelationship(IsEmbedding = true)]
	[CLSCompliant(true)]
	[DomainModelOwner(typeof(EntityDiagramsDomainModel))]
	public class DomainClassHasDomainCustomAttributes : ElementLink
	{
		#region Constructor, domain properties
		/// <summary>
		/// DomainRelationship DomainClassHasDomainCustomAttributes.
		/// </summary>
		/// <param name="source">Source DomainRole DomainClass instance.</param>
		/// <param name="target">Target DomainRole DomainCustomAttribute instance.</param>
		public DomainClassHasDomainCustomAttributes(DomainClass source, DomainCustomAttribute target) : 
				base((source == null) ? null : source.Partition, new RoleAssignment[] { new RoleAssignment(DomainClassHasDomainCustomAttributes.DomainClassDomainRoleId, source), new RoleAssignment(DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainClassHasDomainCustomAttributes.
		/// </summary>
		/// <param name="store">The Store in which this instance should be created.</param>
		/// <param name="roleAssignments">An array of role assignments.</param>
		public DomainClassHasDomainCustomAttributes(Store store, params  RoleAssignment[] roleAssignments) : 
				base((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainClassHasDomainCustomAttributes.
		/// </summary>
		/// <param name="store">The Store in which this instance should be created.</param>
		/// <param name="roleAssignments">An array of role assignments.</param>
		/// <param name="propertyAssignments">An array of property assignments.</param>
		public DomainClassHasDomainCustomAttributes(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainClassHasDomainCustomAttributes.
		/// </summary>
		/// <param name="partition">Partition that should contain the newly created instance.</param>
		/// <param name="roleAssignments">An array of role assignments.</param>
		public DomainClassHasDomainCustomAttributes(Partition partition, params  RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainClassHasDomainCustomAttributes.
		/// </summary>
		/// <param name="partition">Partition that should contain the newly created instance.</param>
		/// <param name="roleAssignments">An array of role assignments.</param>
		/// <param name="propertyAssignments">An array of property assignments.</param>
		public DomainClassHasDomainCustomAttributes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region DomainRole Properties
		#region DomainClass Domain Role
		/// <summary>
		/// Returns DomainRoleId for DomainClass DomainRole.
		/// </summary>
		public static readonly global::System.Guid DomainClassDomainRoleId = new System.Guid(1382558152, (short)28475, (short)16405, (byte)168, (byte)174, (byte)134, (byte)11, (byte)72, (byte)246, (byte)98, (byte)55);
		/// <summary>
		/// Gets or sets the link to DomainClass instance.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainClass.Description", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainClass.PropertyDisplayName", PropertyName = "DomainCustomAttributes", PropagatesCopy = PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity = Multiplicity.ZeroMany)]
		[DisplayNameResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainClass.DisplayName", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("526829c8-6f3b-4015-a8ae-860b48f66237")]
		public virtual global::Telerik.Data.Dsl.DomainClass DomainClass
		{
			// The accessors delegate to DomainRoleInfo with the DomainClass role ID.
			// DebuggerStepThrough keeps the debugger from stepping into them.
			[DebuggerStepThrough()]
			get
			{
				// This is a direct cast, so an unset role comes back as null.
				return ((global::Telerik.Data.Dsl.DomainClass)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainClassDomainRoleId)));
			}
			[DebuggerStepThrough()]
			set
			{
				// Moves this link, and the custom attribute it embeds, under a different domain
				// class.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainClassDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets reference to linked DomainClass instance.
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainClass GetDomainClass(global::Telerik.Data.Dsl.DomainCustomAttribute element)
		{
			// Uses the custom attribute's own role ID, not DomainClassDomainRoleId. Element plays
			// the attribute role, and GetLinkedElement returns the opposite end, which is the
			// owning class. The result is null when the attribute is unlinked or the player is not
			// a DomainClass.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, DomainCustomAttributeDomainRoleId) as global::Telerik.Data.Dsl.DomainClass;
		}
		
		/// <summary>
		/// Sets the linked DomainClass instance.
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetDomainClass(global::Telerik.Data.Dsl.DomainCustomAttribute element, global::Telerik.Data.Dsl.DomainClass newDomainClass)
		{
			// Passes the attribute's role ID for the same reason as GetDomainClass. The call
			// re-parents element under newDomainClass.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, DomainCustomAttributeDomainRoleId, newDomainClass);
		}
		
		/// <summary>
		/// Gets linked DomainCustomAttributes instances.
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttribute> GetDomainCustomAttributes(global::Telerik.Data.Dsl.DomainClass element)
		{
			// Returns the live collection of attributes for which element plays the DomainClass
			// role. Adding to or removing from it changes the links in the store.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttribute>, global::Telerik.Data.Dsl.DomainCustomAttribute>(element, DomainClassDomainRoleId);
		}
		
		/// <summary>
		/// Gets a list of links of type DomainClassHasDomainCustomAttributes
		/// for which DomainClass role is played by the given domainClassInstance
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> GetLinksToDomainCustomAttributes(global::Telerik.Data.Dsl.DomainClass domainClassInstance)
		{
			// Returns the link objects for a class. The result is empty when the class has no
			// custom attributes.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes>(domainClassInstance, DomainClassDomainRoleId); 
		}
		#endregion
		#region DomainCustomAttribute Domain Role
		/// <summary>
		/// Returns DomainRoleId for DomainCustomAttribute DomainRole.
		/// </summary>
		public static readonly global::System.Guid DomainCustomAttributeDomainRoleId = new System.Guid(149395286u, (ushort)43685, (ushort)17592, (byte)169, (byte)23, (byte)118, (byte)150, (byte)158, (byte)107, (byte)132, (byte)144);
		/// <summary>
		/// Gets or sets the link to DomainCustomAttribute instance.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainCustomAttribute.Description", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainCustomAttribute.PropertyDisplayName", PropertyName = "DomainClass", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, PropagatesDelete = true, Multiplicity = Multiplicity.One)]
		[DisplayNameResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainCustomAttribute.DisplayName", typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("08e79756-aaa5-44b8-a917-76969e6b8490")]
		public virtual global::Telerik.Data.Dsl.DomainCustomAttribute DomainCustomAttribute
		{
			// The target role is single-valued and delete-propagating: each attribute has one
			// owning class and is deleted together with its link.
			[DebuggerStepThrough()]
			get
			{
				// Reads the attribute end, which is the embedded child.
				return ((global::Telerik.Data.Dsl.DomainCustomAttribute)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainCustomAttributeDomainRoleId)));
			}
			[DebuggerStepThrough()]
			set
			{
				// Points this link at another attribute, while the class end stays.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainCustomAttributeDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets domainCustomAttributeInstance's link to DomainClass instance.
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes GetLinkToDomainClass(global::Telerik.Data.Dsl.DomainCustomAttribute domainCustomAttributeInstance)
		{
			// Collects links where the attribute plays the target role, which is expected to be
			// zero or one.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes>(domainCustomAttributeInstance, DomainCustomAttributeDomainRoleId);
			// An empty list means the attribute is not attached to any domain class.
			if (links.Count == 0)
			{
		         // Callers get null for a detached attribute.
		         return null;
			}
			else
			{
				// Only the first link is used, since the role's Multiplicity One does not expect
				// more.
				return links[0];
			}
		}
		#endregion
		#endregion
		#region Collection getters
		
		/// <summary>
		/// Gets a list of links of type DomainClassHasDomainCustomAttributes
		/// for which DomainClass role is played by the given source
		/// and DomainCustomAttribute role is played by the given target
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> GetLinks(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.DomainCustomAttribute target)
		{
			// Builds a new list by filtering the class's attribute links against target. Example:
			// a class with two attributes, one of which is target, yields one link.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> result = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes>();
			// Walks only links where source plays the DomainClass role.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes>(source, DomainClassDomainRoleId);
			
			// The DomainCustomAttribute getter on each link reads that link's target end.
			foreach (global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes linkInstance in links)
			{
				// Equals is called on target, so target must be non-null whenever source has
				// links.
				if (target.Equals(linkInstance.DomainCustomAttribute))
					result.Add(linkInstance);
			}
			// Returns a read-only wrapper over the new list, which does not change when the store
			// later changes.
			return result.AsReadOnly();
		}
		/// <summary>
		/// Gets link of type DomainClassHasDomainCustomAttributes
		/// for which DomainClass role is played by the given source
		/// and DomainCustomAttribute role is played by the given target
		/// </summary>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes GetLink(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.DomainCustomAttribute target)
		{
			// Same lookup as GetLinks, but it stops at the first link whose target end equals
			// target.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes>(source, DomainClassDomainRoleId);
			// The first link found in the framework's order is the one returned.
			foreach (global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes linkInstance in links)
			{
				// A null target throws here once source has any link, just as in GetLinks.
				if (target.Equals(linkInstance.DomainCustomAttribute))
					return linkInstance;
			}
			
			// Returns null when source has no link to target, or no links at all.
			return null;
		}
		#endregion
		#region DomainRelationship Id
		/// <summary>
		/// DomainRelationship DomainClassHasDomainCustomAttributes.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new System.Guid(1573269101u, (ushort)32842, (ushort)19719, (byte)158, (byte)207, (byte)171, (byte)17, (byte)194, (byte)162, (byte)255, (byte)60);
		#endregion
	}
}
