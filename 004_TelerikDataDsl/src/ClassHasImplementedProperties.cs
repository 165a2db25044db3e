using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
	#region ClassHasImplementedProperties DomainRelationship ElementLink

	/// <summary>
	/// ClassHasImplementedProperties relationship.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.ClassHasImplementedProperties.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.ClassHasImplementedProperties.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("f25c64a2-0d8e-41f2-80a1-1cff57ac948a")]
	[DomainRelationship(IsEmbedding = true)]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	internal class ClassHasImplementedProperties : ElementLink
	{
		#region Constructors, domain class Id
	
		/// <summary>
		/// ClassHasImplementedProperties domain class Id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0xf25c64a2, 0x0d8e, 0x41f2, 0x80, 0xa1, 0x1c, 0xff, 0x57, 0xac, 0x94, 0x8a);		
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="source">Source DomainClass</param>
		/// <param name="target">Target ImplementedProperty</param>
		public ClassHasImplementedProperties(DomainClass source, ImplementedProperty target) :
				base(((source!=null) ? source.Partition : null), new RoleAssignment(DomainClassDomainRoleId, source), new RoleAssignment(ImplementedPropertyDomainRoleId, target))
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store in which to create the element.</param>
		/// <param name="roleAssignments">Role assignments.</param>
		public ClassHasImplementedProperties(Store store, params RoleAssignment[] roleAssignments) :
				this(((store!=null) ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store in which to create the element.</param>
		/// <param name="roleAssignments">Role assignments.</param>
		/// <param name="propertyAssignments">Property assignments.</param>
		public ClassHasImplementedProperties(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) :
				this(((store!=null) ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition in which to create the element.</param>
		/// <param name="roleAssignments">Role assignments.</param>
		public ClassHasImplementedProperties(Partition partition, params RoleAssignment[] roleAssignments) :
				this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition in which to create the element.</param>
		/// <param name="roleAssignments">Role assignments.</param>
		/// <param name="propertyAssignments">Property assignments.</param>
		public ClassHasImplementedProperties(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Domain roles
		#region DomainClass domain role 0

		/// <summary>
		/// ClassHasImplementedProperties.DomainClass domain role Id.
		/// </summary>
		public static readonly Guid DomainClassDomainRoleId = new Guid(0xde4703a4, 0x4ccd, 0x41df, 0xba, 0x97, 0x91, 0x49, 0xc4, 0xc5, 0xe5, 0xb3);

		/// <summary>
		/// Domain property 'DomainClass'.
		/// </summary>
		[DomainObjectId("de4703a4-4ccd-41df-ba97-9149c4c5e5b3")]
		[ReadOnly(true)]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "ImplementedProperties", PropertyDisplayNameKey = "Telerik.Data.Dsl.ClassHasImplementedProperties/DomainClass.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.ClassHasImplementedProperties/DomainClass.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.ClassHasImplementedProperties/DomainClass.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainClass DomainClass
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The class role is ZeroMany on the source side, so one DomainClass can appear in
				// many of these links, one per implemented property.
				return (global::Telerik.Data.Dsl.DomainClass)DomainRoleInfo.GetRolePlayer(this, DomainClassDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting the class moves this single property link to another implementor without
				// touching the class's other links.
				DomainRoleInfo.SetRolePlayer(this, DomainClassDomainRoleId, value);
			}
		}
		#endregion
		#region ImplementedProperty domain role 1

		/// <summary>
		/// ClassHasImplementedProperties.ImplementedProperty domain role Id.
		/// </summary>
		public readonly static Guid ImplementedPropertyDomainRoleId = new Guid(0x5b86d73a, 0xf5e9, 0x4f49, 0x86, 0x47, 0x88, 0x58, 0x2f, 0xa3, 0x1f, 0x60);

		/// <summary>
		/// Domain property 'ImplementedProperty'.
		/// </summary>
		[DomainObjectId("5b86d73a-f5e9-4f49-8647-88582fa31f60")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Implementor", PropagatesDelete = true, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.ZeroOne)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.ClassHasImplementedProperties/ImplementedProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.ClassHasImplementedProperties/ImplementedProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.ImplementedProperty ImplementedProperty
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The property role is ZeroOne and marked PropagatesDelete, so each
				// ImplementedProperty has one implementor at most and is removed along with its
				// embedding link.
				return (global::Telerik.Data.Dsl.ImplementedProperty)DomainRoleInfo.GetRolePlayer(this, ImplementedPropertyDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigning the property on an existing link keeps the ZeroOne rule, meaning the
				// new property must not already be embedded in another class.
				DomainRoleInfo.SetRolePlayer(this, ImplementedPropertyDomainRoleId, value);
			}
		}
		#endregion
		#region Implied domain roles

		/// <summary>
		/// Gets the ImplementedProperties in the ClassHasImplementedProperties that belong to a given DomainClass.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		internal static LinkedElementCollection<ImplementedProperty> GetImplementedProperties(DomainClass element)
		{
			// This returns the linked properties as a collection tied to the class's links, unlike
			// the filtered read-only lists below. Its contents follow the class's
			// ClassHasImplementedProperties links.
			return GetRoleCollection<LinkedElementCollection<ImplementedProperty>, ImplementedProperty>(element, DomainClassDomainRoleId);
		}
		#endregion
		#region Implied Domain Roles

		/// <summary>
		/// Gets the DomainClass in the ClassHasImplementedProperties that implements a given ImplementedProperty.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static DomainClass GetImplementor(ImplementedProperty element)
		{
			// The result is null when the property has no implementing class.
			return DomainRoleInfo.GetLinkedElement(element, ImplementedPropertyDomainRoleId) as DomainClass;
		}
		
		/// <summary>
		/// Sets the DomainClass that implements a given ImplementedProperty.
		/// </summary>
		/// <param name="newDomainClass">New implementing DomainClass.</param>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static void SetImplementor(ImplementedProperty element, DomainClass newDomainClass)
		{
			// This is public even though the class is internal, so it is reachable only from the
			// same assembly. It replaces the property's single embedding link.
			DomainRoleInfo.SetLinkedElement(element, ImplementedPropertyDomainRoleId, newDomainClass);
		}
		#endregion
		#endregion
		#region Link accessor methods

		/// <summary>
		/// Returns a ReadOnlyCollection of ClassHasImplementedProperties instances representing the links from the given DomainClass.
		/// </summary>
		/// <param name="domainClassInstance">The DomainClass to get links from.</param>
		/// <returns>A ReadOnlyCollection of ClassHasImplementedProperties instances representing the links from the given DomainClass.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		internal static ReadOnlyCollection<ClassHasImplementedProperties> GetLinksToImplementedProperties(DomainClass domainClassInstance)
		{
			// All links from the class are returned unfiltered, one per implemented property. A
			// class with no properties yields an empty collection.
			return DomainRoleInfo.GetElementLinks<ClassHasImplementedProperties>(domainClassInstance, DomainClassDomainRoleId);
		}
		
		
		/// <summary>
		/// GetLinkToImplementor is a convenience accessor that returns a
		/// ClassHasImplementedProperties instance linking a given
		/// ImplementedProperty with its DomainClass.
		/// </summary>
		/// <param name="implementedPropertyInstance">ImplementedProperty instance</param>
		/// <returns>ClassHasImplementedProperties instance, if any, or null otherwise</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static ClassHasImplementedProperties GetLinkToImplementor(ImplementedProperty implementedPropertyInstance)
		{
			// The ZeroOne property role means the list holds zero or one links. No cast is needed
			// because the generic call already returns the link type.
			IList<ClassHasImplementedProperties> links = DomainRoleInfo.GetElementLinks<ClassHasImplementedProperties>(implementedPropertyInstance, ImplementedPropertyDomainRoleId);
			// An empty list means the property is not embedded in any class, and the method
			// returns null in that case.
			return (links.Count > 0) ? links[0] : null;
		}
		#endregion
		#region Link accessor methods

		/// <summary>
		/// Returns a ReadOnlyCollection of ClassHasImplementedProperties instances representing the links between the given source and target.
		/// </summary>
		/// <param name="source">The DomainClass to get links from.</param>
		/// <param name="target">The ImplementedProperty to get links to.</param>
		/// <returns>A ReadOnlyCollection of ClassHasImplementedProperties instances representing the links between the given source and target.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		internal static ReadOnlyCollection<ClassHasImplementedProperties> GetLinks(DomainClass source, ImplementedProperty target)
		{
			List<ClassHasImplementedProperties> links = new List<ClassHasImplementedProperties>();
			// Only the source class's links are scanned. For a class with N implemented properties
			// this costs N comparisons.
			IList<ClassHasImplementedProperties> possibleMatches = DomainRoleInfo.GetElementLinks<ClassHasImplementedProperties>(source, DomainClassDomainRoleId);
			foreach (ClassHasImplementedProperties link in possibleMatches)
			{
				// Equals is called on target, so a null target throws once the class has any
				// links. With no links, an empty collection is returned.
				if (target.Equals(link.ImplementedProperty))
				{
					links.Add(link);
				}
			}
			// The read-only wrapper prevents callers from altering the result. Changing the model
			// requires creating or deleting links.
			return links.AsReadOnly();
		}
		
		/// <summary>
		/// Returns the ClassHasImplementedProperties instance linking the specified DomainClass to the specified ImplementedProperty.
		/// If no matching instance is found, null is returned.
		/// </summary>
		/// <param name="source">Instance of the source.</param>
		/// <param name="target">Instance of the target.</param>
		/// <returns>ClassHasImplementedProperties instance, if any, or null otherwise</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		internal static ClassHasImplementedProperties GetLink(DomainClass source, ImplementedProperty target)
		{
			// This behaves like GetLinks but returns the first matching link, or null, without
			// building a list.
			IList<ClassHasImplementedProperties> links = DomainRoleInfo.GetElementLinks<ClassHasImplementedProperties>(source, DomainClassDomainRoleId);
			foreach (ClassHasImplementedProperties link in links)
			{
				// A null target throws here whenever the source class has at least one link.
				if (target.Equals(link.ImplementedProperty))
				{
					return link;
				}
			}
			// Null means the class does not embed this property, including when the class has no
			// properties.
			return null;
		}
		#endregion
	}
	#endregion
}
