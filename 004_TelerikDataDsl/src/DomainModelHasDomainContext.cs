using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
	#region DomainModelHasDomainContext domain-specialized ElementLink
	/// <summary>
	/// Represents the DomainModelHasDomainContext relationship.
	/// </summary>
	[DomainObjectId("19bb8427-9224-4e94-859c-9443d97a1aef")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[DomainRelationship(IsEmbedding = true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainContext.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainContext.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public class DomainModelHasDomainContext : ElementLink
	{
		#region Constructors, domain class Id
	
		/// <summary>
		/// DomainModelHasDomainContext domain class Id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x19bb8427, 0x9224, 0x4e94, 0x85, 0x9c, 0x94, 0x43, 0xd9, 0x7a, 0x1a, 0xef);		
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="source">Source DomainModel</param>
		/// <param name="target">Target DomainContainer</param>
		public DomainModelHasDomainContext(DomainModel source, DomainContainer target) :
				base(((source!=null) ? source.Partition : null), new RoleAssignment(DomainModelDomainRoleId, source), new RoleAssignment(DomainContainerDomainRoleId, target))
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store in which to create the element.</param>
		/// <param name="roleAssignments">Role assignments.</param>
		public DomainModelHasDomainContext(Store store, params RoleAssignment[] roleAssignments) :
				this(((store!=null) ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store in which to create the element.</param>
		/// <param name="roleAssignments">Role assignments.</param>
		/// <param name="propertyAssignments">Property assignments.</param>
		public DomainModelHasDomainContext(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) :
				this(((store!=null) ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition in which to create the element.</param>
		/// <param name="roleAssignments">Role assignments.</param>
		public DomainModelHasDomainContext(Partition partition, params RoleAssignment[] roleAssignments) :
				this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition in which to create the element.</param>
		/// <param name="roleAssignments">Role assignments.</param>
		/// <param name="propertyAssignments">Property assignments.</param>
		public DomainModelHasDomainContext(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Domain roles
		#region DomainModel domain role 0

		/// <summary>
		/// DomainModelHasDomainContext.DomainModel domain role Id.
		/// </summary>
		public readonly static Guid DomainModelDomainRoleId = new Guid(0x5ab62301, 0xf485, 0x4b04, 0x88, 0x8a, 0x27, 0x99, 0xfa, 0x18, 0x62, 0x34);
		
		/// <summary>
		/// GetLinkToDomainContext is a convenience accessor that returns a
		/// DomainModelHasDomainContext instance linking a given
		/// DomainModel with its DomainContainer.
		/// </summary>
		/// <param name="domainModelInstance">DomainModel instance</param>
		/// <returns>DomainModelHasDomainContext instance, if any, or null otherwise</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static DomainModelHasDomainContext GetLinkToDomainContext(DomainModel domainModelInstance)
		{
			// The source role is ZeroOne, so a DomainModel has at most one such link. An empty
			// list means the model has no domain context yet, and the method returns null rather
			// than throwing.
			IList<DomainModelHasDomainContext> links = DomainRoleInfo.GetElementLinks<DomainModelHasDomainContext>(domainModelInstance, DomainModelDomainRoleId);
			// Index 0 is the only possible link under the ZeroOne rule. The cast matches the
			// generic type already requested and leaves the result unchanged.
			return (links.Count > 0) ? (DomainModelHasDomainContext)links[0] : null;
		}
		
		/// <summary>
		/// Domain property 'DomainModel'.
		/// </summary>
		[DomainObjectId("5ab62301-f485-4b04-888a-2799fa186234")]
		[ReadOnly(true)]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "DomainContext", PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainModelHasDomainContext/DomainModel.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroOne)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainContext/DomainModel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainContext/DomainModel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This reads the element playing the source role of this link. The cast to
				// DomainModel relies on the role only ever being played by that type.
				return (global::Telerik.Data.Dsl.DomainModel)DomainRoleInfo.GetRolePlayer(this, DomainModelDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning here moves this existing link to another DomainModel instead of
				// creating a new link. The ZeroOne rule on the source role still applies to the
				// new player.
				DomainRoleInfo.SetRolePlayer(this, DomainModelDomainRoleId, value);
			}
		}
		#endregion
		#region DomainContainer domain role 1

		/// <summary>
		/// DomainModelHasDomainContext.DomainContainer domain role Id.
		/// </summary>
		public readonly static Guid DomainContainerDomainRoleId = new Guid(0xff85a207, 0x999e, 0x422f, 0xb2, 0x0f, 0xf3, 0x46, 0x26, 0x6a, 0x99, 0xb9);
		
		/// <summary>
		/// GetLinkToDomainModel is a convenience accessor that returns a
		/// DomainModelHasDomainContext link instance 
		/// linking a given DomainContainer instance with its
		/// DomainModel instance. 
		/// </summary>
		/// <param name="domainContainerInstance">Instance of the DomainContainer to find the link to.</param>
		/// <returns>DomainModelHasDomainContext instance, if any, or null otherwise</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static DomainModelHasDomainContext GetLinkToDomainModel(DomainContainer domainContainerInstance)
		{
			// The target role is also ZeroOne, so a DomainContainer belongs to at most one
			// DomainModel. With no link the method returns null.
			IList<DomainModelHasDomainContext> links = DomainRoleInfo.GetElementLinks<DomainModelHasDomainContext>(domainContainerInstance, DomainContainerDomainRoleId);
			// Taking the first entry is enough because the multiplicity allows no second link for
			// the same container.
			return (links.Count > 0) ? (DomainModelHasDomainContext)links[0] : null;
		}
		
		/// <summary>
		/// Domain property 'DomainContainer'.
		/// </summary>
		[DomainObjectId("ff85a207-999e-422f-b20f-f346266a99b9")]
		[ReadOnly(true)]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "DomainModel", PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainModelHasDomainContext/DomainContainer.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroOne)]
		[Browsable(false)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainContext/DomainContainer.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainContext/DomainContainer.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainContainer DomainContainer
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The target role is marked PropagatesDelete, so this container is removed along
				// with its embedding link. Code holding the returned object should not assume it
				// outlives the link.
				return (global::Telerik.Data.Dsl.DomainContainer)DomainRoleInfo.GetRolePlayer(this, DomainContainerDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigning the target moves this link to a different container. Both ZeroOne
				// roles still allow only one container per model and one model per container.
				DomainRoleInfo.SetRolePlayer(this, DomainContainerDomainRoleId, value);
			}
		}
		#endregion
		#region Implied domain roles

		/// <summary>
		/// Gets the DomainModel in the DomainModelHasDomainContext that owns a given DomainContainer.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static DomainModel GetDomainModel(DomainContainer element)
		{
			// The "as" cast yields null when the container has no owning model. Callers must
			// handle a null owner.
			return DomainRoleInfo.GetLinkedElement(element, DomainContainerDomainRoleId) as DomainModel;
		}
		
		/// <summary>
		/// Sets the DomainModel that owns a given DomainContainer.
		/// </summary>
		/// <param name="newDomainModel">New owning DomainModel.</param>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		internal static void SetDomainModel(DomainContainer element, DomainModel newDomainModel)
		{
			// This is internal, so code outside the assembly cannot re-parent a container through
			// this helper. It rewires the single embedding link rather than adding a second one.
			DomainRoleInfo.SetLinkedElement(element, DomainContainerDomainRoleId, newDomainModel);
		}
		#endregion
		#region Implied Domain Roles

		/// <summary>
		/// Gets the DomainContainer in the DomainModelHasDomainContext that belongs to a given DomainModel.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static DomainContainer GetDomainContext(DomainModel element)
		{
			// This returns null when the model has no context linked.
			return DomainRoleInfo.GetLinkedElement(element, DomainModelDomainRoleId) as DomainContainer;
		}
		
		/// <summary>
		/// Sets the DomainContainer to which a given DomainModel is targeted.
		/// </summary>
		/// <param name="newDomainContainer">New DomainContainer to target.</param>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		internal static void SetDomainContext(DomainModel element, DomainContainer newDomainContainer)
		{
			// Passing a different container replaces the model's one context link, in keeping with
			// the ZeroOne source role.
			DomainRoleInfo.SetLinkedElement(element, DomainModelDomainRoleId, newDomainContainer);
		}
		#endregion
		#endregion
		#region Link accessor methods

		/// <summary>
		/// Returns a ReadOnlyCollection of DomainModelHasDomainContext instances representing the links between the given source and target.
		/// </summary>
		/// <param name="source">The DomainModel to get links from.</param>
		/// <param name="target">The DomainContainer to get links to.</param>
		/// <returns>A ReadOnlyCollection of DomainModelHasDomainContext instances representing the links between the given source and target.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static ReadOnlyCollection<DomainModelHasDomainContext> GetLinks(DomainModel source, DomainContainer target)
		{
			List<DomainModelHasDomainContext> links = new List<DomainModelHasDomainContext>();
			// Only links from the given source are scanned, so the cost grows with that model's
			// links, which is at most one.
			IList<DomainModelHasDomainContext> possibleMatches = DomainRoleInfo.GetElementLinks<DomainModelHasDomainContext>(source, DomainModelDomainRoleId);
			foreach (DomainModelHasDomainContext link in possibleMatches)
			{
				// Equals is called on target, so a null target throws as soon as one link exists.
				// With no links, the result is an empty collection and no exception occurs.
				if (target.Equals(link.DomainContainer))
				{
					links.Add(link);
				}
			}
			// The list is wrapped read-only. Adding to or removing from it cannot change the
			// model; links must be created or deleted through the store.
			return links.AsReadOnly();
		}
		
		/// <summary>
		/// Returns the DomainModelHasDomainContext instance linking the specified DomainModel to the specified DomainContainer.
		/// If no matching instance is found, null is returned.
		/// </summary>
		/// <param name="source">Instance of the source.</param>
		/// <param name="target">Instance of the target.</param>
		/// <returns>DomainModelHasDomainContext instance, if any, or null otherwise</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static DomainModelHasDomainContext GetLink(DomainModel source, DomainContainer target)
		{
			// This works like GetLinks but stops at the first match, so it never allocates a
			// result list.
			IList<DomainModelHasDomainContext> links = DomainRoleInfo.GetElementLinks<DomainModelHasDomainContext>(source, DomainModelDomainRoleId);
			foreach (DomainModelHasDomainContext link in links)
			{
				// A null target throws here whenever the source has at least one link.
				if (target.Equals(link.DomainContainer))
				{
					return link;
				}
			}
			// Null means no link joins the two elements, including the case where the source has
			// none at all.
			return null;
		}
		#endregion
	}
	#endregion
}
