#pragma warning disable 1591
namespace Telerik.Data.Dsl {
	
	/// <summary>
	/// ElementLink: CommentReferencesInterfaces
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("5b7c7924-40d3-4663-ba0e-74264be64a0f")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.CommentReferencesInterfaces.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.CommentReferencesInterfaces.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute()]
	public partial class CommentReferencesInterfaces : Microsoft.VisualStudio.Modeling.ElementLink {
		
		/// <summary>
		/// Initializes a new instance of CommentReferencesInterfaces.
		/// </summary>
		/// <param name="source">Element which fulfils the Comment role.</param>
		/// <param name="target">Element which fulfils the Interface role.</param>
		public CommentReferencesInterfaces(Comment source, Telerik.Data.Dsl.Interface target) : 
				base(((source != null) 
						? source.Partition
						: null), new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
						new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId, source),
						new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.CommentReferencesInterfaces.InterfaceDomainRoleId, target)}, null) {
		}
		
		/// <summary>
		/// Initializes a new instance of CommentReferencesInterfaces.
		/// </summary>
		/// <param name="store">Store in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public CommentReferencesInterfaces(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(((store != null) 
						? store.DefaultPartitionForClass(Telerik.Data.Dsl.CommentReferencesInterfaces.DomainClassId)
						: null), roleAssignments, null) {
		}
		
		/// <summary>
		/// Initializes a new instance of CommentReferencesInterfaces.
		/// </summary>
		/// <param name="store">Store in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id assignments for the new link.</param>
		public CommentReferencesInterfaces(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(((store != null) 
						? store.DefaultPartitionForClass(Telerik.Data.Dsl.CommentReferencesInterfaces.DomainClassId)
						: null), roleAssignments, propertyAssignments) {
		}
		
		/// <summary>
		/// Initializes a new instance of CommentReferencesInterfaces.
		/// </summary>
		/// <param name="partition">Partition in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public CommentReferencesInterfaces(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null) {
		}
		
		/// <summary>
		/// Initializes a new instance of CommentReferencesInterfaces.
		/// </summary>
		/// <param name="partition">Partition in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id assignments for the new link.</param>
		public CommentReferencesInterfaces(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments) {
		}
		
		/// <summary>
		/// Neither role propagates copy, so copied comments or interfaces lose these links.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("dffbe52a-aed0-4a9f-901a-9cb1bf5ce5aa")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.CommentReferencesInterfaces/Comment.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.CommentReferencesInterfaces/Comment.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Interface", PropertyDisplayNameKey="Telerik.Data.Dsl.CommentReferencesInterfaces/Comment.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		public virtual Telerik.Data.Dsl.Comment Comment {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Using the wrong role id here would return the interface and make this cast throw
				// InvalidCastException.
				return ((Telerik.Data.Dsl.Comment)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Reassigning moves this existing link to another comment instead of adding a new
				// one.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the collection of Comment elements linked to the given Interface.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<Telerik.Data.Dsl.Comment> GetComments(Telerik.Data.Dsl.Interface element) {
			// Live collection over the Interface role: adding or removing items creates or deletes
			// links and needs an open transaction.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<Telerik.Data.Dsl.Comment>, Telerik.Data.Dsl.Comment>(element, Telerik.Data.Dsl.CommentReferencesInterfaces.InterfaceDomainRoleId);
		}
		
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Comments", PropertyDisplayNameKey="Telerik.Data.Dsl.CommentReferencesInterfaces/Interface.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("6081c933-8cb9-47f4-9bf1-085b1a71d063")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.CommentReferencesInterfaces/Interface.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.CommentReferencesInterfaces/Interface.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual Telerik.Data.Dsl.Interface Interface {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// There is exactly one interface per link, though one interface may be shared by
				// many links.
				return ((Telerik.Data.Dsl.Interface)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Telerik.Data.Dsl.CommentReferencesInterfaces.InterfaceDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Changing the target keeps the same link instance.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Telerik.Data.Dsl.CommentReferencesInterfaces.InterfaceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets Interface element from Comment role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static Telerik.Data.Dsl.Interface GetInterface(Telerik.Data.Dsl.Comment element) {
			// Null when the comment has no interface link, since as gives null for a missing
			// element.
			return (Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId) as Telerik.Data.Dsl.Interface);
		}			/// <summary>
		/// Sets newInterface to Interface element in Comment role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetInterface(Telerik.Data.Dsl.Comment element, Telerik.Data.Dsl.Interface newInterface) {
			// With multiplicity One on the Comment role this replaces an existing link for the
			// comment; a null value removes it.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId, newInterface);
		}
    	
		/// <summary>
		/// Gets an instance of CommentReferencesInterfaces which associates the provided instance of Comment with any instance of Interface.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static CommentReferencesInterfaces GetLinkToInterface(Comment commentInstance) {
			global::System.Collections.Generic.IList<Telerik.Data.Dsl.CommentReferencesInterfaces> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.CommentReferencesInterfaces>(commentInstance, Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId);
			// With multiplicity One on the Comment role, at most one link is expected; no link
			// yields null rather than an exception.
			if ((links.Count == 0))
			{
				return null;
			}
			// Any further links beyond the first are ignored by this helper.
			return links[0];
		}
    	
		/// <summary>
		/// Gets a list of instances of CommentReferencesInterfaces which associate the provided instance of Interface with any instance of Comment.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<CommentReferencesInterfaces> GetLinksToComments(Telerik.Data.Dsl.Interface interfaceInstance) {
			// The Interface role allows zero or many, so an interface without comments gives an
			// empty collection.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.CommentReferencesInterfaces>(interfaceInstance, Telerik.Data.Dsl.CommentReferencesInterfaces.InterfaceDomainRoleId);
		}
    	
		/// <summary>
		/// Gets a list of instances of CommentReferencesInterfaces which associate the provided instance of Comment with the provided instance of Interface.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<CommentReferencesInterfaces> GetLinks(Comment source, Telerik.Data.Dsl.Interface target) {
			// The result is a detached snapshot, not a live view of the store.
			System.Collections.Generic.List<Telerik.Data.Dsl.CommentReferencesInterfaces> links = new System.Collections.Generic.List<Telerik.Data.Dsl.CommentReferencesInterfaces>();
			global::System.Collections.Generic.IList<Telerik.Data.Dsl.CommentReferencesInterfaces> all = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.CommentReferencesInterfaces>(source, Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId);
			foreach (Telerik.Data.Dsl.CommentReferencesInterfaces item in all)
			{
				// A null target throws here once the comment has any link, because Equals is
				// called on target.
				if (target.Equals(item.Interface))
				{
					links.Add(item);
				}
			}
			// AsReadOnly always returns a ReadOnlyCollection, so this cast cannot produce null.
			return (links.AsReadOnly() as global::System.Collections.ObjectModel.ReadOnlyCollection<Telerik.Data.Dsl.CommentReferencesInterfaces>);
		}
    	
		/// <summary>
		/// Gets an instance of CommentReferencesInterfaces which associates the provided instance of Comment with the provided instance of Interface.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static CommentReferencesInterfaces GetLink(Comment source, Telerik.Data.Dsl.Interface target) {
			global::System.Collections.Generic.IList<Telerik.Data.Dsl.CommentReferencesInterfaces> all = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.CommentReferencesInterfaces>(source, Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId);
			foreach (Telerik.Data.Dsl.CommentReferencesInterfaces item in all)
			{
				// Returns on the first match; the multiplicity makes more than one match
				// unexpected.
				if (target.Equals(item.Interface))
				{
					return item;
				}
			}
			// Null also covers a comment that is linked, but to a different interface.
			return null;
		}
    }
    
	#region CommentReferencesInterfaces domain definition
	
	public partial class CommentReferencesInterfaces
	{
		/// <summary>
		/// CommentReferencesInterfaces domain relationship id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x5b7c7924, 0x40d3, 0x4663, 0xba, 14, 0x74, 0x26, 0x4b, 230, 0x4a, 15);
		
		/// <summary>
		/// CommentReferencesInterfaces domain role Comment id.
		/// </summary>
		public static readonly System.Guid CommentDomainRoleId = new System.Guid(0xdffbe52a, 0xaed0, 0x4a9f, 0x90, 0x1a, 156, 0xb1, 0xbf, 92, 0xe5, 170);
		
		/// <summary>
		/// CommentReferencesInterfaces domain role Interface id.
		/// </summary>
		public static readonly System.Guid InterfaceDomainRoleId = new System.Guid(0x6081c933, 0x8cb9, 0x47f4, 0x9b, 0xf1, 8, 0x5b, 0x1a, 0x71, 0xd0, 0x63);
	}
	
	#endregion
}
#pragma warning restore 1591
