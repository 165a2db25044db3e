#define CODE_ANALYSIS

namespace Telerik.Data.Dsl
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Collections.ObjectModel;
	using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;
	using DslModeling = global::Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Domain Relationship DomainModelHasTypes.
	/// </summary>
	[DslDesign::DisplayNameResource("Telerik.Data.Dsl.DomainModelHasTypes.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("Telerik.Data.Dsl.DomainModelHasTypes.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DslModeling::DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[DslModeling::DomainObjectId("00da4f3e-4521-422c-b668-c33c9194086c")]
	[DslModeling::DomainRelationship(IsEmbedding=true)]
	public class DomainModelHasTypes : DslModeling::ElementLink
	{
		#region Constructor, domain role player properties

		/// <summary>
		/// DomainModelHasTypes domain relationship identifier.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x00da4f3e, 0x4521, 0x422c, 0xb6, 0x68, 0xc3, 0x3c, 0x91, 0x94, 0x08, 0x6c);

		/// <summary>
		/// DomainModelHasTypes domain role DomainModel identifier.
		/// </summary>
		public static readonly global::System.Guid DomainModelDomainRoleId = new global::System.Guid(0x7b43c887, 0xace4, 0x4916, 0x80, 0xba, 0x73, 0x22, 0xa1, 0x57, 0xdf, 0xd0);

		/// <summary>
		/// DomainModelHasTypes domain role Type identifier.
		/// </summary>
		public static readonly global::System.Guid TypeDomainRoleId = new global::System.Guid(0xcf8dce0c, 0x43b6, 0x4c79, 0x96, 0xb3, 0x24, 0xa3, 0x59, 0x13, 0x78, 0x2f);

		/// <summary>
		/// DomainModelHasTypes relationship constructor.
		/// </summary>
		/// <param name="source">Source role of the DomainModelHasTypes.</param>
		/// <param name="target">Target role of the DomainModelHasTypes.</param>
		public DomainModelHasTypes(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.DomainType target)
			: base((source != null) ? source.Partition : null, new DslModeling::RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainModelHasTypes.DomainModelDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// [Fully automated] DomainModelHasTypes relationship constructor.
		/// This constructor supports test generation and domain-specific language (DSL)
		/// tool infrastructure and is not intended for use in your code.
		/// </summary>
		public DomainModelHasTypes(DslModeling::Store store, params DslModeling::RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// [Fully automated] DomainModelHasTypes relationship constructor.
		/// This constructor supports test generation and domain-specific language (DSL)
		/// tool infrastructure and is not intended for use in your code.
		/// </summary>
		public DomainModelHasTypes(DslModeling::Store store, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// [Fully automated] DomainModelHasTypes relationship constructor.
		/// This constructor supports test generation and domain-specific language (DSL)
		/// tool infrastructure and is not intended for use in your code.
		/// </summary>
		public DomainModelHasTypes(DslModeling::Partition partition, params DslModeling::RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// [Fully automated] DomainModelHasTypes relationship constructor.
		/// This constructor supports test generation and domain-specific language (DSL)
		/// tool infrastructure and is not intended for use in your code.
		/// </summary>
		public DomainModelHasTypes(DslModeling::Partition partition, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Role properties

		/// <summary>
		/// DomainModelHasTypes domain role GetDomainModel gets the DomainModel property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("7b43c887-ace4-4916-80ba-7322a157dfd0")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Types", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.DomainModelHasTypes/DomainModel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.DomainModelHasTypes/DomainModel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainModel DomainModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast is unchecked, so a player that is not a DomainModel throws here rather
				// than yielding null; a link whose source role is unset returns null.
				return (global::Telerik.Data.Dsl.DomainModel)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasTypes.DomainModelDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigning the source moves this existing link to another model instead of
				// deleting and recreating it, so the link keeps its identity.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasTypes.DomainModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the DomainModel.
		/// </summary>
		/// <param name="element">Element on which the role player navigation is starting.</param>
		/// <returns>Player of the DomainModel role.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModel GetDomainModel(global::Telerik.Data.Dsl.DomainType element)
		{
			// Navigation starts from the Type role, so this walks from a type to its owning model.
			// The as-cast yields null when the type is not yet embedded in any model.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId) as global::Telerik.Data.Dsl.DomainModel;
		}

		/// <summary>
		/// Sets the DomainModel.
		/// </summary>
		/// <param name="element">Element on which the role player starts.</param>
		/// <param name="newDomainModel">New target of the GetDomainModel role.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetDomainModel(global::Telerik.Data.Dsl.DomainType element, global::Telerik.Data.Dsl.DomainModel newDomainModel)
		{
			// Because the Type role has multiplicity One, setting a new model replaces the type's
			// single embedding link rather than adding a second parent; passing null removes the
			// embedding.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId, newDomainModel);
		}

		/// <summary>
		/// DomainModelHasTypes domain role GetType gets the Type property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("cf8dce0c-43b6-4c79-96b3-24a35913782f")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "DomainModel", PropagatesDelete = true, PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.DomainModelHasTypes/Type.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.DomainModelHasTypes/Type.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainType Type
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The Type role propagates delete, so deleting this link through the store also
				// deletes the embedded type. Code that only wants to detach a type should reassign
				// DomainModel instead of removing the link.
				return (global::Telerik.Data.Dsl.DomainType)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Swapping the target moves the embedding to a different type; the type that was
				// previously embedded loses its parent link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId, value);
			}
		}
		#endregion
		#region Role player accessor methods

		/// <summary>
		/// Gets a collection of type DomainType.
		/// </summary>
		/// <param name="element">Element on which the role player navigation is starting.</param>
		/// <returns>LinkedElementCollection containing all DomainTypes
		/// for which this DomainModel is the DomainModel.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType> GetTypes(global::Telerik.Data.Dsl.DomainModel element)
		{
			// The returned collection is live: adding a DomainType to it creates a
			// DomainModelHasTypes link and removing one deletes the link, which in turn deletes
			// the type through delete propagation.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType>, global::Telerik.Data.Dsl.DomainType>(element, global::Telerik.Data.Dsl.DomainModelHasTypes.DomainModelDomainRoleId);
		}
		#endregion
		#region Role link accessor methods

		/// <summary>
		/// Gets a list of relationship DomainModelHasTypes.
		/// </summary>
		/// <param name="domainModelInstance">Role player to use for the role link accessor.</param>
		/// <returns>Read-only link collection.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainModelHasTypes> GetLinksToTypes(global::Telerik.Data.Dsl.DomainModel domainModelInstance)
		{
			// Links come back in the store's role order for this model, so the collection order
			// matches the order of GetTypes for the same model.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasTypes>(domainModelInstance, global::Telerik.Data.Dsl.DomainModelHasTypes.DomainModelDomainRoleId);
		}

		/// <summary>
		/// Gets a relationship DomainModelHasTypes for which DomainType is the Type.
		/// </summary>
		/// <param name="typeInstance">Role player to use for the role link accessor</param>
		/// <returns>Instance of DomainModelHasTypes or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModelHasTypes GetLinkToDomainModel(global::Telerik.Data.Dsl.DomainType typeInstance)
		{
			// The Type role allows at most one embedding link, so a type has either zero or one
			// link here.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainModelHasTypes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasTypes>(typeInstance, global::Telerik.Data.Dsl.DomainModelHasTypes.TypeDomainRoleId);
			// Only the first link is returned; with the One multiplicity a second link cannot
			// legitimately exist, and an unembedded type yields null rather than throwing.
			return (links.Count > 0) ? links[0] : null;
		}

		/// <summary>
		/// Gets a relationship DomainModelHasTypes between a specific DomainModel and DomainType.
		/// </summary>
		/// <param name="source">Source of the relationship.</param>
		/// <param name="target">Target of the relationship.</param>
		/// <returns>A read-only link collection that on implementation contains zero or more
		/// relationships that have the given source and target.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainModelHasTypes> GetLinks(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.DomainType target)
		{
			// Duplicate links between the same pair are kept, so the result can hold more than one
			// entry even though an embedding normally allows only one.
			System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainModelHasTypes> result = new System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainModelHasTypes>();
			// Only the source's outgoing links are scanned, so the cost grows with the number of
			// types in the model, not with the store size.
			foreach (global::Telerik.Data.Dsl.DomainModelHasTypes link in global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasTypes>(source, global::Telerik.Data.Dsl.DomainModelHasTypes.DomainModelDomainRoleId))
			{
				// target must be non-null because Equals is called on it; link.Type may be null
				// without harm.
				if (target.Equals(link.Type))
				{
					result.Add(link);
				}
			}
			// The caller gets a read-only wrapper over a fresh list, so later store changes do not
			// alter the returned result.
			return result.AsReadOnly();
		}

		/// <summary>
		/// Gets a relationship DomainModelHasTypes between a specific DomainModel and DomainType.
		/// </summary>
		/// <param name="source">Source of the relationship.</param>
		/// <param name="target">Target of the relationship.</param>
		/// <returns>First link matching the link query which may be null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainModelHasTypes GetLink(global::Telerik.Data.Dsl.DomainModel source, global::Telerik.Data.Dsl.DomainType target)
		{
			// Same scan as GetLinks but it stops at the first match, so with duplicate links only
			// the earliest in role order is seen.
			foreach (global::Telerik.Data.Dsl.DomainModelHasTypes link in global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainModelHasTypes>(source, global::Telerik.Data.Dsl.DomainModelHasTypes.DomainModelDomainRoleId))
			{
				// target must be non-null for the same reason as in GetLinks.
				if (target.Equals(link.Type))
				{
					return link;
				}
			}
			// Null means the pair is not linked; it is also the result when source has no types at
			// all.
			return null;
		}
		#endregion
	}
}
