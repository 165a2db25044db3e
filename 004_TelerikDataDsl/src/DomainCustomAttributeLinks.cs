#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region DomainCustomAttributeHasDomainCustomAttributeParameters domain class

	/// <summary>
	/// DomainCustomAttributeHasDomainCustomAttributeParameters domain class. 
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("45d8bca1-b29e-4225-bd5e-f4c8023f5b0b")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	public class DomainCustomAttributeHasDomainCustomAttributeParameters : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
	
		#region Constructor, domain class Id
	
		/// <summary>
		/// DomainCustomAttributeHasDomainCustomAttributeParameters domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x45d8bca1, 0xb29e, 0x4225, 0xbd, 0x5e, 0xf4, 0xc8, 0x02, 0x3f, 0x5b, 0x0b);
		
		/// <summary>
		/// DomainCustomAttributeHasDomainCustomAttributeParameters domain class constructor.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		public DomainCustomAttributeHasDomainCustomAttributeParameters(global::Telerik.Data.Dsl.DomainCustomAttribute source, global::Telerik.Data.Dsl.DomainCustomAttributeParameter target) : 
				base((source != null ? source.Partition : null), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId, target))
		{
		}
	
		/// <summary>
		/// DomainCustomAttributeHasDomainCustomAttributeParameters domain class constructor.
		/// </summary>
		/// <param name="store">Store where instance of this relationship is to reside.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public DomainCustomAttributeHasDomainCustomAttributeParameters(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments)
		{
		}
	
		/// <summary>
		/// DomainCustomAttributeHasDomainCustomAttributeParameters domain class constructor.
		/// </summary>
		/// <param name="store">Store where instance of this relationship is to reside.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">Optional list of property assignments for the new link.</param>
		public DomainCustomAttributeHasDomainCustomAttributeParameters(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
	
		/// <summary>
		/// DomainCustomAttributeHasDomainCustomAttributeParameters domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where instance of this relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public DomainCustomAttributeHasDomainCustomAttributeParameters(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments)
		{
		}
	
		/// <summary>
		/// DomainCustomAttributeHasDomainCustomAttributeParameters domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where instance of this relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">Optional list of property assignments for the new link.</param>
		public DomainCustomAttributeHasDomainCustomAttributeParameters(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Domain roles
		
		/// <summary>
		/// Retrieves DomainCustomAttribute domain role instance.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainCustomAttribute GetDomainCustomAttribute(global::Telerik.Data.Dsl.DomainCustomAttributeParameter element)
		{
			// Looks up the owner from the parameter's side: the role id passed is the one the
			// parameter plays, and GetLinkedElement returns the element at the far end of that
			// link. Because the target role has ZeroOne multiplicity, there is at most one owner,
			// and a parameter that has not been embedded yet yields null rather than an exception.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId) as global::Telerik.Data.Dsl.DomainCustomAttribute;
		}
		
		/// <summary>
		/// Sets DomainCustomAttribute domain role instance.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="newDomainCustomAttribute"></param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetDomainCustomAttribute(global::Telerik.Data.Dsl.DomainCustomAttributeParameter element, global::Telerik.Data.Dsl.DomainCustomAttribute newDomainCustomAttribute)
		{
			// Passes the parameter's own role id, so the framework replaces the single link the
			// parameter plays in that role. Because the relationship is embedding, moving a
			// parameter to another attribute re-parents it instead of adding a second owner.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId, newDomainCustomAttribute);
		}
		#region DomainCustomAttribute domain role
	
		/// <summary>
		/// DomainCustomAttribute domain role Id.
		/// </summary>
		public static readonly global::System.Guid DomainCustomAttributeDomainRoleId = new global::System.Guid(0xb0f8492f, 0x4e17, 0x473c, 0x84, 0x6a, 0x63, 0xc5, 0x3b, 0x2d, 0xe0, 0xd3);
	
		/// <summary>
		/// Gets or sets DomainCustomAttribute domain role instance.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.SourceRole, PropertyName="DomainCustomAttributeParameters", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttribute.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("b0f8492f-4e17-473c-846a-63c53b2de0d3")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttribute.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttribute.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainCustomAttribute DomainCustomAttribute
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast is direct rather than "as", so a role player of another type throws
				// here instead of silently returning null; only DomainCustomAttribute instances
				// can be assigned through the constructors in this class.
				return (global::Telerik.Data.Dsl.DomainCustomAttribute)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainCustomAttributeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Changing the source role player re-points this existing link to another
				// attribute, so the parameter moves with the link and no new link is created.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainCustomAttributeDomainRoleId, value);
			}
		}
	
		#endregion
		#region DomainCustomAttributeParameter domain role
	
		/// <summary>
		/// DomainCustomAttributeParameter domain role Id.
		/// </summary>
		public static readonly global::System.Guid DomainCustomAttributeParameterDomainRoleId = new global::System.Guid(0xf6222d32, 0x0460, 0x4051, 0xb6, 0x0f, 0xf9, 0x21, 0x95, 0x01, 0x0e, 0x45);
	
		/// <summary>
		/// Gets or sets DomainCustomAttributeParameter domain role instance.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.TargetRole, PropertyName="DomainCustomAttribute", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttributeParameter.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("f6222d32-0460-4051-b60f-f92195010e45")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttributeParameter.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters/DomainCustomAttributeParameter.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainCustomAttributeParameter DomainCustomAttributeParameter
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The target role player is the owned parameter; PropagatesDelete on this role
				// means deleting the owning attribute also deletes this parameter.
				return (global::Telerik.Data.Dsl.DomainCustomAttributeParameter)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainCustomAttributeParameterDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replacing the target role player keeps the link but swaps the owned parameter;
				// the parameter that was replaced is not deleted by this setter.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainCustomAttributeParameterDomainRoleId, value);
			}
		}
		#endregion
		#endregion
		#region Get/Set methods for opposite domain roles
	
		/// <summary>
		/// Retrieves collection of DomainCustomAttributeParameter domain role instances.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttributeParameter> GetDomainCustomAttributeParameters(global::Telerik.Data.Dsl.DomainCustomAttribute element)
		{
			// Returns a live collection keyed on the source role, not a snapshot: adding to it
			// creates a new embedding link, and removing from it deletes the link. It is empty,
			// never null, when the attribute owns no parameters.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttributeParameter>, global::Telerik.Data.Dsl.DomainCustomAttributeParameter>(element, global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId);
		}
	
		/// <summary>
		/// Retrieves a read-only collection of all DomainCustomAttributeHasDomainCustomAttributeParameters links for which given DomainCustomAttribute instance performs the 'DomainCustomAttribute' role.
		/// </summary>
		/// <param name="domainCustomAttributeInstance">Element playing source domain role.</param>
		/// <returns>ReadOnlyCollection of DomainCustomAttributeHasDomainCustomAttributeParameters links.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> GetLinksToDomainCustomAttributeParameters(global::Telerik.Data.Dsl.DomainCustomAttribute domainCustomAttributeInstance)
		{
			// Returns the link objects rather than the parameters, so callers can reach the link
			// itself. The collection is read-only; change the relationship through the role
			// collection or by deleting links.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters>(domainCustomAttributeInstance, global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId);
		}
	
		/// <summary>
		/// Retrieves the DomainCustomAttributeHasDomainCustomAttributeParameters link for which given DomainCustomAttributeParameter instance performs the 'DomainCustomAttributeParameter' role.
		/// </summary>
		/// <param name="domainCustomAttributeParameterInstance">Element playing target domain role.</param>
		/// <returns>DomainCustomAttributeHasDomainCustomAttributeParameters link or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters GetLinkToDomainCustomAttribute(global::Telerik.Data.Dsl.DomainCustomAttributeParameter domainCustomAttributeParameterInstance)
		{
			// The lookup goes from the parameter's side, because the ZeroOne multiplicity on the
			// target role means a parameter can have at most one owning link.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters>(domainCustomAttributeParameterInstance, global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId);
			// An unowned parameter, such as one not yet embedded or one being deleted, has no
			// link, so this returns null instead of indexing an empty list.
			if (links.Count == 0)
			{
				return null;
			}
			// Taking the first entry is enough, since the multiplicity rule leaves no second entry
			// to pick from.
			return links[0];
		}
	
		/// <summary>
		/// Retrieves a read-only collection of DomainCustomAttributeHasDomainCustomAttributeParameters links associated with given DomainCustomAttribute and DomainCustomAttributeParameter instances.
		/// </summary>
		/// <param name="source">The source element playing source domain role.</param>
		/// <param name="target">The target element playing target domain role.</param>
		/// <returns>Read-only collection of DomainCustomAttributeHasDomainCustomAttributeParameters links.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> GetLinks(global::Telerik.Data.Dsl.DomainCustomAttribute source, global::Telerik.Data.Dsl.DomainCustomAttributeParameter target)
		{
			// The filtered result is collected into a fresh list, so the read-only wrapper
			// returned below does not change when links are later added to or removed from the
			// store.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> retVal = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters>();
			// The enumeration starts from the source side, so the cost grows with the number of
			// parameters the attribute owns. A null source is passed through to the framework as
			// is.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters>(source, global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId);
			foreach (global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters link in links)
			{
				// The comparison calls Equals on target, so a null target throws on the first
				// link. If source has no links, the loop never runs, the null is never touched,
				// and an empty collection is returned.
				if (target.Equals(link.DomainCustomAttributeParameter))
				{
					retVal.Add(link);
				}
			}
			// With the ZeroOne rule on the target role, this collection normally holds zero or one
			// link.
			return retVal.AsReadOnly();
		}
	
		/// <summary>
		/// Returns a single DomainCustomAttributeHasDomainCustomAttributeParameters link associated with given DomainCustomAttribute and DomainCustomAttributeParameter instances.
		/// </summary>
		/// <param name="source">The source element playing source domain role.</param>
		/// <param name="target">The target element playing target domain role.</param>
		/// <returns>Single link or null.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters GetLink(global::Telerik.Data.Dsl.DomainCustomAttribute source, global::Telerik.Data.Dsl.DomainCustomAttributeParameter target)
		{
			// GetLink scans the same way GetLinks does but stops at the first match, returning a
			// single link or null instead of a list.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters>(source, global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId);
			foreach (global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters link in links)
			{
				// The same null rule applies here: a null target throws only when source owns at
				// least one link.
				if (target.Equals(link.DomainCustomAttributeParameter))
				{
					return link;
				}
			}
			// Reached when source owns no link to target, including when target belongs to another
			// attribute or to none.
			return null;
		}
		#endregion
	}
	#endregion
	#region DomainClassHasDomainCustomAttributes domain class

	/// <summary>
	/// DomainClassHasDomainCustomAttributes domain class. 
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("5dc62e6d-804a-4d07-9ecf-ab11c2a2ff3c")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	public class DomainClassHasDomainCustomAttributes : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
	
		#region Constructor, domain class Id
	
		/// <summary>
		/// DomainClassHasDomainCustomAttributes domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x5dc62e6d, 0x804a, 0x4d07, 0x9e, 0xcf, 0xab, 0x11, 0xc2, 0xa2, 0xff, 0x3c);
		
		/// <summary>
		/// DomainClassHasDomainCustomAttributes domain class constructor.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		public DomainClassHasDomainCustomAttributes(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.DomainCustomAttribute target) : 
				base((source != null ? source.Partition : null), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainClassDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, target))
		{
		}
	
		/// <summary>
		/// DomainClassHasDomainCustomAttributes domain class constructor.
		/// </summary>
		/// <param name="store">Store where instance of this relationship is to reside.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public DomainClassHasDomainCustomAttributes(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments)
		{
		}
	
		/// <summary>
		/// DomainClassHasDomainCustomAttributes domain class constructor.
		/// </summary>
		/// <param name="store">Store where instance of this relationship is to reside.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">Optional list of property assignments for the new link.</param>
		public DomainClassHasDomainCustomAttributes(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
	
		/// <summary>
		/// DomainClassHasDomainCustomAttributes domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where instance of this relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public DomainClassHasDomainCustomAttributes(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments)
		{
		}
	
		/// <summary>
		/// DomainClassHasDomainCustomAttributes domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where instance of this relationship is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">Optional list of property assignments for the new link.</param>
		public DomainClassHasDomainCustomAttributes(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Domain roles
		#region DomainClass domain role
	
		/// <summary>
		/// DomainClass domain role Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassDomainRoleId = new global::System.Guid(0x526829c8, 0x6f3b, 0x4015, 0xa8, 0xae, 0x86, 0x0b, 0x48, 0xf6, 0x62, 0x37);
	
		/// <summary>
		/// Gets or sets DomainClass domain role instance.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.SourceRole, PropertyName="DomainCustomAttributes", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainClass.PropertyDisplayName", PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("526829c8-6f3b-4015-a8ae-860b48f66237")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainClass.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainClass.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainClass DomainClass
		{
			// In this relationship the DomainClass is the owning source role, and copying it
			// carries its custom attributes and their links along with it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast is direct rather than "as", so a role player of another type throws
				// instead of returning null.
				return (global::Telerik.Data.Dsl.DomainClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainClassDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-points this link to another class, so the custom attribute moves with the
				// link and no new link is created.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainClassDomainRoleId, value);
			}
		}
	
		#endregion
		#region DomainCustomAttribute domain role
	
		/// <summary>
		/// DomainCustomAttribute domain role Id.
		/// </summary>
		public static readonly global::System.Guid DomainCustomAttributeDomainRoleId = new global::System.Guid(0x08e79756, 0xaaa5, 0x44b8, 0xa9, 0x17, 0x76, 0x96, 0x9e, 0x6b, 0x84, 0x90);
	
		/// <summary>
		/// Gets or sets DomainCustomAttribute domain role instance.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.TargetRole, PropertyName="DomainClass", PropertyDisplayNameKey="Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainCustomAttribute.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("08e79756-aaa5-44b8-a917-76969e6b8490")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainCustomAttribute.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes/DomainCustomAttribute.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainCustomAttribute DomainCustomAttribute
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The custom attribute is the embedded target; PropagatesDelete means deleting the
				// class deletes it too, and that cascades on to the attribute's own parameters.
				return (global::Telerik.Data.Dsl.DomainCustomAttribute)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainCustomAttributeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Swapping the target role player replaces the owned attribute on this link; the
				// attribute that was replaced is not deleted by this setter.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainCustomAttributeDomainRoleId, value);
			}
		}
	
		#endregion
		#endregion
		#region Get/Set methods for opposite domain roles
	
		/// <summary>
		/// Retrieves DomainClass domain role instance.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainClass GetDomainClass(global::Telerik.Data.Dsl.DomainCustomAttribute element)
		{
			// The role id passed is the one the attribute plays, so this returns its single owning
			// class, or null when the attribute is not embedded.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, DomainCustomAttributeDomainRoleId) as global::Telerik.Data.Dsl.DomainClass;
		}
	
		/// <summary>
		/// Sets DomainClass domain role instance.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="newDomainClass"></param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetDomainClass(global::Telerik.Data.Dsl.DomainCustomAttribute element, global::Telerik.Data.Dsl.DomainClass newDomainClass)
		{
			// Replaces the attribute's one owning link. Because the relationship is embedding,
			// assigning a new class moves the attribute instead of sharing it between two classes.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, DomainCustomAttributeDomainRoleId, newDomainClass);
		}
	
		/// <summary>
		/// Retrieves collection of DomainCustomAttribute domain role instances.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttribute> GetDomainCustomAttributes(global::Telerik.Data.Dsl.DomainClass element)
		{
			// Returns a live collection: adding an attribute to it embeds that attribute, and
			// removing one deletes its link. It is empty, never null, when the class has no custom
			// attributes.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttribute>, global::Telerik.Data.Dsl.DomainCustomAttribute>(element, global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainClassDomainRoleId);
		}
	
		/// <summary>
		/// Retrieves a read-only collection of all DomainClassHasDomainCustomAttributes links for which given DomainClass instance performs the 'DomainClass' role.
		/// </summary>
		/// <param name="domainClassInstance">Element playing source domain role.</param>
		/// <returns>ReadOnlyCollection of DomainClassHasDomainCustomAttributes links.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> GetLinksToDomainCustomAttributes(global::Telerik.Data.Dsl.DomainClass domainClassInstance)
		{
			// Returns a read-only view of the links themselves, for callers that need the link
			// objects rather than the attributes.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes>(domainClassInstance, global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainClassDomainRoleId);
		}
	
		/// <summary>
		/// Retrieves the DomainClassHasDomainCustomAttributes link for which given DomainCustomAttribute instance performs the 'DomainCustomAttribute' role.
		/// </summary>
		/// <param name="domainCustomAttributeInstance">Element playing target domain role.</param>
		/// <returns>DomainClassHasDomainCustomAttributes link or null.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes GetLinkToDomainClass(global::Telerik.Data.Dsl.DomainCustomAttribute domainCustomAttributeInstance)
		{
			// The lookup goes from the attribute's side, because the ZeroOne multiplicity allows
			// at most one owning class.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes>(domainCustomAttributeInstance, global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId);
			// An unowned attribute yields null here instead of an index error on an empty list.
			if (links.Count == 0)
			{
				return null;
			}
			// The multiplicity rule leaves at most this one link, so taking the first entry is
			// enough.
			return links[0];
		}
	
		/// <summary>
		/// Retrieves a read-only collection of DomainClassHasDomainCustomAttributes links associated with given DomainClass and DomainCustomAttribute instances.
		/// </summary>
		/// <param name="source">The source element playing source domain role.</param>
		/// <param name="target">The target element playing target domain role.</param>
		/// <returns>Read-only collection of DomainClassHasDomainCustomAttributes links.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> GetLinks(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.DomainCustomAttribute target)
		{
			// The result is a fresh snapshot, so later changes to the model do not change the
			// returned collection.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> retVal = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes>();
			// The enumeration starts from the class side, so the cost grows with the number of
			// custom attributes the class owns.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes>(source, global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainClassDomainRoleId);
			foreach (global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes link in links)
			{
				// Calling Equals on target means a null target throws, but only when source has at
				// least one link; a class with no links returns an empty collection.
				if (target.Equals(link.DomainCustomAttribute))
				{
					retVal.Add(link);
				}
			}
			// Under the ZeroOne rule on the target role, this collection normally holds zero or
			// one link.
			return retVal.AsReadOnly();
		}
	
		/// <summary>
		/// Returns a single DomainClassHasDomainCustomAttributes link associated with given DomainClass and DomainCustomAttribute instances.
		/// </summary>
		/// <param name="source">The source element playing source domain role.</param>
		/// <param name="target">The target element playing target domain role.</param>
		/// <returns>Single link or null.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011")]
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes GetLink(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.DomainCustomAttribute target)
		{
			// Same scan as GetLinks, but it returns on the first match.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes>(source, global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainClassDomainRoleId);
			foreach (global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes link in links)
			{
				// The same null rule applies: a null target throws only when source owns at least
				// one link.
				if (target.Equals(link.DomainCustomAttribute))
				{
					return link;
				}
			}
			// Reached when target is not owned by source, including when it belongs to another
			// class or to none.
			return null;
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
