/*
 * Defines the link type that joins a Comment to a DomainClass in a Visual Studio modeling store.
 * It offers role properties on the link and static helpers that navigate from either end. Lookups
 * keyed by a Comment pass CommentDomainRoleId, and lookups keyed by a DomainClass pass
 * DomainClassDomainRoleId, both declared at the bottom. The comment role is declared with
 * multiplicity One and the domain-class role with ZeroMany, which is why comment-side helpers
 * yield a single element or link and class-side helpers yield collections. Defining CODE_ANALYSIS
 * keeps the conditional SuppressMessage attributes compiled in.
 */
#define CODE_ANALYSIS
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Telerik.Data.Dsl;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// A relationship that ties a comment to a domain class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("10ecaec3-6e61-4ef2-9757-14f1121bb595")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesMetaClasses.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesMetaClasses.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[CLSCompliant(true)]
	public class CommentReferencesMetaClasses : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of CommentReferencesMetaClasses.
		/// </summary>
		public CommentReferencesMetaClasses(Comment source, global::Telerik.Data.Dsl.DomainClass target) : 
		base(((source != null) ? source.Partition : null),
			new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
			new Microsoft.VisualStudio.Modeling.RoleAssignment(CommentReferencesMetaClasses.CommentDomainRoleId, source),
			new Microsoft.VisualStudio.Modeling.RoleAssignment(CommentReferencesMetaClasses.DomainClassDomainRoleId, target) },
			null)
		{
		}
		
		/// <summary>
		/// Initializes a new, unparented instance of CommentReferencesMetaClasses in the specified Store.
		/// </summary>
		public CommentReferencesMetaClasses(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
		: base(((store != null) ? store.DefaultPartitionForClass(CommentReferencesMetaClasses.DomainClassId) : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new, unparented instance of CommentReferencesMetaClasses in the specified Store.
		/// </summary>
		public CommentReferencesMetaClasses(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		: base(((store != null) ? store.DefaultPartitionForClass(CommentReferencesMetaClasses.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new, unparented instance of CommentReferencesMetaClasses in the specified Partition.
		/// </summary>
		public CommentReferencesMetaClasses(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
		: base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new, parented instance of CommentReferencesMetaClasses in the specified Partition.
		/// </summary>
		public CommentReferencesMetaClasses(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		: base(partition, roleAssignments, propertyAssignments)
		{
		}
		
		#endregion
		#region DomainRole Properties
		/// <summary>
		/// The comment that refers to the domain class.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c91918d9-31ff-4589-98bf-01973792810e")]
		[System.ComponentModel.Browsable(false)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesMetaClasses/Comment.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesMetaClasses/Comment.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="DomainClass", PropertyDisplayNameKey="Telerik.Data.Dsl.CommentReferencesMetaClasses/Comment.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		public virtual global::Telerik.Data.Dsl.Comment Comment
		{
			// Fetches the element playing the comment role on this link by CommentDomainRoleId and
			// casts it to Comment.
			[System.Diagnostics.DebuggerStepThrough] get { return ((global::Telerik.Data.Dsl.Comment)((Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, CommentDomainRoleId)))); }
			// Changes which comment sits at the source end of this same link, without deleting or
			// recreating it; SetRolePlayer takes the base ModelElement type, hence the upcast.
			[System.Diagnostics.DebuggerStepThrough] set { Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, CommentDomainRoleId, (Microsoft.VisualStudio.Modeling.ModelElement)value); }
		}
		
		/// <summary>
		/// List of comments that are relevant for a domain class instance.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<Comment> GetComments(DomainClass element)
		{
			// The domain class is passed with its own role, DomainClassDomainRoleId, so the
			// collection returned contains the comments on the far end of its links, and it is
			// empty when the class has none.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Comment>, global::Telerik.Data.Dsl.Comment>(element, DomainClassDomainRoleId);
		}
		
		/// <summary>
		/// The domain class referenced by the comment.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("14a374b9-09b6-4416-9cd8-9a29169aaaf9")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesMetaClasses/DomainClass.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesMetaClasses/DomainClass.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Comments", PropertyDisplayNameKey="Telerik.Data.Dsl.CommentReferencesMetaClasses/DomainClass.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::Telerik.Data.Dsl.DomainClass DomainClass
		{
			// Returns the element at the domain-class end of this link, cast to DomainClass;
			// GetLinks and GetLink test this property against their target.
			[System.Diagnostics.DebuggerStepThrough] get { return ((global::Telerik.Data.Dsl.DomainClass)((Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainClassDomainRoleId)))); }
			// Swaps the domain class at the target end while the link and its comment stay the
			// same.
			[System.Diagnostics.DebuggerStepThrough] set { Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainClassDomainRoleId, (Microsoft.VisualStudio.Modeling.ModelElement)value); }
		}
		
		/// <summary>
		/// The domain class referenced by the comment.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainClass GetDomainClass(global::Telerik.Data.Dsl.Comment element)
		{
			// Navigates from the comment's role to the one element across the link; null comes
			// back when no link exists, and the as-cast also turns a non-DomainClass player into
			// null.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, CommentDomainRoleId) as global::Telerik.Data.Dsl.DomainClass;
		}
		
		/// <summary>
		/// The domain class referenced by the comment.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetDomainClass(global::Telerik.Data.Dsl.Comment element, global::Telerik.Data.Dsl.DomainClass newDomainClass)
		{
			// Sets the element across the comment's role so that the comment refers to
			// newDomainClass, matching the single multiplicity of that role.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, CommentDomainRoleId, newDomainClass);
		}
		
		/// <summary>
		/// Gets the instance of CommentReferencesMetaClasses that points to the provided instance of Comment.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.CommentReferencesMetaClasses GetLinkToDomainClass(global::Telerik.Data.Dsl.Comment commentInstance)
		{
			// The type argument keeps only CommentReferencesMetaClasses links in which
			// commentInstance plays the comment role, ignoring other relationships the same
			// comment belongs to.
			System.Collections.Generic.IList<global::Telerik.Data.Dsl.CommentReferencesMetaClasses> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.CommentReferencesMetaClasses>(commentInstance, CommentDomainRoleId);
			// Takes the first link, consistent with multiplicity One on the comment role, and
			// returns null for an empty list, so the result must be checked before use.
			return ((links.Count > 0) ? links[0] : null);
		}
		
		/// <summary>
		/// Returns a list of all instances of CommentReferencesMetaClasses that point to provided instance of DomainClass.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.CommentReferencesMetaClasses> GetLinksToComments(global::Telerik.Data.Dsl.DomainClass domainClassInstance)
		{
			// Yields link objects, not comments, for every link where domainClassInstance plays
			// the domain-class role; each link's Comment property leads to the comment.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<CommentReferencesMetaClasses>(domainClassInstance, DomainClassDomainRoleId);
		}
		
		/// <summary>
		/// Returns a list of CommentReferencesMetaClasss connecting the provided instances of class Comment and class DomainClass
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.CommentReferencesMetaClasses> GetLinks(global::Telerik.Data.Dsl.Comment source, global::Telerik.Data.Dsl.DomainClass target)
		{
			// Matching links are gathered here so they can be returned behind a read-only wrapper.
			System.Collections.Generic.List<global::Telerik.Data.Dsl.CommentReferencesMetaClasses> instances = new System.Collections.Generic.List<global::Telerik.Data.Dsl.CommentReferencesMetaClasses>();
			// The search starts from the source comment, so its cost depends on that comment's
			// links rather than on how many comments the domain class holds.
			System.Collections.Generic.IList<global::Telerik.Data.Dsl.CommentReferencesMetaClasses> candidateLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.CommentReferencesMetaClasses>(source, CommentDomainRoleId);
			// Every candidate already has source as its comment, leaving only the domain-class end
			// to compare.
			foreach (CommentReferencesMetaClasses link in candidateLinks)
			{
				// Equals is called on target, so target must be non-null; for example, with links
				// from the comment to classes A and B and target B, only the B link is kept.
				if (((global::Telerik.Data.Dsl.DomainClass)(target)).Equals(link.DomainClass))
				{
					// No deduplication happens, so two links between the same comment and class
					// would both be returned and the count is of links, not distinct pairs.
					instances.Add(link);
				}
			}
			// Returns a read-only wrapper over the list without copying it; an empty result, not
			// null, means the pair is not connected.
			return instances.AsReadOnly();
		}
		
		/// <summary>
		/// Returns reference to instance of CommentReferencesMetaClasses connecting provided instances of Comment and DomainClass.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.CommentReferencesMetaClasses GetLink(global::Telerik.Data.Dsl.Comment source, global::Telerik.Data.Dsl.DomainClass target)
		{
			// Uses the same comment-side candidate list as GetLinks but stops at the first hit.
			System.Collections.Generic.IList<global::Telerik.Data.Dsl.CommentReferencesMetaClasses> candidateLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.CommentReferencesMetaClasses>(source, CommentDomainRoleId);
			// Candidates are checked in the store's order, so if several links match, the first
			// one in that order is returned.
			foreach (global::Telerik.Data.Dsl.CommentReferencesMetaClasses link in candidateLinks)
			{
				// As in GetLinks, target must not be null because Equals is invoked on it.
				if (((global::Telerik.Data.Dsl.DomainClass)(target)).Equals(link.DomainClass))
				{
					// Returns immediately on the first link whose domain class equals target.
					return link;
				}
			}
			// Null means the comment has no link of this type to target, including when it has no
			// links of this type at all.
			return null;
		}
		
		#endregion
		#region Domain model reflection
		/// <summary>
		/// Returns the Guid for DomainClass CommentReferencesMetaClasses.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(283946691, 28257, 20210, 151, 87, 20, 241, 18, 27, 181, 149);
		/// <summary>
		/// Returns the Guid for DomainRole Comment.
		/// </summary>
		public static readonly System.Guid CommentDomainRoleId = new System.Guid(3373865177, 12799, 17801, 152, 191, 1, 151, 55, 146, 129, 14);
		/// <summary>
		/// Returns the Guid for DomainRole DomainClass.
		/// </summary>
		public static readonly System.Guid DomainClassDomainRoleId = new System.Guid(346256569, 2486, 17430, 156, 216, 154, 41, 22, 154, 170, 249);
		#endregion
	}
}
