/*
 * Defines two embedding relationships for a DSL domain model: one links an operation to the
 * parameters it owns, and the other links a container to the entity-set properties it owns. Each
 * link class creates its link from a source and target, or from a store or partition plus role
 * assignments. Its instance properties read and write the role players through the framework's
 * DomainRoleInfo, keyed by the static role GUIDs. Its static helpers walk the relationship from
 * either end and return the linked elements, the raw link objects, or the links matching a given
 * source and target. The CODE_ANALYSIS symbol is defined so that the SuppressMessage attributes on
 * those helpers are kept in the compiled metadata, because that attribute is conditional on this
 * symbol.
 */
#define CODE_ANALYSIS

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
using System.CodeDom.Compiler;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
using CodeAnalysis = global::System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region OperationHasParameters

	/// <summary>
	/// Relationship between MetaParameter and OperationBase
	/// OperationBase.Parameters == MetaParameter.Operation
	/// </summary>

	[DslDesign::DisplayNameResource("Telerik.Data.Dsl.OperationHasParameters.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("Telerik.Data.Dsl.OperationHasParameters.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DslModeling::DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[CLSCompliant(true)]
	[DslModeling::DomainObjectId("920fd81b-4335-4029-b6c1-c34805ffad83")]
	[DslModeling::DomainRelationship(IsEmbedding = true)]
	public class OperationHasParameters : DslModeling::ElementLink
	{
		#region Constructor, domain class Id

		/// <summary>
		/// Initializes a new instance of <see cref="OperationHasParameters"/> relationship.
		/// </summary>
		public OperationHasParameters(OperationBase source, MetaParameter target) :
				base((source != null ? source.Partition : null), new DslModeling::RoleAssignment[]{new DslModeling::RoleAssignment(OperationHasParameters.OperationDomainRoleId, (DslModeling::ModelElement)source), new DslModeling::RoleAssignment(OperationHasParameters.ParameterDomainRoleId, (DslModeling::ModelElement)target)}, null)
		{
		}

		/// <summary>
		/// Creates fully initialized instance during deserialization. <see cref="DslModeling::Store.ElementFactory"/>
		/// </summary>
		public OperationHasParameters(DslModeling::Store store, params DslModeling::RoleAssignment[] roleAssignments) :
				base((store != null ? store.DefaultPartitionForClass(OperationHasParameters.DomainClassId) : null), roleAssignments, null)
		{
		}

		/// <summary>
		/// Creates fully initialized instance during deserialization. <see cref="DslModeling::Store.ElementFactory"/>
		/// </summary>
		public OperationHasParameters(DslModeling::Store store, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments) :
				base((store != null ? store.DefaultPartitionForClass(OperationHasParameters.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Creates fully initialized instance during deserialization.
		/// </summary>
		public OperationHasParameters(DslModeling::Partition partition, params DslModeling::RoleAssignment[] roleAssignments) :
				base(partition, roleAssignments, null)
		{
		}

				/// <summary>
		/// Creates fully initialized instance during deserialization.
		/// </summary>
		public OperationHasParameters(DslModeling::Partition partition, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Domain class identifier for the relationship "OperationHasParameters"
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x920fd81b, 0x4335, 0x4029, 0xb6, 0xc1, 0xc3, 0x48, 0x05, 0xff, 0xad, 0x83);

		#endregion
		#region RelationshipRoleIds
		/// <summary>
		/// DomainRoleId for the role "Operation"
		/// </summary>
		public static readonly Guid OperationDomainRoleId = new Guid(0xd2f9e54f, 0x5793, 0x427f, 0x9f, 0xe3, 0x2b, 0x0b, 0xf8, 0x3a, 0xe6, 0xa8);

		/// <summary>
		/// DomainRoleId for the role "Parameter"
		/// </summary>
		public static readonly Guid ParameterDomainRoleId = new Guid(0x91d49471, 0xbd4b, 0x4fcc, 0x8b, 0xd4, 0x4a, 0x01, 0x6c, 0x8c, 0x26, 0x02);
		#endregion
		#region Role: Operation
		/// <summary>
		/// Role Operation.
		/// </summary>

		[DslDesign::DisplayNameResource("Telerik.Data.Dsl.OperationHasParameters/Operation.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("Telerik.Data.Dsl.OperationHasParameters/Operation.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DslModeling::DomainRoleOrder.Source, Multiplicity = DslModeling::Multiplicity.ZeroOne, PropagatesCopy = DslModeling::PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "Parameters", PropertyDisplayNameKey="Telerik.Data.Dsl.OperationHasParameters/Operation.PropertyDisplayName")]
		[DomainObjectId("d2f9e54f-5793-427f-9fe3-2b0bf83ae6a8")]
		public virtual OperationBase Operation
		{
			// The getter and setter are marked DebuggerStepThrough, so stepping in the debugger
			// passes over them instead of entering these one-line role accessors.
			[DebuggerStepThrough()]
			get
			{
				// Reads the element playing the Operation role on this link through its role GUID.
				// The cast assumes the store only ever puts an OperationBase in that role, which
				// the DomainRole attribute above declares.
				return (OperationBase)DomainRoleInfo.GetRolePlayer(this, OperationHasParameters.OperationDomainRoleId);
			}
			// Like the getter, the setter is skipped when stepping through code in the debugger.
			[DebuggerStepThrough()]
			set
			{
				// Reassigns the source end of this existing link, moving the parameter under a
				// different operation without creating a new link object.
				DomainRoleInfo.SetRolePlayer(this, OperationHasParameters.OperationDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static helper method for 0..1 role.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static OperationBase GetOperation(MetaParameter element)
		{
			// Starts from the parameter and follows its Parameter role to the element at the other
			// end. The result is null when the parameter has no owning link yet, and also when the
			// linked element is not an OperationBase, because of the as cast.
			return DomainRoleInfo.GetLinkedElement(element, OperationHasParameters.ParameterDomainRoleId) as OperationBase;
		}

		/// <summary>
		/// Static helper method for 0..1 role.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetOperation(MetaParameter element, OperationBase newOperation)
		{
			// Sets the parameter's owner by its own role id. Passing a different operation
			// re-parents the parameter in the store, and the framework is left to create, replace
			// or remove the single link.
			DomainRoleInfo.SetLinkedElement(element, OperationHasParameters.ParameterDomainRoleId, newOperation);
		}

		#endregion
		#region Role: Parameter
		/// <summary>
		/// Role Parameter.
		/// </summary>

		[DslDesign::DisplayNameResource("Telerik.Data.Dsl.OperationHasParameters/Parameter.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("Telerik.Data.Dsl.OperationHasParameters/Parameter.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DslModeling::DomainRoleOrder.Target, Multiplicity = DslModeling::Multiplicity.One, PropagatesCopy = DslModeling::PropagatesCopyOption.DoNotPropagateCopy, PropagatesDelete = true, PropertyName = "Operation", PropertyDisplayNameKey="Telerik.Data.Dsl.OperationHasParameters/Parameter.PropertyDisplayName")]
		[DomainObjectId("91d49471-bd4b-4fcc-8bd4-4a016c8c2602")]
		public virtual MetaParameter Parameter
		{
			// The Parameter accessors carry the same step-through marking as the Operation
			// accessors.
			[DebuggerStepThrough()]
			get
			{
				// Returns the embedded child of this link by looking up the Parameter role player.
				// The role attribute marks this role with PropagatesDelete, so deletion flows
				// through the link to the parameter rather than leaving it orphaned.
				return (MetaParameter)DomainRoleInfo.GetRolePlayer(this, OperationHasParameters.ParameterDomainRoleId);
			}
			// Step-through marking for the setter, matching the getter.
			[DebuggerStepThrough()]
			set
			{
				// Swaps which MetaParameter this link embeds while the owning operation stays
				// unchanged.
				DomainRoleInfo.SetRolePlayer(this, OperationHasParameters.ParameterDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static helper method for 0..∞ role.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static LinkedElementCollection<MetaParameter> GetParameters(OperationBase element)
		{
			// Returns the live collection of parameters that play the opposite role to this
			// operation. Adding to or removing from it creates or deletes OperationHasParameters
			// links, so callers change ownership through this collection instead of building links
			// by hand.
			return ModelElement.GetRoleCollection<LinkedElementCollection<MetaParameter>, MetaParameter>(element, OperationHasParameters.OperationDomainRoleId);
		}
		#endregion
		#region Static convenience methods for getting the link(s) to this relationship
		/// <summary>
		/// Gets a list of OperationHasParameters links from the given <see cref="global::Telerik.Data.Dsl.OperationBase"/>.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static ReadOnlyCollection<OperationHasParameters> GetLinksToParameters(OperationBase operationInstance)
		{
			// Returns the link objects themselves rather than the parameters, for callers that
			// need link-level data or want to delete a specific link.
			return DomainRoleInfo.GetElementLinks<OperationHasParameters>(operationInstance, OperationHasParameters.OperationDomainRoleId);
		}

		/// <summary>
		/// Gets a link of type OperationHasParameters pointing to the MetaParameter target.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static OperationHasParameters GetLinkToOperation(MetaParameter parameterInstance)
		{
			// Queries from the parameter end, where the role is declared with multiplicity One, so
			// the list is expected to hold at most one link.
			IList<OperationHasParameters> tmp = DomainRoleInfo.GetElementLinks<OperationHasParameters>(parameterInstance, OperationHasParameters.ParameterDomainRoleId);
			// An empty list means the parameter is not yet embedded in any operation. For example,
			// a parameter created without an owner yields Count 0 here.
			if (tmp.Count == 0)
			{
				// No owning link exists, so null is returned instead of an exception, and callers
				// must check for null.
				return null;
			}
			else
			{
				// Only the first link is returned. Under the declared multiplicity it is the only
				// one, and any extra links would be ignored.
				return tmp[0];
			}
		}

		/// <summary>
		/// Gets a list of OperationHasParameters links that match the specified source and target.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static ReadOnlyCollection<OperationHasParameters> GetLinks(OperationBase source, MetaParameter target)
		{
			// Collects every link from source to target, since nothing here stops the store from
			// holding more than one link between the same pair.
			List<OperationHasParameters> tmpCol = new List<OperationHasParameters>();
			// Enumerates only the source's outgoing links for this relationship, so the cost grows
			// with that operation's parameter count, not with the size of the whole model.
			IList<OperationHasParameters> col = DomainRoleInfo.GetElementLinks<OperationHasParameters>(source, OperationHasParameters.OperationDomainRoleId);
			// Checks each link in order and keeps every match, not just the first one.
			foreach (OperationHasParameters e in col)
			{
				// Calls Equals on target, so target must be non-null whenever the source has any
				// links, or a NullReferenceException is thrown. Example: an operation with links
				// to parameters P1, P2 and P3, queried with target P2, keeps exactly one link.
				if (target.Equals(e.Parameter))
				{
					// Keeps the matching link and goes on scanning for more.
					tmpCol.Add(e);
				}
			}
			// Wraps the list read-only, so callers cannot add or remove entries. An empty
			// collection, not null, means no link was found.
			return tmpCol.AsReadOnly();
		}

		/// <summary>
		/// Gets a link of type OperationHasParameters that match the specified source and target.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static OperationHasParameters GetLink(OperationBase source, MetaParameter target)
		{
			// Same enumeration as GetLinks, but it stops at the first match instead of collecting
			// all of them.
			IList<OperationHasParameters> col = DomainRoleInfo.GetElementLinks<OperationHasParameters>(source, OperationHasParameters.OperationDomainRoleId);
			// Goes through the operation's parameter links in the order the framework returns
			// them.
			foreach (OperationHasParameters e in col)
			{
				// Same precondition as GetLinks: target is dereferenced for every link checked.
				if (target.Equals(e.Parameter))
				{
					// Returns the first link whose parameter equals target. If duplicates exist,
					// later links are never seen.
					return e;
				}
			}
			// Reached when the source has no links or none points at target, so callers get null
			// rather than an empty collection.
			return null;
		}
		#endregion
	}
	#endregion

	#region MetadataContainerHasProperties
	/// <summary>
	/// Relationship between EntitySetProperty and DomainContainer
	/// DomainContainer.EntitySets == EntitySetProperty.DomainContext
	/// </summary>

	[DslDesign::DisplayNameResource("Telerik.Data.Dsl.MetadataContainerHasProperties.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("Telerik.Data.Dsl.MetadataContainerHasProperties.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DslModeling::DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[CLSCompliant(true)]
	[DslModeling::DomainObjectId("26d22094-0bf5-4c3b-91bb-d2731d7bc8a4")]
	[DslModeling::DomainRelationship(IsEmbedding = true)]
	public class MetadataContainerHasProperties : DslModeling::ElementLink
	{
		#region Constructor, domain class Id

		/// <summary>
		/// Initializes a new instance of <see cref="MetadataContainerHasProperties"/> relationship.
		/// </summary>
		public MetadataContainerHasProperties(DomainContainer source, EntitySetProperty target) :
				base((source != null ? source.Partition : null), new DslModeling::RoleAssignment[]{new DslModeling::RoleAssignment(MetadataContainerHasProperties.DomainContainerDomainRoleId, (DslModeling::ModelElement)source), new DslModeling::RoleAssignment(MetadataContainerHasProperties.EntitySetPropertyDomainRoleId, (DslModeling::ModelElement)target)}, null)
		{
		}

		/// <summary>
		/// Creates fully initialized instance during deserialization. <see cref="DslModeling::Store.ElementFactory"/>
		/// </summary>
		public MetadataContainerHasProperties(DslModeling::Store store, params DslModeling::RoleAssignment[] roleAssignments) :
				base((store != null ? store.DefaultPartitionForClass(MetadataContainerHasProperties.DomainClassId) : null), roleAssignments, null)
		{
		}

		/// <summary>
		/// Creates fully initialized instance during deserialization. <see cref="DslModeling::Store.ElementFactory"/>
		/// </summary>
		public MetadataContainerHasProperties(DslModeling::Store store, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments) :
				base((store != null ? store.DefaultPartitionForClass(MetadataContainerHasProperties.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Creates fully initialized instance during deserialization.
		/// </summary>
		public MetadataContainerHasProperties(DslModeling::Partition partition, params DslModeling::RoleAssignment[] roleAssignments) :
				base(partition, roleAssignments, null)
		{
		}

				/// <summary>
		/// Creates fully initialized instance during deserialization.
		/// </summary>
		public MetadataContainerHasProperties(DslModeling::Partition partition, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Domain class identifier for the relationship "MetadataContainerHasProperties"
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x26d22094, 0x0bf5, 0x4c3b, 0x91, 0xbb, 0xd2, 0x73, 0x1d, 0x7b, 0xc8, 0xa4);

		#endregion
		#region RelationshipRoleIds
		/// <summary>
		/// DomainRoleId for the role "DomainContainer"
		/// </summary>
		public static readonly Guid DomainContainerDomainRoleId = new Guid(0xe8f75654, 0x1cc9, 0x4fef, 0xb7, 0x7f, 0x3c, 0x19, 0x06, 0x91, 0x37, 0x48);

		/// <summary>
		/// DomainRoleId for the role "EntitySetProperty"
		/// </summary>
		public static readonly Guid EntitySetPropertyDomainRoleId = new Guid(0xf6a100b7, 0x89cc, 0x4f61, 0xb7, 0x78, 0x17, 0x0e, 0xbb, 0xb7, 0xb3, 0x27);
		#endregion
		#region Role: DomainContainer
		/// <summary>
		/// Role DomainContainer.
		/// </summary>

		[DslDesign::DisplayNameResource("Telerik.Data.Dsl.MetadataContainerHasProperties/DomainContainer.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("Telerik.Data.Dsl.MetadataContainerHasProperties/DomainContainer.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DslModeling::DomainRoleOrder.Source, Multiplicity = DslModeling::Multiplicity.ZeroOne, PropagatesCopy = DslModeling::PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "EntitySets", PropertyDisplayNameKey="Telerik.Data.Dsl.MetadataContainerHasProperties/DomainContainer.PropertyDisplayName")]
		[DomainObjectId("e8f75654-1cc9-4fef-b77f-3c1906913748")]
		public virtual DomainContainer DomainContainer
		{
			// The DomainContainer accessors are skipped by the debugger when stepping, like the
			// role accessors of the first relationship.
			[DebuggerStepThrough()]
			get
			{
				// Reads the source end of this link, the container that owns the entity-set
				// property. The cast relies on the role being typed as DomainContainer.
				return (DomainContainer)DomainRoleInfo.GetRolePlayer(this, MetadataContainerHasProperties.DomainContainerDomainRoleId);
			}
			// The setter is likewise skipped when stepping in the debugger.
			[DebuggerStepThrough()]
			set
			{
				// Moves this existing link to a different container while keeping the same
				// entity-set property as target.
				DomainRoleInfo.SetRolePlayer(this, MetadataContainerHasProperties.DomainContainerDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static helper method for 0..1 role.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static DomainContainer GetDomainContext(EntitySetProperty element)
		{
			// Follows the link from the property to its container through the EntitySetProperty
			// role id. The result is null when the property is not embedded, or when the element
			// at the other end is not a DomainContainer.
			return DomainRoleInfo.GetLinkedElement(element, MetadataContainerHasProperties.EntitySetPropertyDomainRoleId) as DomainContainer;
		}

		/// <summary>
		/// Static helper method for 0..1 role.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetDomainContext(EntitySetProperty element, DomainContainer newDomainContainer)
		{
			// Re-parents the property under newDomainContainer by its own role, and the framework
			// handles the single owning link.
			DomainRoleInfo.SetLinkedElement(element, MetadataContainerHasProperties.EntitySetPropertyDomainRoleId, newDomainContainer);
		}

		#endregion
		#region Role: EntitySetProperty
		/// <summary>
		/// Role EntitySetProperty.
		/// </summary>

		[DslDesign::DisplayNameResource("Telerik.Data.Dsl.MetadataContainerHasProperties/EntitySetProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("Telerik.Data.Dsl.MetadataContainerHasProperties/EntitySetProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DslModeling::DomainRoleOrder.Target, Multiplicity = DslModeling::Multiplicity.One, PropagatesCopy = DslModeling::PropagatesCopyOption.DoNotPropagateCopy, PropagatesDelete = true, PropertyName = "DomainContext", PropertyDisplayNameKey="Telerik.Data.Dsl.MetadataContainerHasProperties/EntitySetProperty.PropertyDisplayName")]
		[DomainObjectId("f6a100b7-89cc-4f61-b778-170ebbb7b327")]
		public virtual EntitySetProperty EntitySetProperty
		{
			// Step-through marking for the EntitySetProperty accessors.
			[DebuggerStepThrough()]
			get
			{
				// Returns the embedded child of this link. Its role is marked PropagatesDelete, so
				// deletion carries through the link to the property.
				return (EntitySetProperty)DomainRoleInfo.GetRolePlayer(this, MetadataContainerHasProperties.EntitySetPropertyDomainRoleId);
			}
			// The setter is marked the same way as the getter.
			[DebuggerStepThrough()]
			set
			{
				// Points this link at a different entity-set property while the owning container
				// is left as it is.
				DomainRoleInfo.SetRolePlayer(this, MetadataContainerHasProperties.EntitySetPropertyDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static helper method for 0..∞ role.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static LinkedElementCollection<EntitySetProperty> GetEntitySets(DomainContainer element)
		{
			// Returns the container's live collection of entity-set properties. Changing it adds
			// or removes MetadataContainerHasProperties links in the store, so ownership is
			// changed through this collection.
			return ModelElement.GetRoleCollection<LinkedElementCollection<EntitySetProperty>, EntitySetProperty>(element, MetadataContainerHasProperties.DomainContainerDomainRoleId);
		}
		#endregion
		#region Static convenience methods for getting the link(s) to this relationship
		/// <summary>
		/// Gets a list of MetadataContainerHasProperties links from the given <see cref="global::Telerik.Data.Dsl.DomainContainer"/>.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static ReadOnlyCollection<MetadataContainerHasProperties> GetLinksToEntitySets(DomainContainer domainContainerInstance)
		{
			// Returns the raw link objects from the container end, for callers that need the links
			// rather than the properties.
			return DomainRoleInfo.GetElementLinks<MetadataContainerHasProperties>(domainContainerInstance, MetadataContainerHasProperties.DomainContainerDomainRoleId);
		}

		/// <summary>
		/// Gets a link of type MetadataContainerHasProperties pointing to the EntitySetProperty target.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static MetadataContainerHasProperties GetLinkToDomainContext(EntitySetProperty entitySetPropertyInstance)
		{
			// Looks up the owning link from the property end. That role has multiplicity One, so
			// at most one link is expected.
			IList<MetadataContainerHasProperties> tmp = DomainRoleInfo.GetElementLinks<MetadataContainerHasProperties>(entitySetPropertyInstance, MetadataContainerHasProperties.EntitySetPropertyDomainRoleId);
			// Zero links means the property has no container yet.
			if (tmp.Count == 0)
			{
				// Null signals an unembedded property, and callers must handle it.
				return null;
			}
			else
			{
				// Takes the first and expected only owning link. Any extra links beyond it are
				// ignored.
				return tmp[0];
			}
		}

		/// <summary>
		/// Gets a list of MetadataContainerHasProperties links that match the specified source and target.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static ReadOnlyCollection<MetadataContainerHasProperties> GetLinks(DomainContainer source, EntitySetProperty target)
		{
			// Accumulates every container-to-property link for this pair, allowing for duplicate
			// links between the same two elements.
			List<MetadataContainerHasProperties> tmpCol = new List<MetadataContainerHasProperties>();
			// Scans only this container's outgoing links, so the work is bounded by its entity-set
			// count.
			IList<MetadataContainerHasProperties> col = DomainRoleInfo.GetElementLinks<MetadataContainerHasProperties>(source, MetadataContainerHasProperties.DomainContainerDomainRoleId);
			// Checks every link and keeps all matches.
			foreach (MetadataContainerHasProperties e in col)
			{
				// target is dereferenced for each link, so a null target throws once the container
				// has any links. Example: a container holding links to properties A and B, queried
				// with target B, yields one link.
				if (target.Equals(e.EntitySetProperty))
				{
					// Adds the match and keeps scanning.
					tmpCol.Add(e);
				}
			}
			// Returns a read-only view. An empty collection, never null, means no matching link.
			return tmpCol.AsReadOnly();
		}

		/// <summary>
		/// Gets a link of type MetadataContainerHasProperties that match the specified source and target.
		/// </summary>
		[DebuggerStepThrough()]
		[CodeAnalysis::SuppressMessage("Microsoft.Design", "CA1011")]
		public static MetadataContainerHasProperties GetLink(DomainContainer source, EntitySetProperty target)
		{
			// Same enumeration as GetLinks, but it returns early at the first hit.
			IList<MetadataContainerHasProperties> col = DomainRoleInfo.GetElementLinks<MetadataContainerHasProperties>(source, MetadataContainerHasProperties.DomainContainerDomainRoleId);
			// Walks the container's links in the order the framework supplies.
			foreach (MetadataContainerHasProperties e in col)
			{
				// The same non-null requirement on target applies as in GetLinks.
				if (target.Equals(e.EntitySetProperty))
				{
					// Returns the first link whose entity-set property equals target. Any later
					// duplicates are never examined.
					return e;
				}
			}
			// Null means the container has no link to target, including when it has no links at
			// all.
			return null;
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
