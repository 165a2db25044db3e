#define CODE_ANALYSIS

namespace Telerik.Data.Dsl {
	#region ClassHasImplementedProperties domain relationship class
	/// <summary>
	/// Embedding link from a class to the properties it implements. A DomainClass may own zero or
	/// many ImplementedProperty elements, while each property has exactly one implementor. Deleting
	/// the class also deletes its properties.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding=true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.ClassHasImplementedProperties.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("f25c64a2-0d8e-41f2-80a1-1cff57ac948a")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.ClassHasImplementedProperties.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	internal class ClassHasImplementedProperties : Microsoft.VisualStudio.Modeling.ElementLink {
		#region Constructor
		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="source">Role instance to be played by the source in the new link.</param>
		/// <param name="target">Role instance to be played by the target in the new link.</param>
		public ClassHasImplementedProperties(Telerik.Data.Dsl.DomainClass source, Telerik.Data.Dsl.ImplementedProperty target) : 
				base((source != null ? source.Partition : null), 
					new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.ClassHasImplementedProperties.DomainClassDomainRoleId, source), 
					new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.ClassHasImplementedProperties.ImplementedPropertyDomainRoleId, target)) {
		}
		/// <summary>
		/// DomainRelationship factory Constructor. This constructor is used by the framework in support of deserialization.
		/// </summary>
		/// <param name="store">Store where new instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public ClassHasImplementedProperties(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments) {
		}
		/// <summary>
		/// DomainRelationship factory Constructor. This constructor is used by the framework in support of deserialization.
		/// </summary>
		/// <param name="store">Store where new instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the link is created. Initial values must be supplied for properties which do not have a default value. Use GetDomainProperties() to get a list of the properties for this domain class.</param>
		public ClassHasImplementedProperties(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments) {
		}
		/// <summary>
		/// DomainRelationship factory Constructor. This constructor is used by the framework in support of deserialization.
		/// </summary>
		/// <param name="partition">Partition where new instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public ClassHasImplementedProperties(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments) {
		}
		/// <summary>
		/// DomainRelationship factory Constructor. This constructor is used by the framework in support of deserialization.
		/// </summary>
		/// <param name="partition">Partition where new instance is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the link is created. Initial values must be supplied for properties which do not have a default value. Use GetDomainProperties() to get a list of the properties for this domain class.</param>
		public ClassHasImplementedProperties(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments) {
		}
		#endregion
		#region Static properties
		/// <summary>
		/// Accessor for DomainClass Id
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xf25c64a2, 0xd8e, 0x41f2, 0x80, 0xa1, 0x1c, 0xff, 0x57, 0xac, 0x94, 0x8a);
		/// <summary>
		/// Accessor for Domain Role DomainClass Id
		/// </summary>
		public static readonly System.Guid DomainClassDomainRoleId = new System.Guid(0xde4703a4, 0x4ccd, 0x41df, 0xba, 0x97, 0x91, 0x49, 0xc4, 0xc5, 0xe5, 0xb3);
		/// <summary>
		/// Accessor for Domain Role ImplementedProperty Id
		/// </summary>
		public static readonly System.Guid ImplementedPropertyDomainRoleId = new System.Guid(0x5b86d73a, 0xf5e9, 0x4f49, 0x86, 0x47, 0x88, 0x58, 0x2f, 0xa3, 0x1f, 0x60);
		#endregion
		#region Properties
		/// <summary>
		/// DomainRole.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="ImplementedProperties", PropertyDisplayNameKey="Telerik.Data.Dsl.ClassHasImplementedProperties/DomainClass.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.ClassHasImplementedProperties/DomainClass.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("de4703a4-4ccd-41df-ba97-9149c4c5e5b3")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.ClassHasImplementedProperties/DomainClass.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[System.ComponentModel.ReadOnly(true)]
		public virtual global::Telerik.Data.Dsl.DomainClass DomainClass {
			// The cast relies on the constructors only assigning DomainClass instances to the
			// source role id.
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return (global::Telerik.Data.Dsl.DomainClass)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Telerik.Data.Dsl.ClassHasImplementedProperties.DomainClassDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				// Changing the source role player moves this property link to another class, so
				// the property is re-parented.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Telerik.Data.Dsl.ClassHasImplementedProperties.DomainClassDomainRoleId, value);
			}
		}
		/// <summary>
		/// Helper method to retrieve the linked DomainClass instance for ImplementedProperty.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainClass GetImplementor(Telerik.Data.Dsl.ImplementedProperty element) {
			// Returns null for a property that has not yet been attached to a class.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, Telerik.Data.Dsl.ClassHasImplementedProperties.ImplementedPropertyDomainRoleId) as global::Telerik.Data.Dsl.DomainClass;
		}
		#endregion		
		#region Factory methods
		/// <summary>
		/// Helper method to set the linked DomainClass instance for ImplementedProperty.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[System.Diagnostics.DebuggerStepThrough]
		public static void SetImplementor(Telerik.Data.Dsl.ImplementedProperty element, global::Telerik.Data.Dsl.DomainClass newDomainClass) {
			// Unlike the matching setter on the first link, this helper is public. Assigning a new
			// class re-parents the property, and the One multiplicity replaces any earlier link.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, Telerik.Data.Dsl.ClassHasImplementedProperties.ImplementedPropertyDomainRoleId, newDomainClass);
		}
		/// <summary>
		/// DomainRole.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Implementor", PropagatesDelete=true, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("5b86d73a-f5e9-4f49-8647-88582fa31f60")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.ClassHasImplementedProperties/ImplementedProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.ClassHasImplementedProperties/ImplementedProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.ImplementedProperty ImplementedProperty {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				// The cast relies on the constructors only assigning ImplementedProperty instances
				// to the target role id.
				return (global::Telerik.Data.Dsl.ImplementedProperty)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Telerik.Data.Dsl.ClassHasImplementedProperties.ImplementedPropertyDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Telerik.Data.Dsl.ClassHasImplementedProperties.ImplementedPropertyDomainRoleId, value);
			}
		}
		#endregion
		#region Helper methods
		/// <summary>
		/// Helper method to retrieve the linked ImplementedProperty instance for DomainClass.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[System.Diagnostics.DebuggerStepThrough]
		internal static Microsoft.VisualStudio.Modeling.LinkedElementCollection<Telerik.Data.Dsl.ImplementedProperty> GetImplementedProperties(Telerik.Data.Dsl.DomainClass element) {
			// Returns a live collection backed by the store, so adding to or removing from it
			// creates or deletes links. An empty collection means the class implements no
			// properties.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<Telerik.Data.Dsl.ImplementedProperty>, Telerik.Data.Dsl.ImplementedProperty>(element, Telerik.Data.Dsl.ClassHasImplementedProperties.DomainClassDomainRoleId);
		}
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		internal static System.Collections.ObjectModel.ReadOnlyCollection<Telerik.Data.Dsl.ClassHasImplementedProperties> GetLinksToImplementedProperties(Telerik.Data.Dsl.DomainClass domainClassInstance) {
			// Returns every link from this class, one per implemented property, in the store's
			// order.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.ClassHasImplementedProperties>(domainClassInstance, Telerik.Data.Dsl.ClassHasImplementedProperties.DomainClassDomainRoleId);
		}
		/// <summary>
		/// Returns the property's only owning link, or null. Taking index 0 is enough because the
		/// target multiplicity is One.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[System.Diagnostics.DebuggerStepThrough]
		public static Telerik.Data.Dsl.ClassHasImplementedProperties GetLinkToImplementor(Telerik.Data.Dsl.ImplementedProperty implementedPropertyInstance) {
			// This lookup uses the property-side role id, so it finds the link that owns this
			// property.
			System.Collections.Generic.IList<Telerik.Data.Dsl.ClassHasImplementedProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.ClassHasImplementedProperties>(implementedPropertyInstance, Telerik.Data.Dsl.ClassHasImplementedProperties.ImplementedPropertyDomainRoleId);
			if (links.Count == 0) {
				return null;
			}
			return links[0];
		}
		/// <summary>
		/// Filters the class's links down to those pointing at this exact property. A null target
		/// throws at Equals.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		internal static System.Collections.ObjectModel.ReadOnlyCollection<Telerik.Data.Dsl.ClassHasImplementedProperties> GetLinks(Telerik.Data.Dsl.DomainClass source, Telerik.Data.Dsl.ImplementedProperty target) {
			System.Collections.Generic.List<Telerik.Data.Dsl.ClassHasImplementedProperties> returnCollection = new System.Collections.Generic.List<Telerik.Data.Dsl.ClassHasImplementedProperties>();
			System.Collections.Generic.IList<Telerik.Data.Dsl.ClassHasImplementedProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.ClassHasImplementedProperties>(source, Telerik.Data.Dsl.ClassHasImplementedProperties.DomainClassDomainRoleId);
			foreach (Telerik.Data.Dsl.ClassHasImplementedProperties link in links) {
				// The loop visits all links of the class, so the cost grows with the number of
				// properties the class has.
				if (target.Equals(link.ImplementedProperty)) {
					returnCollection.Add(link);
				}
			}
			return returnCollection.AsReadOnly();
		}
		/// <summary>
		/// Returns the first link for this class and property pair, or null when the two are not
		/// linked.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		internal static Telerik.Data.Dsl.ClassHasImplementedProperties GetLink(Telerik.Data.Dsl.DomainClass source, Telerik.Data.Dsl.ImplementedProperty target) {
			System.Collections.Generic.IList<Telerik.Data.Dsl.ClassHasImplementedProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.ClassHasImplementedProperties>(source, Telerik.Data.Dsl.ClassHasImplementedProperties.DomainClassDomainRoleId);
			foreach (Telerik.Data.Dsl.ClassHasImplementedProperties link in links) {
				if (target.Equals(link.ImplementedProperty)) {
					return link;
				}
			}
			return null;
		}
		#endregion
	}
	#endregion
}
