using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using MSDesignSurface = System.ComponentModel.Design;

namespace Telerik.Data.Dsl
{
	#region Relationship classes

	#region DomainModelHasDomainMethodReturnShapes relationship class

	/// <summary>
	/// Relationship: DomainModelHasDomainMethodReturnShapes
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("243aac74-5516-4e82-91bc-8e856fc4a194")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
    [Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
    [System.CLSCompliant(true)]
	public class DomainModelHasDomainMethodReturnShapes : ElementLink
	{
		#region Constructor, domain properties

		/// <summary>
		/// DomainModelHasDomainMethodReturnShapes domain relationship id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x243aac74, 0x5516, 0x4e82, 0x91, 0xbc, 0x8e, 0x85, 0x6f, 0xc4, 0xa1, 0x94);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="source">The Source end of the relationship.</param>
		/// <param name="target">The Target end of the relationship.</param>
		public DomainModelHasDomainMethodReturnShapes(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.DomainMethodReturnShape target) :
			base(((source != null) ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(DomainModelHasDomainMethodReturnShapes.DomainModelDomainRoleId, source), new RoleAssignment(DomainModelHasDomainMethodReturnShapes.DomainMethodReturnShapeDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public DomainModelHasDomainMethodReturnShapes(Store store, params RoleAssignment[] roleAssignments) :
			base((store != null ? store.DefaultPartitionForClass(DomainModelHasDomainMethodReturnShapes.DomainClassId) : null), roleAssignments, null)
		{
		}		        
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">A list of domain properties and values for the new link.</param>
		public DomainModelHasDomainMethodReturnShapes(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) :
			base((store != null ? store.DefaultPartitionForClass(DomainModelHasDomainMethodReturnShapes.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		        
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public DomainModelHasDomainMethodReturnShapes(Partition partition, params RoleAssignment[] roleAssignments) :
			base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">A list of domain properties and values for the new link.</param>
		public DomainModelHasDomainMethodReturnShapes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) :
			base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region DomainModel domain role getter/setter
		/// <summary>
		/// DomainModelDomainRole domain role Id ("DomainModel").
		/// </summary>
		public static readonly System.Guid DomainModelDomainRoleId = new System.Guid(0x1ce8aee5, 0x0225, 0x456b, 0xa6, 0x50, 0xcd, 0x1a, 0x61, 0xc2, 0x9f, 0x82);

		/// <summary>
		/// The DomainModel that plays the source role of this link.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainModel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainModel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "DomainMethodReturnShapes", PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainModel.PropertyDisplayName", PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("1ce8aee5-0225-456b-a650-cd1a61c29f82")]
		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the role player straight from the store by role id, so a subclass
				// overriding this property still sees the same link data.
				return (global::Telerik.Data.Dsl.DomainModel)DomainRoleInfo.GetRolePlayer(this, DomainModelDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigning the source end moves this existing link to another DomainModel; the
				// embedding still lets the shape have only one owner.
				DomainRoleInfo.SetRolePlayer(this, DomainModelDomainRoleId, value);
			}
		}

        /// <summary>
        /// Gets the DomainModel that owns a DomainMethodReturnShape via the DomainModelHasDomainMethodReturnShapes relationship.
        /// </summary>
        /// <param name="element">The DomainMethodReturnShape that plays the DomainMethodReturnShape role across the DomainModelHasDomainMethodReturnShapes relationship.</param>
        [global::System.Diagnostics.DebuggerStepThrough]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static global::Telerik.Data.Dsl.DomainModel GetDomainModel(global::Telerik.Data.Dsl.DomainMethodReturnShape element)
        {
            // Reads from the shape's side; the "as" cast gives null when the shape has no owner
            // instead of failing.
            return DomainRoleInfo.GetLinkedElement(element, DomainMethodReturnShapeDomainRoleId) as global::Telerik.Data.Dsl.DomainModel;
        }

        /// <summary>
        /// Moves a DomainMethodReturnShape from one DomainModel to a different DomainModel, via the DomainModelHasDomainMethodReturnShapes relationship.
        /// Note that the DomainMethodReturnShape must not be rooted by an existing DomainModelHasDomainMethodReturnShapes relationship.
        /// </summary>
        /// <param name="element">The DomainMethodReturnShape that plays the DomainMethodReturnShape role.</param>
        /// <param name="newDomainModel">The new DomainModel that will play DomainModel role.</param>
        [global::System.Diagnostics.DebuggerStepThrough]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static void SetDomainModel(global::Telerik.Data.Dsl.DomainMethodReturnShape element, global::Telerik.Data.Dsl.DomainModel newDomainModel)
        {
            // This relinks the shape by its own role: the shape's current owning link is replaced
            // so that it stays embedded in exactly one DomainModel, keeping the ZeroOne rule on
            // that side.
            DomainRoleInfo.SetLinkedElement(element, DomainMethodReturnShapeDomainRoleId, newDomainModel);
        }
		#endregion

		#region DomainMethodReturnShape domain role getter/setter
		/// <summary>
		/// DomainMethodReturnShapeDomainRole domain role Id ("DomainMethodReturnShape").
		/// </summary>
		public static readonly System.Guid DomainMethodReturnShapeDomainRoleId = new System.Guid(0x131df339, 0x6b12, 0x4768, 0xa4, 0xb0, 0x20, 0xe1, 0x31, 0x4f, 0x55, 0x16);

		/// <summary>
		/// The DomainMethodReturnShape that plays the target role of this link.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainMethodReturnShape.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainMethodReturnShape.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "DomainModel", PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainMethodReturnShape.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("131df339-6b12-4768-a4b0-20e1314f5516")]
		public virtual global::Telerik.Data.Dsl.DomainMethodReturnShape DomainMethodReturnShape
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Target role of an embedding link, so this is the owned child that is deleted
				// along with the link.
				return (global::Telerik.Data.Dsl.DomainMethodReturnShape)DomainRoleInfo.GetRolePlayer(this, DomainMethodReturnShapeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Pointing this link at a different shape does not move the previous shape; it is
				// left without an owner unless it is re-embedded elsewhere.
				DomainRoleInfo.SetRolePlayer(this, DomainMethodReturnShapeDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the DomainMethodReturnShapes owned by a DomainModel via the DomainModelHasDomainMethodReturnShapes relationship.
		/// </summary>
		/// <param name="element">The DomainModel that plays the DomainModel role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethodReturnShape> GetDomainMethodReturnShapes(global::Telerik.Data.Dsl.DomainModel element)
		{
			// The returned collection is live: adding or removing a shape in it creates or deletes
			// DomainModelHasDomainMethodReturnShapes links in the store, and deleting such a link
			// also deletes the shape, because the target role propagates delete.
			return GetRoleCollection<LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethodReturnShape>, global::Telerik.Data.Dsl.DomainMethodReturnShape>(element, DomainModelDomainRoleId);
		}
		#endregion


		#region Collection getters
		/// <summary>
		/// Returns the collection of target links for the DomainModelHasDomainMethodReturnShapes relationship for a given DomainModel within the store.
		/// </summary>
		/// <param name="domainModelInstance">The element which plays the DomainModel role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes> GetLinksToDomainMethodReturnShapes(global::Telerik.Data.Dsl.DomainModel domainModelInstance)
		{
			// Returns the link objects, not the shapes, for callers that need link-level data or
			// need to delete a specific link.
			return DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes>(domainModelInstance, DomainModelDomainRoleId);
		}


	/// <summary>
	/// Gets the link from a DomainMethodReturnShape across the DomainModelHasDomainMethodReturnShapes relationship.
	/// </summary>
	/// <param name="domainMethodReturnShapeInstance">The DomainMethodReturnShape that plays the DomainMethodReturnShape role across the DomainModelHasDomainMethodReturnShapes relationship.</param>
	[global::System.Diagnostics.DebuggerStepThrough]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes GetLinkToDomainModel(global::Telerik.Data.Dsl.DomainMethodReturnShape domainMethodReturnShapeInstance)
		{
			IList<DomainModelHasDomainMethodReturnShapes> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes>(domainMethodReturnShapeInstance, DomainMethodReturnShapeDomainRoleId);
			// Multiplicity ZeroOne on the DomainMethodReturnShape role means a shape has at most
			// one owning link, so the first entry is the only one; an unowned shape yields an
			// empty list and null rather than an exception.
			return (links.Count == 0) ? null : links[0];
		}

		/// <summary>
		/// Returns the collection of DomainModelHasDomainMethodReturnShapes for the links which exists between a given DomainModel and DomainMethodReturnShape.
		/// </summary>
		/// <param name="source">The element which plays the DomainModel role.</param>
		/// <param name="target">The element which plays the DomainMethodReturnShape role.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes> GetLinks(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.DomainMethodReturnShape target)
        {
            List<global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes> allLinks = new List<global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes>();
            IList<DomainModelHasDomainMethodReturnShapes> candidateLinks = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes>(source, global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.DomainModelDomainRoleId);
            // A DomainModel may own many shapes (ZeroMany), so every outgoing link is scanned and
            // only those whose target matches are kept.
            foreach (DomainModelHasDomainMethodReturnShapes link in candidateLinks)
            {
                // Calling Equals on target means a null target throws on the first candidate link,
                // but returns an empty result without throwing when the model has no links at all.
                if (target.Equals(link.DomainMethodReturnShape))
                {
                    allLinks.Add(link);
                }
            }
            // The result is a read-only view over a fresh list, so callers cannot add links
            // through it, and later store changes do not alter it.
            return allLinks.AsReadOnly();
        }

		/// <summary>
		/// Returns the DomainModelHasDomainMethodReturnShapes for the link which exists between a given (DomainModel, DomainMethodReturnShape) pair.
		/// </summary>
		/// <param name="source">The element which plays the DomainModel role.</param>
		/// <param name="target">The element which plays the DomainMethodReturnShape role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes GetLink(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.DomainMethodReturnShape target)
		{
			IList<DomainModelHasDomainMethodReturnShapes> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes>(source, global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.DomainModelDomainRoleId);
			foreach (DomainModelHasDomainMethodReturnShapes link in links)
			{
				// As in GetLinks, a null target throws only once there is at least one link to
				// compare against; with no links the method returns null.
				if (target.Equals(link.DomainMethodReturnShape))
				{
					// An embedding relationship gives a shape at most one owner, so the first
					// match is returned and no further links are checked.
					return link;
				}
			}
			return null;
		}
		#endregion
	}


	#endregion //DomainModelHasDomainMethodReturnShapes relationship class
	#endregion //Relationship classes
}
