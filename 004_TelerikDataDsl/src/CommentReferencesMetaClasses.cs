#pragma warning disable 1591
namespace Telerik.Data.Dsl {
	
	/// <summary>
	/// ElementLink: CommentReferencesMetaClasses
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.CommentReferencesMetaClasses.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute()]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("10ecaec3-6e61-4ef2-9757-14f1121bb595")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.CommentReferencesMetaClasses.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	public partial class CommentReferencesMetaClasses : Microsoft.VisualStudio.Modeling.ElementLink {
		
		/// <summary>
		/// Initializes a new instance of CommentReferencesMetaClasses.
		/// </summary>
		/// <param name="source">Element which fulfils the Comment role.</param>
		/// <param name="target">Element which fulfils the DomainClass role.</param>
		public CommentReferencesMetaClasses(Comment source, DomainClass target) : 
				base(((source != null) 
						? source.Partition
						: null), new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
						new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId, source),
						new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassDomainRoleId, target)}, null) {
		}
		
		/// <summary>
		/// Initializes a new instance of CommentReferencesMetaClasses.
		/// </summary>
		/// <param name="store">Store in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public CommentReferencesMetaClasses(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(((store != null) 
						? store.DefaultPartitionForClass(Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassId)
						: null), roleAssignments, null) {
		}
		
		/// <summary>
		/// Initializes a new instance of CommentReferencesMetaClasses.
		/// </summary>
		/// <param name="store">Store in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id assignments for the new link.</param>
		public CommentReferencesMetaClasses(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(((store != null) 
						? store.DefaultPartitionForClass(Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassId)
						: null), roleAssignments, propertyAssignments) {
		}
		
		/// <summary>
		/// Initializes a new instance of CommentReferencesMetaClasses.
		/// </summary>
		/// <param name="partition">Partition in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public CommentReferencesMetaClasses(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null) {
		}
		
		/// <summary>
		/// Initializes a new instance of CommentReferencesMetaClasses.
		/// </summary>
		/// <param name="partition">Partition in which element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id assignments for the new link.</param>
		public CommentReferencesMetaClasses(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments) {
		}
		
		/// <summary>
		/// Copy is not propagated through either role, so copying a comment or a class does not
		/// carry these links along.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.CommentReferencesMetaClasses/Comment.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("c91918d9-31ff-4589-98bf-01973792810e")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.CommentReferencesMetaClasses/Comment.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="DomainClass", PropertyDisplayNameKey="Telerik.Data.Dsl.CommentReferencesMetaClasses/Comment.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		public virtual Telerik.Data.Dsl.Comment Comment {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// The role id must match the one registered for this relationship; using the other
				// role id would return the class instead of the comment and the cast would fail.
				return ((Telerik.Data.Dsl.Comment)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Reassigning a role player moves this same link to another comment instead of
				// creating a new link.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the collection of Comment elements linked to the given DomainClass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<Telerik.Data.Dsl.Comment> GetComments(Telerik.Data.Dsl.DomainClass element) {
			// The returned collection is live: adding a comment to it creates a new link, and
			// removing one deletes the link, so edits must run inside a store transaction.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<Telerik.Data.Dsl.Comment>, Telerik.Data.Dsl.Comment>(element, Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassDomainRoleId);
		}
		
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.CommentReferencesMetaClasses/DomainClass.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.CommentReferencesMetaClasses/DomainClass.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Comments", PropertyDisplayNameKey="Telerik.Data.Dsl.CommentReferencesMetaClasses/DomainClass.PropertyDisplayName", PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("14a374b9-09b6-4416-9cd8-9a29169aaaf9")]
		public virtual Telerik.Data.Dsl.DomainClass DomainClass {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Reads the element playing the target role; there is one per link even though a
				// class may have many comments.
				return ((Telerik.Data.Dsl.DomainClass)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Changing the target keeps the link identity, so anything holding this link sees
				// the new class.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets DomainClass element from Comment role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static Telerik.Data.Dsl.DomainClass GetDomainClass(Telerik.Data.Dsl.Comment element) {
			// The as cast gives null when the comment has no link in this relationship, so callers
			// must check for null before use.
			return (Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId) as Telerik.Data.Dsl.DomainClass);
		}
		
		/// <summary>
		/// Sets newDomainClass to DomainClass element in Comment role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetDomainClass(Telerik.Data.Dsl.Comment element, Telerik.Data.Dsl.DomainClass newDomainClass) {
			// Because the Comment role has multiplicity One, setting a new class here replaces any
			// existing link from this comment rather than adding a second one; passing null
			// removes the link.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId, newDomainClass);
		}
    	
		/// <summary>
		/// Gets an instance of CommentReferencesMetaClasses which associates the provided instance of Comment with any instance of DomainClass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static Telerik.Data.Dsl.CommentReferencesMetaClasses GetLinkToDomainClass(Telerik.Data.Dsl.Comment commentInstance) {
			global::System.Collections.Generic.IList<Telerik.Data.Dsl.CommentReferencesMetaClasses> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.CommentReferencesMetaClasses>(commentInstance, Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId);
			// Multiplicity One on the Comment role means a comment normally carries at most one
			// such link, so the first entry is the whole answer; an unlinked comment yields an
			// empty list and this method returns null rather than throwing.
			if ((links.Count == 0))
			{
				return null;
			}
			// If more than one link ever exists, only the first is returned and the rest are
			// silently ignored by this helper.
			return links[0];
		}
   		
		/// <summary>
		/// Gets a list of instances of CommentReferencesMetaClasses which associate the provided instance of DomainClass with any instance of Comment.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<Telerik.Data.Dsl.CommentReferencesMetaClasses> GetLinksToComments(Telerik.Data.Dsl.DomainClass domainClassInstance) {
			// Keyed on the DomainClass role, which allows zero or many links, so an unreferenced
			// class gives an empty collection, not null.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.CommentReferencesMetaClasses>(domainClassInstance, Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassDomainRoleId);
		}
    	
		/// <summary>
		/// Gets a list of instances of CommentReferencesMetaClasses which associate the provided instance of Comment with the provided instance of DomainClass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<Telerik.Data.Dsl.CommentReferencesMetaClasses> GetLinks(Telerik.Data.Dsl.Comment source, Telerik.Data.Dsl.DomainClass target) {
			// A fresh list is filled so callers get a snapshot; later link changes in the store do
			// not alter the returned collection.
			System.Collections.Generic.List<Telerik.Data.Dsl.CommentReferencesMetaClasses> links = new System.Collections.Generic.List<Telerik.Data.Dsl.CommentReferencesMetaClasses>();
			global::System.Collections.Generic.IList<Telerik.Data.Dsl.CommentReferencesMetaClasses> all = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.CommentReferencesMetaClasses>(source, Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId);
			foreach (Telerik.Data.Dsl.CommentReferencesMetaClasses item in all)
			{
				// The comparison is called on target, so a null target throws
				// NullReferenceException here as soon as the comment has any link, while a null
				// target with no links returns an empty list.
				if (target.Equals(item.DomainClass))
				{
					links.Add(item);
				}
			}
			// AsReadOnly already returns a ReadOnlyCollection, so the cast never yields null.
			return (links.AsReadOnly() as global::System.Collections.ObjectModel.ReadOnlyCollection<Telerik.Data.Dsl.CommentReferencesMetaClasses>);
		}
    	
		/// <summary>
		/// Gets an instance of CommentReferencesMetaClasses which associates the provided instance of Comment with the provided instance of DomainClass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static Telerik.Data.Dsl.CommentReferencesMetaClasses GetLink(Telerik.Data.Dsl.Comment source, Telerik.Data.Dsl.DomainClass target) {
			global::System.Collections.Generic.IList<Telerik.Data.Dsl.CommentReferencesMetaClasses> all = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.CommentReferencesMetaClasses>(source, Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId);
			foreach (Telerik.Data.Dsl.CommentReferencesMetaClasses item in all)
			{
				// The first matching link wins; with Multiplicity One on the Comment role there is
				// normally at most one candidate anyway.
				if (target.Equals(item.DomainClass))
				{
					return item;
				}
			}
			// Null means the comment is not linked to this particular class, including the case
			// where it is linked to a different one.
			return null;
		}
    }
    
	#region CommentReferencesMetaClasses domain definition
	
	public partial class CommentReferencesMetaClasses
	{
		/// <summary>
		/// CommentReferencesMetaClasses domain relationship id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x10ecaec3, 0x6e61, 0x4ef2, 0x97, 0x57, 20, 0xf1, 0x12, 0x1b, 0xb5, 0x95);
		
		/// <summary>
		/// CommentReferencesMetaClasses domain role Comment id.
		/// </summary>
		public static readonly System.Guid CommentDomainRoleId = new System.Guid(0xc91918d9, 0x31ff, 0x4589, 0x98, 0xbf, 1, 0x97, 0x37, 0x92, 0x81, 14);
		
		/// <summary>
		/// CommentReferencesMetaClasses domain role DomainClass id.
		/// </summary>
		public static readonly System.Guid DomainClassDomainRoleId = new System.Guid(0x14a374b9, 0x9b6, 0x4416, 0x9c, 0xd8, 0x9a, 0x29, 0x16, 0x9a, 0xaa, 0xf9);
	}
	
	#endregion
}
#pragma warning restore 1591
