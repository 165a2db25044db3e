/*
 * Defines two link types in a Microsoft.VisualStudio.Modeling store that connect
 * DomainMethodReturnShape elements to the rest of the model. The first embeds each shape in
 * exactly one DomainModel. The second lets each DomainMethod point at exactly one shape, and any
 * number of methods may share that shape. Each class pairs two role ids with instance properties
 * that read or replace the element playing a role on one link, plus static helpers that start from
 * an element and return the opposite end, its links, or the links between a given pair. Apart from
 * fixed Guid ids, all state lives in the store and is reached through DomainRoleInfo and
 * ModelElement calls keyed by those ids.
 */
namespace Telerik.Data.Dsl {
	/// <summary>
	/// DomainRelationship DomainModelHasDomainMethodReturnShapes: DomainModel embeds DomainMethodReturnShape elements
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("243aac74-5516-4e82-91bc-8e856fc4a194")]
	public class DomainModelHasDomainMethodReturnShapes : global::Microsoft.VisualStudio.Modeling.ElementLink {
		/// <summary>
		/// DomainRelationship DomainModelHasDomainMethodReturnShapes: DomainModel embeds DomainMethodReturnShape elements
		/// </summary>
		public DomainModelHasDomainMethodReturnShapes(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.DomainMethodReturnShape target)
			: base((source != null) ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DomainModelDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DomainMethodReturnShapeDomainRoleId, target))
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainModelHasDomainMethodReturnShapes: DomainModel embeds DomainMethodReturnShape elements
		/// </summary>
		public DomainModelHasDomainMethodReturnShapes(
			global::Microsoft.VisualStudio.Modeling.Store store,
			params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainModelHasDomainMethodReturnShapes: DomainModel embeds DomainMethodReturnShape elements
		/// </summary>
		public DomainModelHasDomainMethodReturnShapes(
			global::Microsoft.VisualStudio.Modeling.Store store,
			global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments,
			global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainModelHasDomainMethodReturnShapes: DomainModel embeds DomainMethodReturnShape elements
		/// </summary>
		public DomainModelHasDomainMethodReturnShapes(
			global::Microsoft.VisualStudio.Modeling.Partition partition,
			params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainModelHasDomainMethodReturnShapes: DomainModel embeds DomainMethodReturnShape elements
		/// </summary>
		public DomainModelHasDomainMethodReturnShapes(
			global::Microsoft.VisualStudio.Modeling.Partition partition,
			global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments,
			global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#region Domain Roles
		#region DomainModel domain role 0
		/// <summary>
		/// Id of the source role, played by the DomainModel that embeds the shape. The two-argument
		/// constructor pairs it with the source in a RoleAssignment, and the DomainModel property,
		/// GetDomainMethodReturnShapes, GetLinksToDomainMethodReturnShapes, GetLinks and GetLink
		/// all look links up by it, so changing it changes which end every one of them addresses.
		/// </summary>
		public static readonly global::System.Guid DomainModelDomainRoleId = new global::System.Guid(0x1CE8AEE5, 0x0225, 0x456B, 0xA6, 0x50, 0xCD, 0x1A, 0x61, 0xC2, 0x9F, 0x82);
		/// <summary>
		/// Source role DomainModel.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="DomainMethodReturnShapes", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainModel.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainModel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainModel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("1ce8aee5-0225-456b-a650-cd1a61c29f82")]
		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel
		{
			// DebuggerStepThrough makes the debugger step over this one-line forwarder and the
			// setter below rather than into them.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads whichever element plays the source role on this link and casts it; a null
				// role player passes the cast as null, while an element of another type would
				// throw InvalidCastException.
				return ((global::Telerik.Data.Dsl.DomainModel)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainModelDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces the model at the source end of this existing link, which moves the
				// embedded shape under the new DomainModel without creating a new link object.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainModelDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets the DomainModel that embeds the given DomainMethodReturnShape.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainModel GetDomainModel(global::Telerik.Data.Dsl.DomainMethodReturnShape element)
		{
			// Starts from the shape, which plays the target role, and returns the element at the
			// other end; the as cast yields null both when the shape has no embedding link and
			// when that element is not a DomainModel.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, DomainMethodReturnShapeDomainRoleId) as Telerik.Data.Dsl.DomainModel;
		}
		
		
		/// <summary>
		/// Re-parents a shape: SetLinkedElement works from the shape's side, where the multiplicity
		/// is One, so the shape ends up embedded in newDomainModel.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetDomainModel(global::Telerik.Data.Dsl.DomainMethodReturnShape element, global::Telerik.Data.Dsl.DomainModel newDomainModel)
		{
			// The role id passed is the shape's own role, not the model's, because
			// SetLinkedElement names the role the given element plays.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, DomainMethodReturnShapeDomainRoleId, newDomainModel);
		}
		#endregion
		#region DomainMethodReturnShape domain role 1
		/// <summary>
		/// Id of the target role, played by the embedded shape; its DomainRole attribute gives
		/// multiplicity One and PropagatesDelete, while the source role carries ZeroMany and
		/// propagates copy to the link and the shape.
		/// </summary>
		public static readonly global::System.Guid DomainMethodReturnShapeDomainRoleId = new global::System.Guid(0x131DF339, 0x6B12, 0x4768, 0xA4, 0xB0, 0x20, 0xE1, 0x31, 0x4F, 0x55, 0x16);
		/// <summary>
		/// Target role DomainMethodReturnShape.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DomainModel", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainMethodReturnShape.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One, PropagatesDelete=true)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainMethodReturnShape.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes/DomainMethodReturnShape.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("131df339-6b12-4768-a4b0-20e1314f5516")]
		public virtual global::Telerik.Data.Dsl.DomainMethodReturnShape DomainMethodReturnShape
		{
			// The target-role accessors mirror the source-role ones, keyed by
			// DomainMethodReturnShapeDomainRoleId instead.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the shape at the target end of this link with the same cast behaviour as
				// the DomainModel getter: null stays null, and a wrong type throws.
				return ((global::Telerik.Data.Dsl.DomainMethodReturnShape)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainMethodReturnShapeDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Swaps which shape this link embeds; the replaced shape is no longer embedded in
				// the model through this link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainMethodReturnShapeDomainRoleId, value);
			}
		}
		/// <summary>
		/// Collection of the DomainMethodReturnShape elements embedded in the given DomainModel.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethodReturnShape> GetDomainMethodReturnShapes(global::Telerik.Data.Dsl.DomainModel element)
		{
			// Keyed by the model's role id: GetRoleCollection gathers the elements at the opposite
			// end of every link where the given model plays the DomainModel role, giving a typed
			// collection of shapes that is empty for a model with none.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethodReturnShape>, global::Telerik.Data.Dsl.DomainMethodReturnShape>(element, DomainModelDomainRoleId);
		}
		
		/// <summary>
		/// Links from the given DomainModel to its DomainMethodReturnShape elements.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes> GetLinksToDomainMethodReturnShapes(global::Telerik.Data.Dsl.DomainModel domainModelInstance)
		{
			// Returns the link objects rather than the shapes, for callers that need the
			// relationship instance itself, for example to read or delete one particular link.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes>(domainModelInstance, DomainModelDomainRoleId);
		}
		
		/// <summary>
		/// Link from the given DomainMethodReturnShape to its DomainModel.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes GetLinkToDomainModel(global::Telerik.Data.Dsl.DomainMethodReturnShape domainMethodReturnShapeInstance)
		{
			// Looks up from the shape's side; the target role's multiplicity One means a shape in
			// a consistent model has at most one such link.
			global::System.Collections.Generic.IList<Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes>(domainMethodReturnShapeInstance, DomainMethodReturnShapeDomainRoleId);
			// Takes the first link, or null when the list is empty, so an unembedded shape gives
			// null instead of an exception; any links past index 0 are ignored.
			return ((links.Count == 0) ? null : links[0]);
		}
		
		/// <summary>
		/// All links between the given source and target.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes> GetLinks(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.DomainMethodReturnShape target)
		{
			// Filled only with matches and then wrapped read-only, so callers get an empty
			// collection, never null, when nothing matches.
			System.Collections.Generic.List<Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes> results = new System.Collections.Generic.List<Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes>();
			// Only links where source plays the DomainModel role are scanned, so the target is
			// found by comparing each link's shape end.
			System.Collections.Generic.IList<Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes>(source, DomainModelDomainRoleId);
			foreach (Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes element in links)
			{
				// Equals is called on target, so a null target throws NullReferenceException at
				// the first link; when source has no links the loop never runs and a null target
				// goes unnoticed.
				if (target.Equals(element.DomainMethodReturnShape))
				{
					// Example: a model linked to shapes S1, S2 and S3, with target S2, adds only
					// the second link and returns a one-element collection; with target S4 nothing
					// is added.
					results.Add(element);
				}
			}
			// AsReadOnly wraps the list, so the result cannot be modified through the returned
			// collection.
			return results.AsReadOnly();
		}
		
		/// <summary>
		/// First link between the given source and target.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes GetLink(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.DomainMethodReturnShape target)
		{
			// Same scan as GetLinks, but it stops at the first match, keeping the order in which
			// GetElementLinks returns the links.
			global::System.Collections.Generic.IList<Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes>(source, DomainModelDomainRoleId);
			foreach (Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes element in links)
			{
				// As in GetLinks, a null target throws here as soon as the model has any link.
				if (target.Equals(element.DomainMethodReturnShape))
				{
					// Early return: in the S1, S2, S3 example with target S2, the loop returns
					// after two comparisons and never reads the third link.
					return element;
				}
			}
			// Null means the model has no link to that shape, including when the model has no
			// links at all.
			return null;
		}
		#endregion
		/// <summary>
		/// Class id of this relationship. The store-based constructors pass it to
		/// DefaultPartitionForClass to choose the partition for a new link, whereas the
		/// source-and-target constructor uses the source's partition and does not use it.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x243AAC74, 0x5516, 0x4E82, 0x91, 0xBC, 0x8E, 0x85, 0x6F, 0xC4, 0xA1, 0x94);
		#endregion
	}

	/// <summary>
	/// DomainRelationship DomainMethodReferencesDomainMethodReturnShape: DomainMethod references its return shape DomainMethodReturnShape
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("da10f9d4-d885-453a-9319-87304ca80573")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship]
	public class DomainMethodReferencesDomainMethodReturnShape : global::Microsoft.VisualStudio.Modeling.ElementLink {
		/// <summary>
		/// DomainRelationship DomainMethodReferencesDomainMethodReturnShape: DomainMethod references its return shape DomainMethodReturnShape
		/// </summary>
		public DomainMethodReferencesDomainMethodReturnShape(global::Telerik.Data.Dsl.DomainMethod source, global::Telerik.Data.Dsl.DomainMethodReturnShape target)
			: base((source != null) ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DomainMethodDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DomainMethodReturnShapeDomainRoleId, target))
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainMethodReferencesDomainMethodReturnShape: DomainMethod references its return shape DomainMethodReturnShape
		/// </summary>
		public DomainMethodReferencesDomainMethodReturnShape(
			global::Microsoft.VisualStudio.Modeling.Store store,
			params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainMethodReferencesDomainMethodReturnShape: DomainMethod references its return shape DomainMethodReturnShape
		/// </summary>
		public DomainMethodReferencesDomainMethodReturnShape(
			global::Microsoft.VisualStudio.Modeling.Store store,
			global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments,
			global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainMethodReferencesDomainMethodReturnShape: DomainMethod references its return shape DomainMethodReturnShape
		/// </summary>
		public DomainMethodReferencesDomainMethodReturnShape(
			global::Microsoft.VisualStudio.Modeling.Partition partition,
			params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// DomainRelationship DomainMethodReferencesDomainMethodReturnShape: DomainMethod references its return shape DomainMethodReturnShape
		/// </summary>
		public DomainMethodReferencesDomainMethodReturnShape(
			global::Microsoft.VisualStudio.Modeling.Partition partition,
			global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments,
			global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#region Domain Roles
		#region DomainMethod domain role 0
		/// <summary>
		/// Id of the source role, played by the referring DomainMethod; its attribute gives
		/// multiplicity One, so each method points at exactly one shape, and copy does not
		/// propagate through it.
		/// </summary>
		public static readonly global::System.Guid DomainMethodDomainRoleId = new global::System.Guid(0x66F2E327, 0xBE77, 0x4697, 0xA1, 0x7D, 0x7A, 0x9E, 0x2F, 0x72, 0x2B, 0xBB);
		/// <summary>
		/// Source role DomainMethod.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="DomainMethodReturnShape", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethod.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethod.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethod.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("66f2e327-be77-4697-a17d-7a9e2f722bbb")]
		public virtual global::Telerik.Data.Dsl.DomainMethod DomainMethod
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the method at the source end of this link, cast the same way as the other
				// role getters.
				return ((global::Telerik.Data.Dsl.DomainMethod)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainMethodDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this reference to another method, so the shape at the target end becomes
				// that method's DomainMethodReturnShape.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainMethodDomainRoleId, value);
			}
		}
		/// <summary>
		/// Collection of the DomainMethod elements that reference the given DomainMethodReturnShape.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod> GetDomainMethods(global::Telerik.Data.Dsl.DomainMethodReturnShape element)
		{
			// Keyed by the shape's role id because the lookup starts from the shape: it collects
			// every method at the opposite end, and the target multiplicity ZeroMany lets one
			// shape be shared by many methods or by none.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainMethod>, global::Telerik.Data.Dsl.DomainMethod>(element, DomainMethodReturnShapeDomainRoleId);
		}
		#endregion
		#region DomainMethodReturnShape domain role 1
		/// <summary>
		/// Id of the target role, played by the referenced shape. Unlike the embedding
		/// relationship, this one is not marked IsEmbedding and neither role sets PropagatesDelete,
		/// so these links only refer to shapes rather than own them.
		/// </summary>
		public static readonly global::System.Guid DomainMethodReturnShapeDomainRoleId = new global::System.Guid(0xC3185AB6, 0x1D1B, 0x4848, 0x92, 0x34, 0x15, 0x6A, 0x3F, 0x16, 0x81, 0x09);
		/// <summary>
		/// Target role DomainMethodReturnShape.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DomainMethods", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethodReturnShape.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethodReturnShape.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape/DomainMethodReturnShape.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), @"Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("c3185ab6-1d1b-4848-9234-156a3f168109")]
		public virtual global::Telerik.Data.Dsl.DomainMethodReturnShape DomainMethodReturnShape
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the referenced shape at the target end of this link, cast the same way as
				// the other getters.
				return ((global::Telerik.Data.Dsl.DomainMethodReturnShape)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainMethodReturnShapeDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Points this link at a different shape; the method keeps its one link, but its
				// return shape changes.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainMethodReturnShapeDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets the DomainMethodReturnShape referenced by the given DomainMethod.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainMethodReturnShape GetDomainMethodReturnShape(global::Telerik.Data.Dsl.DomainMethod element)
		{
			// Starts from the method's role and returns the shape at the other end; as yields null
			// when the method has no reference yet.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, DomainMethodDomainRoleId) as Telerik.Data.Dsl.DomainMethodReturnShape;
		}
		
		
		
		/// <summary>
		/// Sets the DomainMethodReturnShape referenced by the given DomainMethod.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetDomainMethodReturnShape(global::Telerik.Data.Dsl.DomainMethod element, global::Telerik.Data.Dsl.DomainMethodReturnShape newDomainMethodReturnShape)
		{
			// Uses the method's own role id, where multiplicity is One, so the method ends up
			// referring to newDomainMethodReturnShape.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, DomainMethodDomainRoleId, newDomainMethodReturnShape);
		}
		
		
		/// <summary>
		/// Link from the given DomainMethod to its DomainMethodReturnShape.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape GetLinkToDomainMethodReturnShape(global::Telerik.Data.Dsl.DomainMethod domainMethodInstance)
		{
			// Looks up from the method's side; with multiplicity One on that role, a method is
			// expected to have at most one such link.
			global::System.Collections.Generic.IList<Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape>(domainMethodInstance, DomainMethodDomainRoleId);
			// First link or null, so a method without a return shape yields null rather than
			// throwing.
			return ((links.Count == 0) ? null : links[0]);
		}
		
		/// <summary>
		/// Links from the given DomainMethodReturnShape to the DomainMethod elements that reference it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape> GetLinksToDomainMethods(global::Telerik.Data.Dsl.DomainMethodReturnShape domainMethodReturnShapeInstance)
		{
			// All reference links arriving at the shape, one per referring method; an unreferenced
			// shape gives an empty collection.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape>(domainMethodReturnShapeInstance, DomainMethodReturnShapeDomainRoleId);
		}
		
		/// <summary>
		/// All links between the given source and target.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape> GetLinks(global::Telerik.Data.Dsl.DomainMethod source, global::Telerik.Data.Dsl.DomainMethodReturnShape target)
		{
			// Matches go into a fresh list, so the result is a separate read-only collection that
			// is empty rather than null when nothing matches.
			System.Collections.Generic.List<Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape> results = new System.Collections.Generic.List<Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape>();
			// Scans only the links leaving source; because a method's role has multiplicity One,
			// the result normally holds zero or one link.
			System.Collections.Generic.IList<Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape>(source, DomainMethodDomainRoleId);
			foreach (Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape element in links)
			{
				// A null target throws NullReferenceException here once source has a link;
				// otherwise each link's shape end is compared with target through target.Equals.
				if (target.Equals(element.DomainMethodReturnShape))
				{
					// Example: method M referring to shape R, with target R, yields one link; with
					// target Q the list stays empty.
					results.Add(element);
				}
			}
			return results.AsReadOnly();
		}
		
		/// <summary>
		/// First link between the given source and target.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape GetLink(global::Telerik.Data.Dsl.DomainMethod source, global::Telerik.Data.Dsl.DomainMethodReturnShape target)
		{
			// Returns the first link from source whose shape equals target, scanning in the order
			// GetElementLinks gives.
			global::System.Collections.Generic.IList<Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape>(source, DomainMethodDomainRoleId);
			foreach (Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape element in links)
			{
				// A null target has the same effect as in GetLinks: an exception as soon as a link
				// is examined.
				if (target.Equals(element.DomainMethodReturnShape))
				{
					return element;
				}
			}
			// Null when source has no link to target, so callers must test the result before using
			// it.
			return null;
		}
		#endregion
		/// <summary>
		/// Class id used by the store-based constructors to pick the default partition for new
		/// links of this relationship.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xDA10F9D4, 0xD885, 0x453A, 0x93, 0x19, 0x87, 0x30, 0x4C, 0xA8, 0x05, 0x73);
		#endregion
	}
}
