/*
 * Defines the link type that joins a Comment to an Interface in a Visual Studio modeling store. It
 * offers role properties on the link and static helpers that navigate from either end. Each lookup
 * passes one of the two role Guids declared at the bottom: helpers keyed by a Comment use
 * CommentDomainRoleId, and helpers keyed by an Interface use InterfaceDomainRoleId. The comment
 * role is declared with multiplicity One and the interface role with ZeroMany, so comment-side
 * helpers return one element and interface-side helpers return collections. Defining CODE_ANALYSIS
 * keeps the conditional SuppressMessage attributes in the build.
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
	/// A relationship that ties a comment to an interface.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("5b7c7924-40d3-4663-ba0e-74264be64a0f")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesInterfaces.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesInterfaces.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[CLSCompliant(true)]
	public class CommentReferencesInterfaces : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of CommentReferencesInterfaces.
		/// </summary>
		public CommentReferencesInterfaces(Comment source, global::Telerik.Data.Dsl.Interface target) : 
		base(((source != null) ? source.Partition : null),
			new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
			new Microsoft.VisualStudio.Modeling.RoleAssignment(CommentReferencesInterfaces.CommentDomainRoleId, source),
			new Microsoft.VisualStudio.Modeling.RoleAssignment(CommentReferencesInterfaces.InterfaceDomainRoleId, target) },
			null)
		{
		}
		
		/// <summary>
		/// Initializes a new, unparented instance of CommentReferencesInterfaces in the specified Store.
		/// </summary>
		public CommentReferencesInterfaces(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
		: base(((store != null) ? store.DefaultPartitionForClass(CommentReferencesInterfaces.DomainClassId) : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new, unparented instance of CommentReferencesInterfaces in the specified Store.
		/// </summary>
		public CommentReferencesInterfaces(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		: base(((store != null) ? store.DefaultPartitionForClass(CommentReferencesInterfaces.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new, unparented instance of CommentReferencesInterfaces in the specified Partition.
		/// </summary>
		public CommentReferencesInterfaces(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
		: base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new, parented instance of CommentReferencesInterfaces in the specified Partition.
		/// </summary>
		public CommentReferencesInterfaces(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		: base(partition, roleAssignments, propertyAssignments)
		{
		}
		
		#endregion
		#region DomainRole Properties
		/// <summary>
		/// The comment that refers to the interface.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("dffbe52a-aed0-4a9f-901a-9cb1bf5ce5aa")]
		[System.ComponentModel.Browsable(false)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesInterfaces/Comment.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesInterfaces/Comment.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Interface", PropertyDisplayNameKey="Telerik.Data.Dsl.CommentReferencesInterfaces/Comment.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		public virtual global::Telerik.Data.Dsl.Comment Comment
		{
			// Asks the store for the element playing the comment role on this link, found by
			// CommentDomainRoleId, and casts it to Comment.
			[System.Diagnostics.DebuggerStepThrough] get { return ((global::Telerik.Data.Dsl.Comment)((Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, CommentDomainRoleId)))); }
			// Repoints the comment end of this existing link through the store instead of creating
			// a new link; the value is upcast because SetRolePlayer takes a ModelElement.
			[System.Diagnostics.DebuggerStepThrough] set { Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, CommentDomainRoleId, (Microsoft.VisualStudio.Modeling.ModelElement)value); }
		}
		
		/// <summary>
		/// List of comments that are relevant for an interface instance.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<Comment> GetComments(Interface element)
		{
			// Passes InterfaceDomainRoleId, the role the interface itself plays, so the collection
			// holds the elements at the opposite end, the comments linked to it; an interface with
			// no links gives an empty collection.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Comment>, global::Telerik.Data.Dsl.Comment>(element, InterfaceDomainRoleId);
		}
		
		/// <summary>
		/// The interface referenced by the comment.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("6081c933-8cb9-47f4-9bf1-085b1a71d063")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesInterfaces/Interface.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"Telerik.Data.Dsl.CommentReferencesInterfaces/Interface.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Comments", PropertyDisplayNameKey="Telerik.Data.Dsl.CommentReferencesInterfaces/Interface.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::Telerik.Data.Dsl.Interface Interface
		{
			// Reads the element playing the interface role on this link and casts it to Interface;
			// GetLinks and GetLink compare this property against their target argument.
			[System.Diagnostics.DebuggerStepThrough] get { return ((global::Telerik.Data.Dsl.Interface)((Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, InterfaceDomainRoleId)))); }
			// Moves the interface end of this link in place, so the same link object keeps its
			// comment while its interface changes.
			[System.Diagnostics.DebuggerStepThrough] set { Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, InterfaceDomainRoleId, (Microsoft.VisualStudio.Modeling.ModelElement)value); }
		}
		
		/// <summary>
		/// The interface referenced by the comment.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.Interface GetInterface(Comment element)
		{
			// Starts from the comment's role and returns the single element across the link; with
			// no link the result is null, and the as-cast also yields null for a player that is
			// not an Interface.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, CommentDomainRoleId) as global::Telerik.Data.Dsl.Interface;
		}
		
		/// <summary>
		/// The interface referenced by the comment.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetInterface(Comment element, Interface newInterface)
		{
			// Sets the element across the comment's role so the comment ends up tied to
			// newInterface, in line with the single multiplicity declared for that role.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, CommentDomainRoleId, newInterface);
		}
		
		/// <summary>
		/// Gets the instance of CommentReferencesInterfaces that points to the provided instance of Comment.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.CommentReferencesInterfaces GetLinkToInterface(Comment commentInstance)
		{
			// Gathers the links in which commentInstance plays the comment role; the type argument
			// leaves out other relationship types the comment takes part in.
			System.Collections.Generic.IList<global::Telerik.Data.Dsl.CommentReferencesInterfaces> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.CommentReferencesInterfaces>(commentInstance, CommentDomainRoleId);
			// Only the first link is returned, in keeping with multiplicity One on the comment
			// role; an empty list gives null, so callers must check the result before using it.
			return ((links.Count > 0) ? links[0] : null);
		}
		
		/// <summary>
		/// Returns a list of all instances of CommentReferencesInterfaces that point to provided instance of Interface.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.CommentReferencesInterfaces> GetLinksToComments(global::Telerik.Data.Dsl.Interface interfaceInstance)
		{
			// Returns the links themselves rather than the comments, one for each link in which
			// interfaceInstance plays the interface role; callers reach each comment through its
			// Comment property.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<CommentReferencesInterfaces>(interfaceInstance, InterfaceDomainRoleId);
		}
		
		/// <summary>
		/// Returns a list of CommentReferencesInterfaces connecting the provided instances of Comment and Interface
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.CommentReferencesInterfaces> GetLinks(global::Telerik.Data.Dsl.Comment source, global::Telerik.Data.Dsl.Interface target)
		{
			// Matches are collected in a separate list so the result can be returned as a
			// read-only wrapper.
			System.Collections.Generic.List<global::Telerik.Data.Dsl.CommentReferencesInterfaces> instances = new System.Collections.Generic.List<global::Telerik.Data.Dsl.CommentReferencesInterfaces>();
			// Only the links reachable from the source comment are scanned, so the work grows with
			// that comment's links, not with how many comments the interface has.
			System.Collections.Generic.IList<global::Telerik.Data.Dsl.CommentReferencesInterfaces> candidateLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.CommentReferencesInterfaces>(source, CommentDomainRoleId);
			// Every candidate already has source as its comment, so only the interface end needs
			// checking.
			foreach (CommentReferencesInterfaces link in candidateLinks)
			{
				// target must be non-null because Equals is called on it; for example, a comment
				// linked to I1 and I2 with target I2 keeps just the I2 link.
				if (((global::Telerik.Data.Dsl.Interface)(target)).Equals(link.Interface))
				{
					// Every match is added, so two links joining the same comment and interface
					// would both appear and the count reflects links, not distinct pairs.
					instances.Add(link);
				}
			}
			// AsReadOnly wraps the list without copying it; an empty wrapper, not null, means no
			// link joins the pair.
			return instances.AsReadOnly();
		}
		
		/// <summary>
		/// Returns reference to instance of CommentReferencesInterfaces connecting provided instances of Comment and Interface.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.CommentReferencesInterfaces GetLink(global::Telerik.Data.Dsl.Comment source, global::Telerik.Data.Dsl.Interface target)
		{
			// Runs the same comment-side scan as GetLinks but needs only one result.
			System.Collections.Generic.IList<global::Telerik.Data.Dsl.CommentReferencesInterfaces> candidateLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.CommentReferencesInterfaces>(source, CommentDomainRoleId);
			// Candidates are visited in the order the store returns them, so when several links
			// match, the first in that order is the one returned.
			foreach (global::Telerik.Data.Dsl.CommentReferencesInterfaces link in candidateLinks)
			{
				// As in GetLinks, target must be non-null because Equals is invoked on it.
				if (((global::Telerik.Data.Dsl.Interface)(target)).Equals(link.Interface))
				{
					// Returns at the first match instead of collecting every matching link.
					return link;
				}
			}
			// Reached when the comment has no links of this type or none of them points at target.
			return null;
		}
		
		#endregion
		#region Domain model reflection
		/// <summary>
		/// Returns the Guid for DomainClass CommentReferencesInterfaces.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(1534884132, 16595, 18019, 186, 14, 116, 38, 75, 230, 74, 15);
		/// <summary>
		/// Returns the Guid for DomainRole Comment.
		/// </summary>
		public static readonly System.Guid CommentDomainRoleId = new System.Guid(3757827370, 44752, 19103, 144, 26, 156, 177, 191, 92, 229, 170);
		/// <summary>
		/// Returns the Guid for DomainRole Interface.
		/// </summary>
		public static readonly System.Guid InterfaceDomainRoleId = new System.Guid(1619118387, 36025, 18420, 155, 241, 8, 91, 26, 113, 208, 99);
		#endregion
	}
}
