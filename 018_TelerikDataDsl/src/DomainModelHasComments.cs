using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using System.Drawing.Design;
using Telerik.Data.Dsl;

#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// DomainRelationship DomainModelHasComments.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("d3e61190-af1f-403e-aa88-3919edf0a83c")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasComments.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasComments.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class DomainModelHasComments : ElementLink
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="source">DomainModel that plays the DomainModel role.</param>
		/// <param name="target">Comment that plays the Comment role.</param>
		public DomainModelHasComments(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.Comment target)
			: base((source == null ? null : source.Partition), new RoleAssignment[] { new RoleAssignment(DomainModelDomainRoleId, source), new RoleAssignment(CommentDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store"><see cref="Store" /> where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public DomainModelHasComments(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store"><see cref="Store" /> where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainModelHasComments(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public DomainModelHasComments(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainModelHasComments(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion // Constructors

		#region Role properties
		/// <summary>
		/// DomainModel that plays the DomainModel role.
		/// </summary>
		[Browsable(false)]
		[DescriptionResource("Telerik.Data.Dsl.DomainModelHasComments/DomainModel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainModelHasComments/DomainModel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("bdfbc0e5-f95b-4193-b191-2bfe150c768b")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Comments", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroMany)]
		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return ((global::Telerik.Data.Dsl.DomainModel)(DomainRoleInfo.GetRolePlayer(this, DomainModelDomainRoleId))); }
			[global::System.Diagnostics.DebuggerStepThrough]
			set { DomainRoleInfo.SetRolePlayer(this, DomainModelDomainRoleId, value); }
		}

		/// <summary>
		/// Get the collection of Comments embedded in the given DomainModel instance.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Comment> GetComments(global::Telerik.Data.Dsl.DomainModel element)
		{
			return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Comment>, global::Telerik.Data.Dsl.Comment>(element, DomainModelDomainRoleId);
		}

		/// <summary>
		/// Get all DomainModelHasComments DomainRelationships in which the given DomainModel instance participates as a DomainModel.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainModelHasComments> GetLinksToComments(global::Telerik.Data.Dsl.DomainModel domainModelInstance)
		{
			return DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasComments>(domainModelInstance, DomainModelDomainRoleId);
		}
		#endregion
		#region Role Id properties
		/// <summary>
		/// DomainModelHasComments domain role DomainModel.
		/// </summary>
		public static readonly global::System.Guid DomainModelDomainRoleId = new global::System.Guid(0xbdfbc0e5, 0xf95b, 0x4193, 0xb1, 0x91, 0x2b, 0xfe, 0x15, 0x0c, 0x76, 0x8b);

		/// <summary>
		/// Comment that plays the Comment role.
		/// </summary>
		[DomainObjectId("3cfc38e1-1698-4157-b31b-1a1ee55a3b21")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="DomainModel", PropagatesDelete=true, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.One)]
		[DisplayNameResource("Telerik.Data.Dsl.DomainModelHasComments/Comment.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.DomainModelHasComments/Comment.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.Comment Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return ((global::Telerik.Data.Dsl.Comment)(DomainRoleInfo.GetRolePlayer(this, CommentDomainRoleId))); }
			[global::System.Diagnostics.DebuggerStepThrough]
			set { DomainRoleInfo.SetRolePlayer(this, CommentDomainRoleId, value); }
		}

		/// <summary>
		/// Get the DomainModel that embeds the given Comment instance.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModel GetDomainModel(global::Telerik.Data.Dsl.Comment element)
		{
			// The result is null if the comment is not yet embedded in a model.
			return DomainRoleInfo.GetLinkedElement(element, CommentDomainRoleId) as global::Telerik.Data.Dsl.DomainModel;
		}

		/// <summary>
		/// Move the given Comment to a new DomainModel instance by moving its DomainModelHasComments relationship.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetDomainModel(global::Telerik.Data.Dsl.Comment element, global::Telerik.Data.Dsl.DomainModel newDomainModel)
		{
			// Moves the comment by relinking its single embedding link to the new model, not by
			// creating a second link.
			DomainRoleInfo.SetLinkedElement(element, CommentDomainRoleId, newDomainModel);
		}

		/// <summary>
		/// Get the DomainModelHasComments relationship in which the given Comment instance participates as a Comment.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModelHasComments GetLinkToDomainModel(global::Telerik.Data.Dsl.Comment commentInstance)
		{
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainModelHasComments> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasComments>(commentInstance, CommentDomainRoleId);
			// A comment that is not embedded in any model has no link, so null is returned instead
			// of throwing.
			if (links.Count == 0)
			{
				return null;
			}
			// Multiplicity One allows at most one link, so the first link is the only one.
			return links[0];
		}

		/// <summary>
		/// Get all DomainModelHasComments DomainRelationships in which the given DomainModel instance participates as a DomainModel and the given Comment instance participates as a Comment.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainModelHasComments> GetLinks(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.Comment target)
		{
			System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainModelHasComments> result = new System.Collections.Generic.List<Telerik.Data.Dsl.DomainModelHasComments>();
			System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainModelHasComments> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasComments>(source, DomainModelHasComments.DomainModelDomainRoleId);
			foreach (DomainModelHasComments link in links)
			{
				// target is dereferenced, so a null target throws. An empty result means the two
				// elements are not linked.
				if (target.Equals(link.Comment))
				{
					result.Add(link);
				}
			}
			// Returns a read-only view, so callers cannot add or remove links through this list.
			return result.AsReadOnly();
		}

		/// <summary>
		/// Get a DomainModelHasComments DomainRelationship in which the given DomainModel instance participates as a DomainModel and the given Comment instance participates as a Comment.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModelHasComments GetLink(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.Comment target)
		{
			System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainModelHasComments> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasComments>(source, DomainModelHasComments.DomainModelDomainRoleId);
			foreach (DomainModelHasComments link in links)
			{
				// Returns the first matching link in the model's link order; null means the two
				// elements are not linked.
				if (target.Equals(link.Comment))
				{
					return link;
				}
			}
			return null;
		}

		/// <summary>
		/// DomainModelHasComments domain role Comment.
		/// </summary>
		public static readonly global::System.Guid CommentDomainRoleId = new global::System.Guid(0x3cfc38e1, 0x1698, 0x4157, 0xb3, 0x1b, 0x1a, 0x1e, 0xe5, 0x5a, 0x3b, 0x21);
		#endregion
		#region Domain Relationship Id
		/// <summary>
		/// DomainModelHasComments domain relationship Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xd3e61190, 0xaf1f, 0x403e, 0xaa, 0x88, 0x39, 0x19, 0xed, 0xf0, 0xa8, 0x3c);
		#endregion
	}
}
#pragma warning restore 1591
