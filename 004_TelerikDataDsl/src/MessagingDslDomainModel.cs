/*
 * Defines two Visual Studio Modeling SDK domain relationships that connect navigational properties
 * to the rest of the model. One is an embedding link from a DomainClass to each
 * NavigationalProperty it owns. The other is a reference link from an Association to the
 * NavigationalProperty it names as its target. Each relationship is an ElementLink whose two ends
 * are identified by static role Guids, and every accessor and static helper passes one of those
 * Guids to DomainRoleInfo or GetRoleCollection to reach the store. Constructors either take the
 * two role players directly, with the partition taken from the source, or take role assignments
 * plus a partition or store. Static helpers navigate from either end without a link instance,
 * while the query helpers scan the source's links and compare each target with Equals.
 */
namespace Telerik.Data.Dsl
{
	using System;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	
	#region ClassHasNavigationalProperties domain relationship
	/// <summary>
	/// ClassHasNavigationalProperties domain relationship.
	/// Domain Specific Language for OpenAccessContext API
	/// </summary>
	[DescriptionResource("Telerik.Data.Dsl.ClassHasNavigationalProperties.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Telerik.Data.Dsl.ClassHasNavigationalProperties.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("420496ef-0081-4ebf-b1a6-e8103a5097d8")]
	[DomainRelationship(IsEmbedding=true)]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	public class ClassHasNavigationalProperties : ElementLink
	{
		#region Constructor, domain roles

		/// <summary>
		/// ClassHasNavigationalProperties domain relationship constructor.
		/// </summary>
		public ClassHasNavigationalProperties(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.NavigationalProperty target)
			: base((source != null) ? source.Partition : null, new RoleAssignment[] { new RoleAssignment(ClassHasNavigationalProperties.DomainClassDomainRoleId, source), new RoleAssignment(ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// ClassHasNavigationalProperties domain relationship constructor.
		/// </summary>
		public ClassHasNavigationalProperties(Store store, params RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(ClassHasNavigationalProperties.DomainClassId) : null, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// ClassHasNavigationalProperties domain relationship constructor.
		/// </summary>
		public ClassHasNavigationalProperties(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(ClassHasNavigationalProperties.DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// ClassHasNavigationalProperties domain relationship constructor.
		/// </summary>
		public ClassHasNavigationalProperties(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// ClassHasNavigationalProperties domain relationship constructor.
		/// </summary>
		public ClassHasNavigationalProperties(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// DomainClass domain role.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ClassHasNavigationalProperties/DomainClass.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("7a343649-6717-4995-ab8e-0940134c7583")]
		[DomainRoleAttribute(DomainRoleOrder.Source, PropertyName="NavigationalProperties", PropertyDisplayNameKey="Telerik.Data.Dsl.ClassHasNavigationalProperties/DomainClass.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroMany)]
		[DisplayNameResource("Telerik.Data.Dsl.ClassHasNavigationalProperties/DomainClass.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainClass DomainClass
		{
			// The getter reads the source end from the store rather than from a field, so it
			// reflects whichever DomainClass currently plays that role; the cast relies on the
			// role being declared with the DomainClass type.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::Telerik.Data.Dsl.DomainClass)DomainRoleInfo.GetRolePlayer(this, ClassHasNavigationalProperties.DomainClassDomainRoleId);
			}
			// Assigning another DomainClass keeps this link and its embedded navigational property
			// but moves the link under the new owner; the source role is ZeroMany, so the new
			// owner may already embed other properties.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, ClassHasNavigationalProperties.DomainClassDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Helper method for retrieving DomainClass domain role value from the other end.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainClass GetDomainClass(global::Telerik.Data.Dsl.NavigationalProperty element)
		{
			// Passing the role that the NavigationalProperty itself plays asks the store for the
			// element at the opposite end. That role has multiplicity One, so there is at most one
			// owner, and the as-cast yields null when no owner is linked.
			return DomainRoleInfo.GetLinkedElement(element, ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId) as global::Telerik.Data.Dsl.DomainClass;
		}
		
		/// <summary>
		/// Helper method for setting DomainClass domain role value from the other end.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetDomainClass(global::Telerik.Data.Dsl.NavigationalProperty element, global::Telerik.Data.Dsl.DomainClass newDomainClass)
		{
			// Sets the owner from the property's side, through the role that allows exactly one
			// link, leaving the store to create or rewire that single link rather than this code
			// building an ElementLink by hand.
			DomainRoleInfo.SetLinkedElement(element, ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId, newDomainClass);
		}
		/// <summary>
		/// NavigationalProperty domain role.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.ClassHasNavigationalProperties/NavigationalProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("0ddf2350-df78-4bb5-8d8e-147d49ceeda3")]
		[DomainRoleAttribute(DomainRoleOrder.Target, PropertyName="DomainClass", PropertyDisplayNameKey="Telerik.Data.Dsl.ClassHasNavigationalProperties/NavigationalProperty.PropertyDisplayName",
			PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.One)]
		[DisplayNameResource("Telerik.Data.Dsl.ClassHasNavigationalProperties/NavigationalProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.NavigationalProperty NavigationalProperty
		{
			// Reads the embedded end of the link; this role is marked PropagatesDelete, which in
			// the Modeling framework means deleting the link also deletes the navigational
			// property it embeds.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::Telerik.Data.Dsl.NavigationalProperty)DomainRoleInfo.GetRolePlayer(this, ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId);
			}
			// Assigning another NavigationalProperty keeps the same link and owner but points the
			// link at a different property.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Helper method for retrieving NavigationalProperty domain role value from the other end.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.NavigationalProperty> GetNavigationalProperties(global::Telerik.Data.Dsl.DomainClass element)
		{
			// Built from the DomainClass role, so the collection lists the targets embedded in the
			// class. A class with no links gives an empty collection rather than null, matching
			// the ZeroMany multiplicity. It is a LinkedElementCollection, so it stays tied to the
			// store rather than being a copied list.
			return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.NavigationalProperty>, global::Telerik.Data.Dsl.NavigationalProperty>(element, ClassHasNavigationalProperties.DomainClassDomainRoleId);
		}
		
		
		/// <summary>
		/// Helper method for retrieving all links of type global::Telerik.Data.Dsl.ClassHasNavigationalProperties that point to given element.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.ClassHasNavigationalProperties> GetLinksToNavigationalProperties(global::Telerik.Data.Dsl.DomainClass domainClassInstance)
		{
			// Unlike GetNavigationalProperties this returns the relationship instances themselves,
			// wrapped read-only, for callers that need the link rather than the property at its
			// far end.
			return DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.ClassHasNavigationalProperties>(domainClassInstance, ClassHasNavigationalProperties.DomainClassDomainRoleId);
		}
		
		/// <summary>
		/// Helper method for retrieving global::Telerik.Data.Dsl.ClassHasNavigationalProperties link instance that references given global::Telerik.Data.Dsl.DomainClass element via the DomainClass domain role (one-to-one role).
		/// May return null in case no links exist.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.ClassHasNavigationalProperties GetLinkToDomainClass(global::Telerik.Data.Dsl.NavigationalProperty navigationalPropertyInstance)
		{
			// Queries links from the property's side; multiplicity One on this role means a
			// consistent model gives this list at most one entry.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.ClassHasNavigationalProperties> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.ClassHasNavigationalProperties>(navigationalPropertyInstance, ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId);
			// A property with no owner yields an empty list, and the method then returns null
			// instead of indexing into it.
			if (links.Count == 0)
			{
				return null;
			}
			// Only the first link is taken, which is the single owner link the One multiplicity
			// permits.
			return links[0];
		}
		/// <summary>
		/// Helper method for retrieving all links of type global::Telerik.Data.Dsl.ClassHasNavigationalProperties that match given source and target.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.ClassHasNavigationalProperties> GetLinks(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.NavigationalProperty target)
		{
			// Matches go into a fresh list, so the result is a snapshot that later link changes in
			// the store do not alter.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.ClassHasNavigationalProperties> retVal = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.ClassHasNavigationalProperties>();
			// Only links leaving the source are scanned, so the cost grows with the number of
			// navigational properties on that class, not with the size of the store.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.ClassHasNavigationalProperties> currentLinks = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.ClassHasNavigationalProperties>(source, ClassHasNavigationalProperties.DomainClassDomainRoleId);
			// Every link is visited even after a match, so duplicates between the same pair, if
			// present, are all returned.
			foreach (global::Telerik.Data.Dsl.ClassHasNavigationalProperties link in currentLinks)
			{
				// target is the receiver of Equals, so it must be non-null whenever source has any
				// links. Example: a class embedding properties A, B and C with target B lets one
				// link through, and the result holds one entry.
				if (target.Equals(link.NavigationalProperty))
				{
					retVal.Add(link);
				}
			}
			// The read-only wrapper stops callers from editing the returned list; it does not
			// protect the links, which can still be deleted through the store.
			return retVal.AsReadOnly();
		}
		
		/// <summary>
		/// Helper method for retrieving first link of type global::Telerik.Data.Dsl.ClassHasNavigationalProperties that matches given source and target.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.ClassHasNavigationalProperties GetLink(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.NavigationalProperty target)
		{
			// Same scan as GetLinks, but it returns at the first match and allocates no result
			// list.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.ClassHasNavigationalProperties> currentLinks = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.ClassHasNavigationalProperties>(source, ClassHasNavigationalProperties.DomainClassDomainRoleId);
			foreach (global::Telerik.Data.Dsl.ClassHasNavigationalProperties link in currentLinks)
			{
				// As in GetLinks, Equals is called on target, so a null target fails as soon as
				// source has a link.
				if (target.Equals(link.NavigationalProperty))
				{
					// Only the first matching link in the store's order is returned; any further
					// matches are ignored.
					return link;
				}
			}
			// Null means the two elements are not joined by this relationship, including the case
			// where source has no links at all.
			return null;
		}
		#endregion
		#region Domain model reflection

		/// <summary>
		/// Domain Class ClassHasNavigationalProperties.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x420496ef, 0x0081, 0x4ebf, 0xb1, 0xa6, 0xe8, 0x10, 0x3a, 0x50, 0x97, 0xd8);

		/// <summary>
		/// Domain Relationship ClassHasNavigationalProperties.DomainClass domain role id.
		/// </summary>
		public static readonly global::System.Guid DomainClassDomainRoleId = new global::System.Guid(0x7a343649, 0x6717, 0x4995, 0xab, 0x8e, 0x09, 0x40, 0x13, 0x4c, 0x75, 0x83);
		
		/// <summary>
		/// Domain Relationship ClassHasNavigationalProperties.NavigationalProperty domain role id.
		/// </summary>
		public static readonly global::System.Guid NavigationalPropertyDomainRoleId = new global::System.Guid(0x0ddf2350, 0xdf78, 0x4bb5, 0x8d, 0x8e, 0x14, 0x7d, 0x49, 0xce, 0xed, 0xa3);
		

		#endregion
	}
	#endregion // ClassHasNavigationalProperties domain relationship

	#region AssociationDefinesTargetProperty domain relationship
	/// <summary>
	/// AssociationDefinesTargetProperty domain relationship.
	/// Domain Specific Language for OpenAccessContext API
	/// </summary>
	[DescriptionResource("Telerik.Data.Dsl.AssociationDefinesTargetProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Telerik.Data.Dsl.AssociationDefinesTargetProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("54d08f23-7f47-411a-bc0d-8c47bc00bb45")]
	[DomainRelationship]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	public class AssociationDefinesTargetProperty : ElementLink
	{
		#region Constructor, domain roles

		/// <summary>
		/// AssociationDefinesTargetProperty domain relationship constructor.
		/// </summary>
		public AssociationDefinesTargetProperty(global::Telerik.Data.Dsl.Association source, global::Telerik.Data.Dsl.NavigationalProperty target)
			: base((source != null) ? source.Partition : null, new RoleAssignment[] { new RoleAssignment(AssociationDefinesTargetProperty.AssociationDomainRoleId, source), new RoleAssignment(AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// AssociationDefinesTargetProperty domain relationship constructor.
		/// </summary>
		public AssociationDefinesTargetProperty(Store store, params RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(AssociationDefinesTargetProperty.DomainClassId) : null, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// AssociationDefinesTargetProperty domain relationship constructor.
		/// </summary>
		public AssociationDefinesTargetProperty(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(AssociationDefinesTargetProperty.DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// AssociationDefinesTargetProperty domain relationship constructor.
		/// </summary>
		public AssociationDefinesTargetProperty(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// AssociationDefinesTargetProperty domain relationship constructor.
		/// </summary>
		public AssociationDefinesTargetProperty(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// Association domain role.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.AssociationDefinesTargetProperty/Association.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("a8f7c149-f960-4b99-a2ef-69d941056603")]
		[DomainRoleAttribute(DomainRoleOrder.Source, PropertyName="TargetNavigationalProperty", PropertyDisplayNameKey="Telerik.Data.Dsl.AssociationDefinesTargetProperty/Association.PropertyDisplayName",
			PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroOne)]
		[DisplayNameResource("Telerik.Data.Dsl.AssociationDefinesTargetProperty/Association.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.ReadOnly(true)]
		public virtual global::Telerik.Data.Dsl.Association Association
		{
			// Reads the Association end. Both ends are hidden from the property grid and marked
			// read-only there, so changes are made in code through these setters or the internal
			// helpers below.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::Telerik.Data.Dsl.Association)DomainRoleInfo.GetRolePlayer(this, AssociationDefinesTargetProperty.AssociationDomainRoleId);
			}
			// Re-points this link to a different Association while the NavigationalProperty end
			// stays the same.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, AssociationDefinesTargetProperty.AssociationDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Helper method for retrieving Association domain role value from the other end.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		internal static global::Telerik.Data.Dsl.Association GetTargetAssociation(global::Telerik.Data.Dsl.NavigationalProperty element)
		{
			// From the property's side, the opposite end is the association that names it as
			// target. The role is ZeroOne, so a property used by no association gives null.
			return DomainRoleInfo.GetLinkedElement(element, AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId) as global::Telerik.Data.Dsl.Association;
		}
		
		/// <summary>
		/// Helper method for setting Association domain role value from the other end.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		internal static void SetTargetAssociation(global::Telerik.Data.Dsl.NavigationalProperty element, global::Telerik.Data.Dsl.Association newAssociation)
		{
			// Internal, so only code in this assembly can change which association targets a given
			// property; the store handles the single link that the ZeroOne role allows.
			DomainRoleInfo.SetLinkedElement(element, AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId, newAssociation);
		}
		/// <summary>
		/// NavigationalProperty domain role.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.AssociationDefinesTargetProperty/NavigationalProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("3c7eaa8d-4cd3-4071-b093-197aa2fa14c7")]
		[DomainRoleAttribute(DomainRoleOrder.Target, PropertyName="TargetAssociation", PropertyDisplayNameKey="Telerik.Data.Dsl.AssociationDefinesTargetProperty/NavigationalProperty.PropertyDisplayName",
			PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroOne)]
		[DisplayNameResource("Telerik.Data.Dsl.AssociationDefinesTargetProperty/NavigationalProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.ReadOnly(true)]
		public virtual global::Telerik.Data.Dsl.NavigationalProperty NavigationalProperty
		{
			// Reads the target end; like the embedding relationship, this role is marked
			// PropagatesDelete, so removing the link also removes the navigational property it
			// points to.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::Telerik.Data.Dsl.NavigationalProperty)DomainRoleInfo.GetRolePlayer(this, AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId);
			}
			// Swapping the value points the same association link at another NavigationalProperty.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Helper method for retrieving NavigationalProperty domain role value from the other end.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		internal static global::Telerik.Data.Dsl.NavigationalProperty GetTargetNavigationalProperty(global::Telerik.Data.Dsl.Association element)
		{
			// Mirror of GetTargetAssociation: passing the association's role yields the property
			// at the other end, or null when the association has no target yet.
			return DomainRoleInfo.GetLinkedElement(element, AssociationDefinesTargetProperty.AssociationDomainRoleId) as global::Telerik.Data.Dsl.NavigationalProperty;
		}
		
		/// <summary>
		/// Helper method for setting NavigationalProperty domain role value from the other end.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		internal static void SetTargetNavigationalProperty(global::Telerik.Data.Dsl.Association element, global::Telerik.Data.Dsl.NavigationalProperty newNavigationalProperty)
		{
			// Sets the association's target from the Association side; its ZeroOne role means this
			// replaces rather than adds a target.
			DomainRoleInfo.SetLinkedElement(element, AssociationDefinesTargetProperty.AssociationDomainRoleId, newNavigationalProperty);
		}
		
		/// <summary>
		/// Helper method for retrieving global::Telerik.Data.Dsl.AssociationDefinesTargetProperty link instance that references given global::Telerik.Data.Dsl.Association element via the Association domain role (one-to-one role).
		/// May return null in case no links exist.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		internal static global::Telerik.Data.Dsl.AssociationDefinesTargetProperty GetLinkToTargetNavigationalProperty(global::Telerik.Data.Dsl.Association associationInstance)
		{
			// The Association role is ZeroOne, so in a consistent model this list has zero or one
			// entry.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty>(associationInstance, AssociationDefinesTargetProperty.AssociationDomainRoleId);
			// An association with no target produces an empty list and therefore a null result.
			if (links.Count == 0)
			{
				return null;
			}
			// With at most one link on this role, the first entry is the only candidate.
			return links[0];
		}
		
		/// <summary>
		/// Helper method for retrieving global::Telerik.Data.Dsl.AssociationDefinesTargetProperty link instance that references given global::Telerik.Data.Dsl.NavigationalProperty element via the NavigationalProperty domain role (one-to-one role).
		/// May return null in case no links exist.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		internal static global::Telerik.Data.Dsl.AssociationDefinesTargetProperty GetLinkToTargetAssociation(global::Telerik.Data.Dsl.NavigationalProperty navigationalPropertyInstance)
		{
			// Looks up from the property's side, which is also ZeroOne, and returns the link
			// object rather than the association at its far end.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty> links = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty>(navigationalPropertyInstance, AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId);
			// A property that no association targets leaves the list empty.
			if (links.Count == 0)
			{
				return null;
			}
			// Takes the single link the ZeroOne role allows.
			return links[0];
		}
		
		/// <summary>
		/// Helper method for retrieving all links of type global::Telerik.Data.Dsl.AssociationDefinesTargetProperty that match given source and target.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty> GetLinks(global::Telerik.Data.Dsl.Association source, global::Telerik.Data.Dsl.NavigationalProperty target)
		{
			// With ZeroOne on the source role the result normally holds at most one link, but the
			// method still returns a collection so its signature matches the embedding
			// relationship's GetLinks.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty> retVal = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty>();
			// Scans links from the association's side only; an association with no target yields
			// an empty read-only collection.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty> currentLinks = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty>(source, AssociationDefinesTargetProperty.AssociationDomainRoleId);
			foreach (global::Telerik.Data.Dsl.AssociationDefinesTargetProperty link in currentLinks)
			{
				// Equals is called on target, so target must be non-null whenever the association
				// has a link.
				if (target.Equals(link.NavigationalProperty))
				{
					// Each matching link is kept, so the count is zero or one in a model that
					// respects the ZeroOne multiplicity.
					retVal.Add(link);
				}
			}
			// The caller receives a read-only view of a list built for this call, unaffected by
			// later store changes.
			return retVal.AsReadOnly();
		}
		
		/// <summary>
		/// Helper method for retrieving first link of type global::Telerik.Data.Dsl.AssociationDefinesTargetProperty that matches given source and target.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.AssociationDefinesTargetProperty GetLink(global::Telerik.Data.Dsl.Association source, global::Telerik.Data.Dsl.NavigationalProperty target)
		{
			// Same scan as GetLinks, returning at the first match and allocating nothing.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty> currentLinks = DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.AssociationDefinesTargetProperty>(source, AssociationDefinesTargetProperty.AssociationDomainRoleId);
			foreach (global::Telerik.Data.Dsl.AssociationDefinesTargetProperty link in currentLinks)
			{
				// A null target throws here as soon as the association has a link, since target is
				// the receiver of Equals.
				if (target.Equals(link.NavigationalProperty))
				{
					// The first link whose target equals the given property is returned directly.
					return link;
				}
			}
			// Null means the association does not target this property, including when it has no
			// target at all.
			return null;
		}
		#endregion
		#region Domain model reflection

		/// <summary>
		/// Domain Class AssociationDefinesTargetProperty.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x54d08f23, 0x7f47, 0x411a, 0xbc, 0x0d, 0x8c, 0x47, 0xbc, 0x00, 0xbb, 0x45);

		/// <summary>
		/// Domain Relationship AssociationDefinesTargetProperty.Association domain role id.
		/// </summary>
		public static readonly global::System.Guid AssociationDomainRoleId = new global::System.Guid(0xa8f7c149, 0xf960, 0x4b99, 0xa2, 0xef, 0x69, 0xd9, 0x41, 0x05, 0x66, 0x03);
		
		/// <summary>
		/// Domain Relationship AssociationDefinesTargetProperty.NavigationalProperty domain role id.
		/// </summary>
		public static readonly global::System.Guid NavigationalPropertyDomainRoleId = new global::System.Guid(0x3c7eaa8d, 0x4cd3, 0x4071, 0xb0, 0x93, 0x19, 0x7a, 0xa2, 0xfa, 0x14, 0xc7);
		

		#endregion
	}
	#endregion // AssociationDefinesTargetProperty domain relationship
}
