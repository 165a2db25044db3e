namespace Telerik.Data.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing.Design;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	
	/// <summary>
	///The association between DomainModel and DomainType. 
	/// </summary>
	[DomainObjectId("00da4f3e-4521-422c-b668-c33c9194086c")]
	[DisplayNameResource("Telerik.Data.Dsl.DomainModelHasTypes.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.DomainModelHasTypes.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(EntityDiagramsDomainModel))]
	[DomainRelationship(IsEmbedding=true)]
	[CLSCompliant(true)]
	public class DomainModelHasTypes : ElementLink
	{
		#region Constructor
		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="source">DomainModel instance to be used as source.</param>
		/// <param name="target">DomainType instance to be used as target.</param>
		public DomainModelHasTypes(DomainModel source, DomainType target) :
				base((source != null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(DomainModelHasTypes.DomainModelDomainRoleId, source), new RoleAssignment(DomainModelHasTypes.TypeDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public DomainModelHasTypes(Store store, params RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, null)
		{
		}

		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Attribute assignments for the relationship.</param>
		public DomainModelHasTypes(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public DomainModelHasTypes(Partition partition, params RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// DomainRelationship instance constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Attribute assignments for the relationship.</param>
		public DomainModelHasTypes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region Static fields
		/// <summary>
		/// DomainRelationship metadata.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xda4f3e,0x4521,0x422c,0xb6,0x68,0xc3,0x3c,0x91,0x94,0x08,0x6c);

		/// <summary>
		/// DomainRole metadata.
		/// </summary>
		public static readonly Guid DomainModelDomainRoleId = new Guid(0x7b43c887,0xace4,0x4916,0x80,0xba,0x73,0x22,0xa1,0x57,0xdf,0xd0);

		/// <summary>
		/// DomainRole metadata.
		/// </summary>
		public static readonly Guid TypeDomainRoleId = new Guid(0xcf8dce0c,0x43b6,0x4c79,0x96,0xb3,0x24,0xa3,0x59,0x13,0x78,0x2f);
		#endregion

		#region Domain roles accessors

		#region DomainModel domain role accessors
		/// <summary>
		/// Gets or sets the link's DomainModel.
		/// </summary>
		[DomainRoleAttribute(DomainRoleOrder.Source, PropertyName="Types", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
		[DescriptionResource("Telerik.Data.Dsl.DomainModelHasTypes/DomainModel.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainModelHasTypes/DomainModel.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("7b43c887-ace4-4916-80ba-7322a157dfd0")]
		public virtual DomainModel DomainModel
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the player of the source role; DomainRoleInfo.GetRolePlayer returns it as
				// the base element type, so the cast to DomainModel relies on the role being
				// declared for DomainModel.
				return (DomainModel)DomainRoleInfo.GetRolePlayer(((ElementLink)(this)), DomainModelHasTypes.DomainModelDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning a new DomainModel moves this link to another owner; because the
				// relationship is embedding, the type is then held by the new model.
				DomainRoleInfo.SetRolePlayer(((ElementLink)(this)), DomainModelHasTypes.DomainModelDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Retrieves the DomainModel for link's type.
		/// </summary>
		/// <param name="element">The DomainType instance.</param>
		/// <returns>The DomainModel instance.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static DomainModel GetDomainModel(DomainType element)
		{
			// The lookup starts from the type's end of the link. The target role has ZeroOne
			// multiplicity, so there is at most one owning model, and the "as" cast gives null
			// when the type is not embedded in any model.
			return DomainRoleInfo.GetLinkedElement(element, DomainModelHasTypes.TypeDomainRoleId) as DomainModel;
		}

		/// <summary>
		/// Sets the DomainModel for link's type.
		/// </summary>
		/// <param name="element">The DomainType instance.</param>
		/// <param name="newDomainModel">The DomainModel instance to link to.</param>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static void SetDomainModel(DomainType element, DomainModel newDomainModel)
		{
			// Goes through the type's role, so the store swaps the single link the ZeroOne
			// multiplicity allows instead of adding a second owner.
			DomainRoleInfo.SetLinkedElement(element, DomainModelHasTypes.TypeDomainRoleId, newDomainModel);
		}
		#endregion

		#region Type domain role accessors
		/// <summary>
		/// Gets or sets the link's Type.
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName="DomainModel", PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroOne)]
		[DescriptionResource("Telerik.Data.Dsl.DomainModelHasTypes/Type.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainModelHasTypes/Type.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("cf8dce0c-43b6-4c79-96b3-24a35913782f")]
		public virtual DomainType Type
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the player of the target role, which was declared with
				// PropagatesDelete=true. Deleting the owning model therefore also deletes every
				// type reached through this role.
				return (DomainType)DomainRoleInfo.GetRolePlayer(((ElementLink)(this)), DomainModelHasTypes.TypeDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Replacing the type re-points this link without deleting the old type. Only
				// deleting the link or the model sets off the delete propagation.
				DomainRoleInfo.SetRolePlayer(((ElementLink)(this)), DomainModelHasTypes.TypeDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Retrieves the collection of link's types.
		/// </summary>
		/// <param name="element">The DomainModel instance.</param>
		/// <returns>The collection of DomainType instances.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static LinkedElementCollection<DomainType> GetTypes(DomainModel element)
		{
			// Returns the store's live collection for the model's "Types" property. Adding to it
			// or removing from it creates or deletes DomainModelHasTypes links, and a null element
			// throws before any lookup.
			return element.GetRoleCollection<LinkedElementCollection<DomainType>, DomainType>(DomainModelHasTypes.DomainModelDomainRoleId);
		}
		#endregion
		#endregion

		#region Link accessors
		/// <summary>
		/// Retrieves the DomainModelHasTypes link for the specified DomainType.
		/// </summary>
		/// <param name="typeInstance">The DomainType role player.</param>
		/// <returns>
		/// DomainModelHasTypes link where the specified DomainType plays
		/// the "Type" role.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static DomainModelHasTypes GetLinkToDomainModel(DomainType typeInstance)
		{
			// A type can be embedded in at most one model, so the list holds zero or one link.
			IList<DomainModelHasTypes> links = DomainRoleInfo.GetElementLinks<DomainModelHasTypes>(typeInstance, DomainModelHasTypes.TypeDomainRoleId);
			// Returns null for a type that no model embeds, for example one just created and not
			// yet linked.
			return (links.Count == 0) ? null : links[0];
		}

		/// <summary>
		/// Retrieves all the DomainModelHasTypes links for the specified DomainModelinstance.
		/// </summary>
		/// <param name="domainModelInstance">The domainModelInstance role player.</param>
		/// <returns>
		///   <see cref="ReadOnlyCollection{T}">ReadOnlyCollection</see> of DomainModelHasTypes
		/// links where the specified DomainModel plays the "DomainModel" role.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static ReadOnlyCollection<DomainModelHasTypes> GetLinksToTypes(DomainModel domainModelInstance)
		{
			// Gets every embedding link owned by the model. It is empty, not null, when the model
			// has no types.
			return DomainRoleInfo.GetElementLinks<DomainModelHasTypes>(domainModelInstance, DomainModelHasTypes.DomainModelDomainRoleId);
		}

		/// <summary>
		/// Retrieves a set of links from the store given a source and a target.
		/// </summary>
		/// <param name="source">DomainModel instance representing the source role of the desired links.</param>
		/// <param name="target">DomainType instance representing the target role of the desired links.</param>
		/// <returns>A read-only collection of links of type <see cref="DomainModelHasTypes"/> which have the specified source
		/// <paramref name="source"/> and target <paramref name="target"/>.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static ReadOnlyCollection<DomainModelHasTypes> GetLinks(DomainModel source, DomainType target)
		{
			// Results are gathered into a fresh list, so later changes to the store do not alter
			// the collection that is returned.
			List<DomainModelHasTypes> resultCandidates = new List<DomainModelHasTypes>();
			// The search starts from the source's links, so its cost grows with the number of
			// types in the model, not with the size of the store.
			IList<DomainModelHasTypes> candidates = DomainRoleInfo.GetElementLinks<DomainModelHasTypes>(source, DomainModelHasTypes.DomainModelDomainRoleId);
			foreach (DomainModelHasTypes candidate in candidates)
			{
				// Calls Equals on target, so a null target throws even when source has no links
				// only if the loop body runs. When the model has no links the method returns an
				// empty collection.
				if (target.Equals(candidate.Type))
				{
					resultCandidates.Add(candidate);
				}
			}
			// The result is empty when no link joins the pair. Because the target end is ZeroOne,
			// it never holds more than one link.
			return resultCandidates.AsReadOnly();
		}

		/// <summary>
		/// Retrieves a specific link from the store given a source and a target.
		/// </summary>
		/// <param name="source">DomainModel instance representing the source role of the desired link.</param>
		/// <param name="target">DomainType instance representing the target role of the desired link.</param>
		/// <returns>A link of type <see cref="DomainModelHasTypes"/> which has the specified source
		/// <paramref name="source"/> and target <paramref name="target"/>. Returns <see langword="null" />
		/// if no such link exists.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static DomainModelHasTypes GetLink(DomainModel source, DomainType target)
		{
			// Takes the same route as GetLinks, but stops at the first match instead of collecting
			// them all.
			IList<DomainModelHasTypes> candidates = DomainRoleInfo.GetElementLinks<DomainModelHasTypes>(source, DomainModelHasTypes.DomainModelDomainRoleId);
			foreach (DomainModelHasTypes candidate in candidates)
			{
				// Calls Equals on target, so a null target throws as soon as the model has at
				// least one link.
				if (target.Equals(candidate.Type))
				{
					return candidate;
				}
			}
			// Returned when the type is embedded in a different model or in none.
			return null;
		}
		#endregion
	}
}
