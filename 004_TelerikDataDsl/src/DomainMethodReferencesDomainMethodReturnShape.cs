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

	#region DomainMethodReferencesDomainMethodReturnShape relationship class

	/// <summary>
	/// Relationship: DomainMethodReferencesDomainMethodReturnShape
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("da10f9d4-d885-453a-9319-87304ca80573")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
    [Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
    [System.CLSCompliant(true)]
	public class DomainMethodReferencesDomainMethodReturnShape : ElementLink
	{
		#region Constructor, domain properties

		/// <summary>
		/// DomainMethodReferencesDomainMethodReturnShape domain relationship id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xda10f9d4, 0xd885, 0x453a, 0x93, 0x19, 0x87, 0x30, 0x4c, 0xa8, 0x05, 0x73);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="source">The Source end of the relationship.</param>
		/// <param name="target">The Target end of the relationship.</param>
		public DomainMethodReferencesDomainMethodReturnShape(global::Telerik.Data.Dsl.DomainMethod source, global::Telerik.Data.Dsl.DomainMethodReturnShape target) :
			base(((source != null) ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(DomainMethodReferencesDomainMethodReturnShape.DomainMethodDomainRoleId, source), new RoleAssignment(DomainMethodReferencesDomainMethodReturnShape.DomainMethodReturnShapeDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public DomainMethodReferencesDomainMethodReturnShape(Store store, params RoleAssignment[] roleAssignments) :
			base((store != null ? store.DefaultPartitionForClass(DomainMethodReferencesDomainMethodReturnShape.DomainClassId) : null), roleAssignments, null)
		{
		}		        
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">A list of domain properties and values for the new link.</param>
		public DomainMethodReferencesDomainMethodReturnShape(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) :
			base((store != null ? store.DefaultPartitionForClass(DomainMethodReferencesDomainMethodReturnShape.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		        
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public DomainMethodReferencesDomainMethodReturnShape(Partition partition, params RoleAssignment[] roleAssignments) :
			base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">A list of domain properties and values for the new link.</param>
		public DomainMethodReferencesDomainMethodReturnShape(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) :
			base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region DomainMethod domain role getter/setter
		/// <summary>
		/// DomainMethodDomainRole domain role Id ("DomainMethod").
		/// </summary>
		public static readonly System.Guid DomainMethodDomainRoleId = new System.Guid(0x66f2e327, 0xbe77, 0x4697, 0xa1, 0x7d, 0x7a, 0x9e, 0x2f, 0x72, 0x2b, 0xbb);

		/// <summary>
		/// The DomainMethod that plays the source role of this link.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethod.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethod.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "DomainMethodReturnShape", PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethod.PropertyDisplayName", PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("66f2e327-be77-4697-a17d-7a9e2f722bbb")]
		public virtual global::Telerik.Data.Dsl.DomainMethod DomainMethod
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the method end by role id from the store; this relationship is not
				// embedding, so the method is not owned through this link.
				return (global::Telerik.Data.Dsl.DomainMethod)DomainRoleInfo.GetRolePlayer(this, DomainMethodDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moving the source end to another method that already has a shape would give that
				// method two reference links, against its ZeroOne multiplicity.
				DomainRoleInfo.SetRolePlayer(this, DomainMethodDomainRoleId, value);
			}
		}

        /// <summary>
        /// Gets the DomainMethods that reference a DomainMethodReturnShape via the DomainMethodReferencesDomainMethodReturnShape relationship.
        /// </summary>
        /// <param name="element">The element.</param>
        [global::System.Diagnostics.DebuggerStepThrough]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        public static LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod> GetDomainMethods(global::Telerik.Data.Dsl.DomainMethodReturnShape element)
        {
            // Many methods may share one return shape (ZeroMany on that role); changes to this
            // live collection add or remove reference links, and never delete the methods
            // themselves.
            return GetRoleCollection<LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod>, global::Telerik.Data.Dsl.DomainMethod>(element, DomainMethodReturnShapeDomainRoleId);
        }
		#endregion

		#region DomainMethodReturnShape domain role getter/setter
		/// <summary>
		/// DomainMethodReturnShapeDomainRole domain role Id ("DomainMethodReturnShape").
		/// </summary>
		public static readonly System.Guid DomainMethodReturnShapeDomainRoleId = new System.Guid(0xc3185ab6, 0x1d1b, 0x4848, 0x92, 0x34, 0x15, 0x6a, 0x3f, 0x16, 0x81, 0x09);

		/// <summary>
		/// The DomainMethodReturnShape that plays the target role of this link.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethodReturnShape.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethodReturnShape.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "DomainMethods", PropertyDisplayNameKey = "Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethodReturnShape.PropertyDisplayName", PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c3185ab6-1d1b-4848-9234-156a3f168109")]
		public virtual global::Telerik.Data.Dsl.DomainMethodReturnShape DomainMethodReturnShape
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The target is only referenced: copying either end does not copy the link, since
				// both roles are DoNotPropagateCopy.
				return (global::Telerik.Data.Dsl.DomainMethodReturnShape)DomainRoleInfo.GetRolePlayer(this, DomainMethodReturnShapeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Retargeting changes which shape this method returns; the shape that was replaced
				// stays in the model.
				DomainRoleInfo.SetRolePlayer(this, DomainMethodReturnShapeDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the DomainMethodReturnShape referenced by a DomainMethod via the DomainMethodReferencesDomainMethodReturnShape relationship.
		/// </summary>
		/// <param name="element">The DomainMethod element which plays the DomainMethod role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainMethodReturnShape GetDomainMethodReturnShape(global::Telerik.Data.Dsl.DomainMethod element)
		{
			// Resolves the method's single referenced shape; the "as" cast gives null when the
			// method has no shape.
			return DomainRoleInfo.GetLinkedElement(element, DomainMethodDomainRoleId) as global::Telerik.Data.Dsl.DomainMethodReturnShape;
		}

        /// <summary>
        /// Sets DomainMethodReturnShape domain role, against the DomainMethodReturnShape link to a DomainMethod element, via the DomainMethodReferencesDomainMethodReturnShape relationship.
        /// </summary>
        /// <param name="element">The DomainMethod element which plays the DomainMethod role.</param>
        /// <param name="newDomainMethodReturnShape">The new DomainMethodReturnShape element which will play the DomainMethodReturnShape role.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
        [global::System.Diagnostics.DebuggerStepThrough]
        public static void SetDomainMethodReturnShape(global::Telerik.Data.Dsl.DomainMethod element, global::Telerik.Data.Dsl.DomainMethodReturnShape newDomainMethodReturnShape)
        {
            // Because the DomainMethod side is ZeroOne, setting a new shape replaces the method's
            // existing reference link rather than adding a second one; the previous shape itself
            // is not deleted, since this relationship is a reference and does not propagate
            // delete.
            DomainRoleInfo.SetLinkedElement(element, DomainMethodDomainRoleId, newDomainMethodReturnShape);
        }
		#endregion


		#region Collection getters
		/// <summary>
		/// Returns the collection of source links for the DomainMethodReferencesDomainMethodReturnShape relationship for a given DomainMethodReturnShape within the store.
		/// </summary>
		/// <param name="domainMethodReturnShapeInstance">The element which plays the DomainMethodReturnShape role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape> GetLinksToDomainMethods(global::Telerik.Data.Dsl.DomainMethodReturnShape domainMethodReturnShapeInstance)
		{
			// Lists every reference link pointing at this shape, one per referencing method.
			return DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape>(domainMethodReturnShapeInstance, DomainMethodReturnShapeDomainRoleId);
		}


	/// <summary>
	/// Gets the link from a DomainMethod across the DomainMethodReferencesDomainMethodReturnShape relationship.
	/// </summary>
	/// <param name="domainMethodInstance">The DomainMethod that plays the DomainMethod role across the DomainMethodReferencesDomainMethodReturnShape relationship.</param>
	[global::System.Diagnostics.DebuggerStepThrough]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape GetLinkToDomainMethodReturnShape(global::Telerik.Data.Dsl.DomainMethod domainMethodInstance)
		{
			IList<DomainMethodReferencesDomainMethodReturnShape> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape>(domainMethodInstance, DomainMethodDomainRoleId);
			// A DomainMethod references at most one return shape (ZeroOne on the DomainMethod
			// role), so any link found is the only one; with none, null is returned.
			return (links.Count == 0) ? null : links[0];
		}

		/// <summary>
		/// Returns the collection of DomainMethodReferencesDomainMethodReturnShape for the links which exists between a given DomainMethod and DomainMethodReturnShape.
		/// </summary>
		/// <param name="source">The element which plays the DomainMethod role.</param>
		/// <param name="target">The element which plays the DomainMethodReturnShape role.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
        public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape> GetLinks(global::Telerik.Data.Dsl.DomainMethod source, global::Telerik.Data.Dsl.DomainMethodReturnShape target)
        {
            List<global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape> allLinks = new List<global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape>();
            IList<DomainMethodReferencesDomainMethodReturnShape> candidateLinks = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape>(source, global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DomainMethodDomainRoleId);
            // The source side is ZeroOne, so this loop sees at most one link, and the result holds
            // zero or one entries.
            foreach (DomainMethodReferencesDomainMethodReturnShape link in candidateLinks)
            {
                // Equals is called on target, so a null target throws once any link exists; a
                // method with no links returns an empty collection instead.
                if (target.Equals(link.DomainMethodReturnShape))
                {
                    allLinks.Add(link);
                }
            }
            // The result is a snapshot wrapped read-only, not a live view of the store.
            return allLinks.AsReadOnly();
        }

		/// <summary>
		/// Returns the DomainMethodReferencesDomainMethodReturnShape for the link which exists between a given (DomainMethod, DomainMethodReturnShape) pair.
		/// </summary>
		/// <param name="source">The element which plays the DomainMethod role.</param>
		/// <param name="target">The element which plays the DomainMethodReturnShape role.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape GetLink(global::Telerik.Data.Dsl.DomainMethod source, global::Telerik.Data.Dsl.DomainMethodReturnShape target)
		{
			IList<DomainMethodReferencesDomainMethodReturnShape> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape>(source, global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DomainMethodDomainRoleId);
			foreach (DomainMethodReferencesDomainMethodReturnShape link in links)
			{
				// A null target throws here only when the method has a link to compare; otherwise
				// null is returned.
				if (target.Equals(link.DomainMethodReturnShape))
				{
					return link;
				}
			}
			return null;
		}
		#endregion
	}


	#endregion //DomainMethodReferencesDomainMethodReturnShape relationship class
	#endregion //Relationship classes
}
