#define CODE_ANALYSIS

namespace Telerik.Data.Dsl {
	#region DomainModelHasDomainContext domain relationship class
	/// <summary>
	/// Embedding link from a model to its single context container. Both roles have multiplicity
	/// One, so each DomainModel holds at most one DomainContainer and each container belongs to
	/// exactly one model. Because the link embeds, the container is owned by the model, and
	/// deleting the model also deletes the container.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding=true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainContext.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("19bb8427-9224-4e94-859c-9443d97a1aef")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainContext.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	public class DomainModelHasDomainContext : Microsoft.VisualStudio.Modeling.ElementLink {
		#region Constructor
		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="source">Role instance to be played by the source in the new link.</param>
		/// <param name="target">Role instance to be played by the target in the new link.</param>
		public DomainModelHasDomainContext(Telerik.Data.Dsl.DomainModel source, Telerik.Data.Dsl.DomainContainer target) : 
				base((source != null ? source.Partition : null), 
					new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId, source), 
					new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.DomainModelHasDomainContext.DomainContainerDomainRoleId, target)) {
		}
		/// <summary>
		/// DomainRelationship factory Constructor. This constructor is used by the framework in support of deserialization.
		/// </summary>
		/// <param name="store">Store where new instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public DomainModelHasDomainContext(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments) {
		}
		/// <summary>
		/// DomainRelationship factory Constructor. This constructor is used by the framework in support of deserialization.
		/// </summary>
		/// <param name="store">Store where new instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the link is created. Initial values must be supplied for properties which do not have a default value. Use GetDomainProperties() to get a list of the properties for this domain class.</param>
		public DomainModelHasDomainContext(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments) {
		}
		/// <summary>
		/// DomainRelationship factory Constructor. This constructor is used by the framework in support of deserialization.
		/// </summary>
		/// <param name="partition">Partition where new instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public DomainModelHasDomainContext(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments) {
		}
		/// <summary>
		/// DomainRelationship factory Constructor. This constructor is used by the framework in support of deserialization.
		/// </summary>
		/// <param name="partition">Partition where new instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the link is created. Initial values must be supplied for properties which do not have a default value. Use GetDomainProperties() to get a list of the properties for this domain class.</param>
		public DomainModelHasDomainContext(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments) {
		}
		#endregion
		#region Static properties
		/// <summary>
		/// Accessor for DomainClass Id
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x19bb8427, 0x9224, 0x4e94, 0x85, 0x9c, 0x94, 0x43, 0xd9, 0x7a, 0x1a, 0xef);
		/// <summary>
		/// Accessor for Domain Role DomainModel Id
		/// </summary>
		public static readonly System.Guid DomainModelDomainRoleId = new System.Guid(0x5ab62301, 0xf485, 0x4b04, 0x88, 0x8a, 0x27, 0x99, 0xfa, 0x18, 0x62, 0x34);
		/// <summary>
		/// Accessor for Domain Role DomainContainer Id
		/// </summary>
		public static readonly System.Guid DomainContainerDomainRoleId = new System.Guid(0xff85a207, 0x999e, 0x422f, 0xb2, 0x0f, 0xf3, 0x46, 0x26, 0x6a, 0x99, 0xb9);
		#endregion
		#region Properties
		/// <summary>
		/// DomainRole.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="DomainContext", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainModelHasDomainContext/DomainModel.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("5ab62301-f485-4b04-888a-2799fa186234")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainContext/DomainModel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[System.ComponentModel.ReadOnly(true)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainContext/DomainModel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				// The cast assumes the source role is always played by a DomainModel. That holds
				// because the constructors only assign DomainModel instances to this role id.
				return (global::Telerik.Data.Dsl.DomainModel)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				// Replacing the role player moves this link to another model. It does not create a
				// new link, so the container keeps its identity.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId, value);
			}
		}
		/// <summary>
		/// Helper method to retrieve the linked DomainModel instance for DomainContainer.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModel GetDomainModel(Telerik.Data.Dsl.DomainContainer element) {
			// The "as" cast returns null when the container has no owning model yet, for example
			// during deserialization before the link exists.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainContainerDomainRoleId) as global::Telerik.Data.Dsl.DomainModel;
		}
		#endregion		
		#region Factory methods
		/// <summary>
		/// Helper method to set the linked DomainModel instance for DomainContainer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[System.Diagnostics.DebuggerStepThrough]
		internal static void SetDomainModel(Telerik.Data.Dsl.DomainContainer element, global::Telerik.Data.Dsl.DomainModel newDomainModel) {
			// Passing a different model re-parents the container. The framework enforces the One
			// multiplicity, so any previous owning link is replaced rather than duplicated.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainContainerDomainRoleId, newDomainModel);
		}
		/// <summary>
		/// DomainRole.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DomainModel", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainModelHasDomainContext/DomainContainer.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("ff85a207-999e-422f-b20f-f346266a99b9")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainContext/DomainContainer.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[System.ComponentModel.ReadOnly(true)]
		[System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainContext/DomainContainer.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainContainer DomainContainer {
			// Setting this role deletes the container when its model is deleted, because the
			// target role has PropagatesDelete set. Copy does not propagate, so copying a model
			// does not carry the container with it.
			[System.Diagnostics.DebuggerStepThrough]
			get {
				// The cast assumes the target role is always played by a DomainContainer. This
				// follows from the constructors, which only assign that type to this role id.
				return (global::Telerik.Data.Dsl.DomainContainer)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainContainerDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainContainerDomainRoleId, value);
			}
		}
		#endregion
		#region Helper methods
		/// <summary>
		/// Helper method to retrieve the linked DomainContainer instance for DomainModel.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainContainer GetDomainContext(Telerik.Data.Dsl.DomainModel element) {
			// Returns null when the model has no context link. Callers must handle a model that
			// has not yet been given its container.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId) as global::Telerik.Data.Dsl.DomainContainer;
		}
		/// <summary>
		/// Helper method to set the linked DomainContainer instance for DomainModel.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[System.Diagnostics.DebuggerStepThrough]
		internal static void SetDomainContext(Telerik.Data.Dsl.DomainModel element, global::Telerik.Data.Dsl.DomainContainer newDomainContainer) {
			// This setter is internal, so assigning the context from outside the assembly must go
			// through the store's own link APIs.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId, newDomainContainer);
		}
		/// <summary>
		/// Returns the single link owned by the model, or null if there is none. Taking index 0
		/// relies on the One multiplicity allowing at most one such link.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[System.Diagnostics.DebuggerStepThrough]
		public static Telerik.Data.Dsl.DomainModelHasDomainContext GetLinkToDomainContext(Telerik.Data.Dsl.DomainModel domainModelInstance) {
			// The lookup works on the model's side of the link through the source role id. Using
			// the target role id here would find links from the wrong end.
			System.Collections.Generic.IList<Telerik.Data.Dsl.DomainModelHasDomainContext> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainModelHasDomainContext>(domainModelInstance, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId);
			if (links.Count == 0) {
				return null;
			}
			return links[0];
		}
		/// <summary>
		/// Mirrors GetLinkToDomainContext from the container's side. It returns null for an orphan
		/// container.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static Telerik.Data.Dsl.DomainModelHasDomainContext GetLinkToDomainModel(Telerik.Data.Dsl.DomainContainer domainContainerInstance) {
			System.Collections.Generic.IList<Telerik.Data.Dsl.DomainModelHasDomainContext> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainModelHasDomainContext>(domainContainerInstance, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainContainerDomainRoleId);
			if (links.Count == 0) {
				return null;
			}
			return links[0];
		}
		/// <summary>
		/// Collects every link between this exact pair. Given the multiplicities the result holds
		/// zero or one link, but it is returned as a collection so the same API shape works for all
		/// relationships.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static System.Collections.ObjectModel.ReadOnlyCollection<Telerik.Data.Dsl.DomainModelHasDomainContext> GetLinks(Telerik.Data.Dsl.DomainModel source, Telerik.Data.Dsl.DomainContainer target) {
			System.Collections.Generic.List<Telerik.Data.Dsl.DomainModelHasDomainContext> returnCollection = new System.Collections.Generic.List<Telerik.Data.Dsl.DomainModelHasDomainContext>();
			System.Collections.Generic.IList<Telerik.Data.Dsl.DomainModelHasDomainContext> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainModelHasDomainContext>(source, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId);
			foreach (Telerik.Data.Dsl.DomainModelHasDomainContext link in links) {
				// Comparison is by Equals on the target, so a null target throws here. Only links
				// whose container matches are kept.
				if (target.Equals(link.DomainContainer)) {
					returnCollection.Add(link);
				}
			}
			return returnCollection.AsReadOnly();
		}
		/// <summary>
		/// Returns the first link matching the pair, or null when the two elements are not linked.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[System.Diagnostics.DebuggerStepThrough]
		public static Telerik.Data.Dsl.DomainModelHasDomainContext GetLink(Telerik.Data.Dsl.DomainModel source, Telerik.Data.Dsl.DomainContainer target) {
			System.Collections.Generic.IList<Telerik.Data.Dsl.DomainModelHasDomainContext> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainModelHasDomainContext>(source, Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId);
			foreach (Telerik.Data.Dsl.DomainModelHasDomainContext link in links) {
				if (target.Equals(link.DomainContainer)) {
					return link;
				}
			}
			return null;
		}
		#endregion
	}
	#endregion
}
