#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;



namespace Telerik.Data.Dsl
{
    #region OperationHasParameters

    /// <summary>
    /// Represents a OperationHasParameters.
    /// OperationHasParameters is an embedding link.
    /// </summary>
	[CLSCompliant(true)]
	[DslDesign::DisplayNameResource("Telerik.Data.Dsl.OperationHasParameters.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("Telerik.Data.Dsl.OperationHasParameters.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("920fd81b-4335-4029-b6c1-c34805ffad83")]
	[DomainRelationship(IsEmbedding = true)]

	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	public class OperationHasParameters : ElementLink
	{
		#region Constructors
		/// <summary>
		/// OperationHasParameters relationship constructor
		/// </summary>
		public OperationHasParameters(OperationBase source, MetaParameter target)
			: base(source == null ? null : source.Partition, new RoleAssignment(OperationDomainRoleId, source), new RoleAssignment(ParameterDomainRoleId, target))
		{
		}
		#endregion
		/// <summary>
		/// Constructor for deserialization and DomainModel scenarios. Do not use.
		/// </summary>
		public OperationHasParameters(Store store, params RoleAssignment[] roleAssignments)
			: base(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments){ }

		/// <summary>
		/// OperationHasParameters relationship constructor
		/// </summary>
		public OperationHasParameters(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments){ }

		/// <summary>
		/// Constructor for partitioning and DomainModel scenarios. Do not use.
		/// </summary>
		public OperationHasParameters(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments){ }

		/// <summary>
		/// OperationHasParameters relationship constructor
		/// </summary>
		public OperationHasParameters(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments){ }
		#region MetaRelationship Properties


		/// <summary>
		/// MetaRelationship Id, this member supports the DSL infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x920fd81b, 0x4335, 0x4029, 0xb6, 0xc1, 0xc3, 0x48, 0x05, 0xff, 0xad, 0x83);

		#endregion
		#region Domain Roles 

		/// <summary>
		/// DomainRole Operation, implements OperationBase.
		/// </summary>
		public static readonly Guid OperationDomainRoleId = new Guid(0xd2f9e54f, 0x5793, 0x427f, 0x9f, 0xe3, 0x2b, 0x0b, 0xf8, 0x3a, 0xe6, 0xa8);


		/// <summary>
		/// Gets or sets the Operation role.
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Parameters", PropertyDisplayNameKey = "Telerik.Data.Dsl.OperationHasParameters/Operation.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = DslModeling::Multiplicity.ZeroMany)]
		[DslDesign::DisplayNameResource("Telerik.Data.Dsl.OperationHasParameters/Operation.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("Telerik.Data.Dsl.OperationHasParameters/Operation.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("d2f9e54f-5793-427f-9fe3-2b0bf83ae6a8")]
		public virtual OperationBase Operation
		{
			// DebuggerStepThrough keeps the debugger from stepping into these one-line accessors;
			// behaviour at run time is unchanged.
			[DebuggerStepThrough]
			get
			{
				// The cast follows from the OperationDomainRoleId role being declared for
				// OperationBase; reading a role that has not been assigned yields null.
				return ((OperationBase)(DomainRoleInfo.GetRolePlayer(this, OperationDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				// Setting the owner moves this parameter under another operation; because the
				// relationship embeds, the parameter then belongs to the new operation and is
				// deleted along with it.
				DomainRoleInfo.SetRolePlayer(this, OperationDomainRoleId, value);
			}
		}






		/// <summary>
		/// Gets the Operation role played by the specified element.
		/// </summary>
		/// <param name="element">The element might be the "target" in an ElementLink with this role.</param>
		/// <returns>The "source" of the ElementLink.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough()]
		public static global::Telerik.Data.Dsl.OperationBase GetOperation(global::Telerik.Data.Dsl.MetaParameter element)
		{
			// The lookup starts from the parameter's own role id and returns the element at the
			// opposite end; "as" turns a player that is not an OperationBase into null instead of
			// throwing.
			return DomainRoleInfo.GetLinkedElement(element, ParameterDomainRoleId) as global::Telerik.Data.Dsl.OperationBase;
		}






		/// <summary>
		/// Sets the Operation role played by the specified element.
		/// </summary>
		/// <param name="element">The element might be the "target" in an ElementLink with this role.</param>
		/// <param name="newOperation">The new "source" of the ElementLink. May be null, to remove the link.</param>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetOperation(global::Telerik.Data.Dsl.MetaParameter element, global::Telerik.Data.Dsl.OperationBase newOperation)
		{
			// Passing null for newOperation removes the parameter's existing link; because the
			// parameter is the embedded child, this leaves it without an owner.
			DomainRoleInfo.SetLinkedElement(element, ParameterDomainRoleId, newOperation);
		}



		/// <summary>
		/// DomainRole Parameter, implements  MetaParameter.
		/// </summary>
		public static readonly Guid ParameterDomainRoleId = new Guid(0x91d49471, 0xbd4b, 0x4fcc, 0x8b, 0xd4, 0x4a, 0x01, 0x6c, 0x8c, 0x26, 0x02);


		/// <summary>
		/// Gets or sets the Parameter role.
		/// </summary>
		[DslDesign::DisplayNameResource("Telerik.Data.Dsl.OperationHasParameters/Parameter.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("Telerik.Data.Dsl.OperationHasParameters/Parameter.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Operation", PropertyDisplayNameKey = "Telerik.Data.Dsl.OperationHasParameters/Parameter.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = DslModeling::Multiplicity.One)]
		[DomainObjectId("91d49471-bd4b-4fcc-8bd4-4a016c8c2602")]
		public virtual MetaParameter Parameter
		{
			// DebuggerStepThrough only affects stepping in the debugger and does not alter the
			// result.
			[DebuggerStepThrough]
			get
			{
				// The cast follows from the role being declared as MetaParameter; with no player
				// assigned the result is null.
				return ((MetaParameter)(DomainRoleInfo.GetRolePlayer(this, ParameterDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				// Replacing the Parameter player re-points this link to another parameter; the old
				// parameter loses this owner.
				DomainRoleInfo.SetRolePlayer(this, ParameterDomainRoleId, value);
			}
		}







		/// <summary>
		/// Gets the collection of Parameters in which the specified element participates.
		/// </summary>
		/// <param name="element">Any ModelElement.</param>
		/// <returns>A LinkedElementCollection instance containing all the elements related to element through OperationHasParameters, or an empty collection.</returns>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static LinkedElementCollection<global::Telerik.Data.Dsl.MetaParameter> GetParameters(global::Telerik.Data.Dsl.OperationBase element)
		{
			// The returned collection is live and tied to the model: adding to it creates
			// OperationHasParameters links and removing from it deletes them, so changes must run
			// inside a store transaction.
			return (global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.MetaParameter>)global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.MetaParameter>, global::Telerik.Data.Dsl.MetaParameter>(element, global::Telerik.Data.Dsl.OperationHasParameters.OperationDomainRoleId);
		}








		/// <summary>
		/// Gets the collection of Parameters through OperationHasParameters in which the specified element participates.
		/// </summary>
		/// <param name="operationInstance">The OperationBase instance that plays the Operation role in this relationship.</param>
		/// <returns>A read-only collection containing all of the OperationHasParameters instances that relate operationInstance to MetaParameter elements. Modifying the contents of this collection will not modify the model.</returns>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static ReadOnlyCollection<OperationHasParameters> GetLinksToParameters(OperationBase operationInstance)
		{
			// The collection holds the link objects themselves, not the parameters, and is empty
			// when the operation owns no parameters.
			return DomainRoleInfo.GetElementLinks<OperationHasParameters>(operationInstance, OperationDomainRoleId);
		}






		/// <summary>
		/// Gets the Operation in which the specified element participates, navigating via OperationHasParameters.
		/// </summary>
		/// <param name="parameterInstance">The MetaParameter instance that plays the Parameter role in this relationship.</param>
		/// <returns>The OperationHasParameters instance that relates parameterInstance to an OperationBase element, or null if parameterInstance does not participate in such a relationship.</returns>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static OperationHasParameters GetLinkToOperation(MetaParameter parameterInstance)
		{
			IList<OperationHasParameters> links = DomainRoleInfo.GetElementLinks<OperationHasParameters>(parameterInstance, ParameterDomainRoleId);
			// The Parameter role has Multiplicity.One, so a parameter belongs to at most one
			// operation and only the first link is read; an unlinked parameter yields null rather
			// than throwing.
			return links.Count == 0 ? null : links[0];
		}








		/// <summary>
		/// Gets a collection containing Parameters.
		/// </summary>
		/// <param name="source">The OperationBase instance that plays the Operation role in this relationship.</param>
		/// <param name="target">The MetaParameter instance that plays the Parameter role in this relationship.</param>
		/// <returns>A read-only collection containing all of the OperationHasParameters instances that relate source to target elements. Modifying the contents of this collection will not modify the model.</returns>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static ReadOnlyCollection<OperationHasParameters> GetLinks(OperationBase source, MetaParameter target)
		{
			// A fresh list is built so the caller receives a read-only snapshot; adding or
			// removing items in the model afterwards does not change what this call returned.
			List<OperationHasParameters> links = new List<OperationHasParameters>();
			// Only links owned by source are scanned, so the cost grows with the number of
			// parameters the operation has, not with the size of the store.
			IList<OperationHasParameters> candidateLinks = DomainRoleInfo.GetElementLinks<OperationHasParameters>(source, OperationDomainRoleId);
			foreach (OperationHasParameters link in candidateLinks)
			{
				// target is dereferenced without a null check, so a null target throws
				// NullReferenceException as soon as source has at least one link; with no
				// candidate links the loop never runs and an empty collection comes back.
				if (target.Equals(link.Parameter))
				{
					links.Add(link);
				}
			}
			// The returned collection holds every matching link, so it is empty when source and
			// target are not related and holds more than one entry only if duplicate links were
			// created.
			return links.AsReadOnly();
		}






		/// <summary>
		/// Gets the OperationHasParameters instance, if any, that relates the specified Operation and Parameter elements.
		/// </summary>
		/// <param name="source">The OperationBase instance that plays the Operation role in this relationship.</param>
		/// <param name="target">The MetaParameter instance that plays the Parameter role in this relationship.</param>
		/// <returns>The OperationHasParameters instance if target participates in such a relationship with source, or null if no such relationship exists.</returns>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static OperationHasParameters GetLink(OperationBase source, MetaParameter target)
		{
			// The first matching link is returned; a second link between the same pair, if one
			// existed, would never be seen by this method.
			IList<OperationHasParameters> candidateLinks = DomainRoleInfo.GetElementLinks<OperationHasParameters>(source, OperationDomainRoleId);
			foreach (OperationHasParameters link in candidateLinks)
			{
				// target is dereferenced here without a null check, so a null target throws once
				// source owns any link; when source owns no links the method returns null without
				// touching target.
				if (target.Equals(link.Parameter))
				{
					return link;
				}
			}
			return null;
		}



		#endregion
		#region Type Descriptor

		#endregion
	}
	#endregion
	#region MetadataContainerHasProperties

	/// <summary>
    /// Represents a MetadataContainerHasProperties.
    /// MetadataContainerHasProperties is an embedding link.
    /// </summary>
	[CLSCompliant(true)]
	[DslDesign::DisplayNameResource("Telerik.Data.Dsl.MetadataContainerHasProperties.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("Telerik.Data.Dsl.MetadataContainerHasProperties.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("26d22094-0bf5-4c3b-91bb-d2731d7bc8a4")]
	[DomainRelationship(IsEmbedding = true)]

	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	public class MetadataContainerHasProperties : ElementLink
	{
		#region Constructors
		/// <summary>
		/// MetadataContainerHasProperties relationship constructor
		/// </summary>
		public MetadataContainerHasProperties(DomainContainer source, EntitySetProperty target)
			: base(source == null ? null : source.Partition, new RoleAssignment(DomainContainerDomainRoleId, source), new RoleAssignment(EntitySetPropertyDomainRoleId, target))
		{
		}
		#endregion
		/// <summary>
		/// Constructor for deserialization and DomainModel scenarios. Do not use.
		/// </summary>
		public MetadataContainerHasProperties(Store store, params RoleAssignment[] roleAssignments)
			: base(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments){ }

		/// <summary>
		/// MetadataContainerHasProperties relationship constructor
		/// </summary>
		public MetadataContainerHasProperties(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments){ }

		/// <summary>
		/// Constructor for partitioning and DomainModel scenarios. Do not use.
		/// </summary>
		public MetadataContainerHasProperties(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments){ }

		/// <summary>
		/// MetadataContainerHasProperties relationship constructor
		/// </summary>
		public MetadataContainerHasProperties(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments){ }
		#region MetaRelationship Properties


		/// <summary>
		/// MetaRelationship Id, this member supports the DSL infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x26d22094, 0x0bf5, 0x4c3b, 0x91, 0xbb, 0xd2, 0x73, 0x1d, 0x7b, 0xc8, 0xa4);

		#endregion
		#region Domain Roles 

		/// <summary>
		/// DomainRole DomainContainer, implements DomainContainer.
		/// </summary>
		public static readonly Guid DomainContainerDomainRoleId = new Guid(0xe8f75654, 0x1cc9, 0x4fef, 0xb7, 0x7f, 0x3c, 0x19, 0x06, 0x91, 0x37, 0x48);


		/// <summary>
		/// Gets or sets the DomainContainer role.
		/// </summary>
		[DslDesign::DisplayNameResource("Telerik.Data.Dsl.MetadataContainerHasProperties/DomainContainer.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("Telerik.Data.Dsl.MetadataContainerHasProperties/DomainContainer.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "EntitySets", PropertyDisplayNameKey = "Telerik.Data.Dsl.MetadataContainerHasProperties/DomainContainer.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = DslModeling::Multiplicity.ZeroMany)]
		[DomainObjectId("e8f75654-1cc9-4fef-b77f-3c1906913748")]
		public virtual DomainContainer DomainContainer
		{
			// The attribute skips this accessor when stepping through code and has no effect at
			// run time.
			[DebuggerStepThrough]
			get
			{
				// The role is declared for DomainContainer, so the cast matches what the store
				// holds for this role id.
				return ((DomainContainer)(DomainRoleInfo.GetRolePlayer(this, DomainContainerDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning a different container moves the entity-set property under it, and the
				// property then shares that container's delete lifetime.
				DomainRoleInfo.SetRolePlayer(this, DomainContainerDomainRoleId, value);
			}
		}







		/// <summary>
		/// Gets the DomainContainer role played by the specified element.
		/// </summary>
		/// <param name="element">The element might be the "target" in an ElementLink with this role.</param>
		/// <returns>The "source" of the ElementLink.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough()]
		public static global::Telerik.Data.Dsl.DomainContainer GetDomainContext(global::Telerik.Data.Dsl.EntitySetProperty element)
		{
			// Navigation starts from the EntitySetProperty role and returns the opposite end; a
			// missing link, or a player that is not a DomainContainer, gives null instead of an
			// exception.
			return DomainRoleInfo.GetLinkedElement(element, EntitySetPropertyDomainRoleId) as global::Telerik.Data.Dsl.DomainContainer;
		}






		/// <summary>
		/// Sets the DomainContainer role played by the specified element.
		/// </summary>
		/// <param name="element">The element might be the "target" in an ElementLink with this role.</param>
		/// <param name="newDomainContainer">The new "source" of the ElementLink. May be null, to remove the link.</param>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetDomainContext(global::Telerik.Data.Dsl.EntitySetProperty element, global::Telerik.Data.Dsl.DomainContainer newDomainContainer)
		{
			// A null newDomainContainer removes the existing link and leaves the entity-set
			// property without an owning container.
			DomainRoleInfo.SetLinkedElement(element, EntitySetPropertyDomainRoleId, newDomainContainer);
		}



		/// <summary>
		/// DomainRole EntitySetProperty, implements EntitySetProperty.
		/// </summary>
		public static readonly Guid EntitySetPropertyDomainRoleId = new Guid(0xf6a100b7, 0x89cc, 0x4f61, 0xb7, 0x78, 0x17, 0x0e, 0xbb, 0xb7, 0xb3, 0x27);


		/// <summary>
		/// Gets or sets the EntitySetProperty role.
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName = "DomainContext", PropertyDisplayNameKey = "Telerik.Data.Dsl.MetadataContainerHasProperties/EntitySetProperty.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = DslModeling::Multiplicity.One)]
		[DslDesign::DisplayNameResource("Telerik.Data.Dsl.MetadataContainerHasProperties/EntitySetProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("Telerik.Data.Dsl.MetadataContainerHasProperties/EntitySetProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("f6a100b7-89cc-4f61-b778-170ebbb7b327")]
		public virtual EntitySetProperty EntitySetProperty
		{
			// DebuggerStepThrough suppresses stepping into this accessor and has no run-time
			// effect.
			[DebuggerStepThrough]
			get
			{
				// The role is typed EntitySetProperty, so the cast mirrors the declared role
				// player type.
				return ((EntitySetProperty)(DomainRoleInfo.GetRolePlayer(this, EntitySetPropertyDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				// Changing the EntitySetProperty player makes this container own a different
				// property through the same link.
				DomainRoleInfo.SetRolePlayer(this, EntitySetPropertyDomainRoleId, value);
			}
		}







		/// <summary>
		/// Gets the collection of EntitySets in which the specified element participates.
		/// </summary>
		/// <param name="element">Any ModelElement.</param>
		/// <returns>A LinkedElementCollection instance containing all the elements related to element through MetadataContainerHasProperties, or an empty collection.</returns>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static LinkedElementCollection<global::Telerik.Data.Dsl.EntitySetProperty> GetEntitySets(global::Telerik.Data.Dsl.DomainContainer element)
		{
			// This collection writes through to the model; adds and removes create or delete
			// MetadataContainerHasProperties links and therefore need an open transaction.
			return (global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.EntitySetProperty>)global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.EntitySetProperty>, global::Telerik.Data.Dsl.EntitySetProperty>(element, global::Telerik.Data.Dsl.MetadataContainerHasProperties.DomainContainerDomainRoleId);
		}








		/// <summary>
		/// Gets the collection of EntitySets through MetadataContainerHasProperties in which the specified element participates.
		/// </summary>
		/// <param name="domainContainerInstance">The DomainContainer instance that plays the DomainContainer role in this relationship.</param>
		/// <returns>A read-only collection containing all of the MetadataContainerHasProperties instances that relate domainContainerInstance to EntitySetProperty elements. Modifying the contents of this collection will not modify the model.</returns>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static ReadOnlyCollection<MetadataContainerHasProperties> GetLinksToEntitySets(DomainContainer domainContainerInstance)
		{
			// The collection holds link objects and is empty for a container without entity sets;
			// editing it does not change the model.
			return DomainRoleInfo.GetElementLinks<MetadataContainerHasProperties>(domainContainerInstance, DomainContainerDomainRoleId);
		}






		/// <summary>
		/// Gets the DomainContainer in which the specified element participates, navigating via MetadataContainerHasProperties.
		/// </summary>
		/// <param name="entitySetPropertyInstance">The EntitySetProperty instance that plays the EntitySetProperty role in this relationship.</param>
		/// <returns>The MetadataContainerHasProperties instance that relates entitySetPropertyInstance to a DomainContainer element, or null if entitySetPropertyInstance does not participate in such a relationship.</returns>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static MetadataContainerHasProperties GetLinkToDomainContext(EntitySetProperty entitySetPropertyInstance)
		{
			IList<MetadataContainerHasProperties> links = DomainRoleInfo.GetElementLinks<MetadataContainerHasProperties>(entitySetPropertyInstance, EntitySetPropertyDomainRoleId);
			// The EntitySetProperty role has Multiplicity.One, so at most one container link
			// exists and the first one is taken; an unlinked property yields null.
			return links.Count == 0 ? null : links[0];
		}








		/// <summary>
		/// Gets a collection containing EntitySets.
		/// </summary>
		/// <param name="source">The DomainContainer instance that plays the DomainContainer role in this relationship.</param>
		/// <param name="target">The EntitySetProperty instance that plays the EntitySetProperty role in this relationship.</param>
		/// <returns>A read-only collection containing all of the MetadataContainerHasProperties instances that relate source to target elements. Modifying the contents of this collection will not modify the model.</returns>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static ReadOnlyCollection<MetadataContainerHasProperties> GetLinks(DomainContainer source, EntitySetProperty target)
		{
			// The result is a separate list wrapped read-only, so later model changes are not
			// reflected in it and it cannot be used to edit links.
			List<MetadataContainerHasProperties> links = new List<MetadataContainerHasProperties>();
			// Only the container's own links are searched, so the cost is linear in the number of
			// entity sets it embeds.
			IList<MetadataContainerHasProperties> candidateLinks = DomainRoleInfo.GetElementLinks<MetadataContainerHasProperties>(source, DomainContainerDomainRoleId);
			foreach (MetadataContainerHasProperties link in candidateLinks)
			{
				// A null target throws NullReferenceException here as soon as source has a
				// candidate link; with none, the loop body never runs and the result is an empty
				// read-only collection.
				if (target.Equals(link.EntitySetProperty))
				{
					links.Add(link);
				}
			}
			// The returned collection is empty when the two elements are not linked; duplicate
			// links between the same pair would all appear here.
			return links.AsReadOnly();
		}






		/// <summary>
		/// Gets the MetadataContainerHasProperties instance, if any, that relates the specified DomainContainer and EntitySetProperty elements.
		/// </summary>
		/// <param name="source">The DomainContainer instance that plays the DomainContainer role in this relationship.</param>
		/// <param name="target">The EntitySetProperty instance that plays the EntitySetProperty role in this relationship.</param>
		/// <returns>The MetadataContainerHasProperties instance if target participates in such a relationship with source, or null if no such relationship exists.</returns>
		[DebuggerStepThrough()]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static MetadataContainerHasProperties GetLink(DomainContainer source, EntitySetProperty target)
		{
			// Returns on the first match, so any duplicate link between the same container and
			// property is ignored.
			IList<MetadataContainerHasProperties> candidateLinks = DomainRoleInfo.GetElementLinks<MetadataContainerHasProperties>(source, DomainContainerDomainRoleId);
			foreach (MetadataContainerHasProperties link in candidateLinks)
			{
				// target is dereferenced without a null check, so passing null throws once source
				// owns any link, while an empty link list simply yields null.
				if (target.Equals(link.EntitySetProperty))
				{
					return link;
				}
			}
			return null;
		}



		#endregion
		#region Type Descriptor

		#endregion
	}
	#endregion

}
