using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

#pragma warning disable 1591

#region Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes

namespace Telerik.Data.Dsl
{
	#region PropertyBaseHasDomainCustomAttributes domain relationship class
	
	/// <summary>
	/// This is an embedding relationship: PropertyBase owns its DomainCustomAttribute elements. The
	/// Guid in DomainObjectId and the DomainClassId field must stay identical.
	/// </summary>
	[DomainObjectId("faf188a7-a01b-4238-a9df-9041325bed2d")]
	[DescriptionResource("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[DomainRelationship(IsEmbedding = true)]
	public class PropertyBaseHasDomainCustomAttributes : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors and domain class factory methods
		
		/// <summary>
		/// DomainClass id for PropertyBaseHasDomainCustomAttributes is {faf188a7-a01b-4238-a9df-9041325bed2d}.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xfaf188a7, 0xa01b, 0x4238, 0xa9, 0xdf, 0x90, 0x41, 0x32, 0x5b, 0xed, 0x2d);
		
		/// <summary>
		/// Constructor for PropertyBaseHasDomainCustomAttributes.
		/// </summary>
		/// <param name="store">Store where the relationship instance should be created.</param>
		/// <param name="roleAssignments">Assignments to domain roles played by the relationship instance.</param>
		public PropertyBaseHasDomainCustomAttributes(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor for PropertyBaseHasDomainCustomAttributes.
		/// </summary>
		/// <param name="store">Store where the relationship instance should be created.</param>
		/// <param name="roleAssignments">Assignments to domain roles played by the relationship instance.</param>
		/// <param name="propertyAssignments">Assignments to domain properties of the relationship instance.</param>
		public PropertyBaseHasDomainCustomAttributes(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor for PropertyBaseHasDomainCustomAttributes.
		/// </summary>
		/// <param name="partition">Partition where this relationship instance should be created.</param>
		/// <param name="roleAssignments">Assignments to domain roles played by the relationship instance.</param>
		public PropertyBaseHasDomainCustomAttributes(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor for PropertyBaseHasDomainCustomAttributes.
		/// </summary>
		/// <param name="partition">Partition where this relationship instance should be created.</param>
		/// <param name="roleAssignments">Assignments to domain roles played by the relationship instance.</param>
		/// <param name="propertyAssignments">Assignments to domain properties of the relationship instance.</param>
		public PropertyBaseHasDomainCustomAttributes(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Creates a link between a PropertyBase and a DomainCustomAttribute.
		/// </summary>
		/// <param name="source">PropertyBase instance to be used as the source of the new link.</param>
		/// <param name="target">DomainCustomAttribute instance to be used as the target of the new link. The target will be added at the end of the DomainCustomAttributes collection.</param>
		public PropertyBaseHasDomainCustomAttributes(global::Telerik.Data.Dsl.PropertyBase source, global::Telerik.Data.Dsl.DomainCustomAttribute target) : 
				base(source != null ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, target) }, null)
		{
		}
		
		#endregion
		
		#region Properties, including role properties for role-player semantics
		
		#region DomainCustomAttributes domain role
		
		/// <summary>
		/// DomainRole id for the role played by PropertyBase instances in PropertyBaseHasDomainCustomAttributes instances.
		/// </summary>
		public static readonly global::System.Guid PropertyBaseDomainRoleId = new global::System.Guid(0x59a8434a, 0x544a, 0x40fe, 0x8a, 0x27, 0xd1, 0x9f, 0x30, 0x0e, 0xd2, 0x5f);
		
		#endregion
		
		#region DomainCustomAttribute domain role
		
		/// <summary>
		/// DomainRole id for the role played by DomainCustomAttribute instances in PropertyBaseHasDomainCustomAttributes instances.
		/// </summary>
		public static readonly global::System.Guid DomainCustomAttributeDomainRoleId = new global::System.Guid(0xaa4c7a6b, 0xdc33, 0x4430, 0x86, 0xe5, 0xe4, 0x7b, 0xb0, 0xc3, 0x05, 0x88);
		
		#endregion
		
		#region PropertyBase role accessors
		
		/// <summary>
		/// The source side is ZeroMany, so a PropertyBase may hold any number of attributes,
		/// including none. Copying a PropertyBase also copies these links and the attributes they
		/// point to. PropertyName sets "DomainCustomAttributes" as the collection name seen from
		/// PropertyBase.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/PropertyBase.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/PropertyBase.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="DomainCustomAttributes", PropertyDisplayNameKey="Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/PropertyBase.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer, Multiplicity=Multiplicity.ZeroMany)]
		[DomainObjectId("59a8434a-544a-40fe-8a27-d19f300ed25f")]
		public virtual global::Telerik.Data.Dsl.PropertyBase PropertyBase
		{
			[DebuggerStepThrough]
			get
			{
				// This is a direct cast, so a role player of another type throws
				// InvalidCastException. GetPropertyBase uses "as" and yields null in that case.
				return (global::Telerik.Data.Dsl.PropertyBase)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, PropertyBaseDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning a role player re-points this existing link. Like any change to the
				// store, it has to run inside a store transaction.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, PropertyBaseDomainRoleId, value);
			}
		}
		
		#endregion
		
		#region PropertyBase link accessor
		
		/// <summary>
		/// Get the PropertyBase that embeds the given DomainCustomAttribute.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.PropertyBase GetPropertyBase(global::Telerik.Data.Dsl.DomainCustomAttribute element)
		{
			// The lookup starts from the attribute's side of the link. It returns null when the
			// attribute has no owner yet or when the owner is not a PropertyBase.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, DomainCustomAttributeDomainRoleId) as global::Telerik.Data.Dsl.PropertyBase;
		}
		
		/// <summary>
		/// Set the PropertyBase that embeds the given DomainCustomAttribute.
		/// </summary>
		[DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static void SetPropertyBase(global::Telerik.Data.Dsl.DomainCustomAttribute element, global::Telerik.Data.Dsl.PropertyBase newPropertyBase)
		{
			// This replaces the attribute's owner and does not add a second one; the multiplicity
			// of One keeps a single PropertyBase per attribute.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, DomainCustomAttributeDomainRoleId, newPropertyBase);
		}
		
		#endregion
		
		#region DomainCustomAttribute role accessors
		
		/// <summary>
		/// The target side has a multiplicity of One, so every DomainCustomAttribute hangs under
		/// exactly one PropertyBase. PropagatesDelete removes the attribute together with its link.
		/// Copying an attribute on its own does not copy its owner.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/DomainCustomAttribute.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/DomainCustomAttribute.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="PropertyBase", PropertyDisplayNameKey="Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/DomainCustomAttribute.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.One, PropagatesDelete=true)]
		[DomainObjectId("aa4c7a6b-dc33-4430-86e5-e47bb0c30588")]
		public virtual global::Telerik.Data.Dsl.DomainCustomAttribute DomainCustomAttribute
		{
			[DebuggerStepThrough]
			get
			{
				// This is a direct cast, like the source accessor; a mismatched role player throws
				// instead of returning null.
				return (global::Telerik.Data.Dsl.DomainCustomAttribute)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DomainCustomAttributeDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Re-pointing the target moves this link to another attribute. The old attribute
				// is then left without an owner, which its multiplicity of One does not allow.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DomainCustomAttributeDomainRoleId, value);
			}
		}
		
		#endregion
		
		#endregion
		
		#region GetLinkedElements accessor

		/// <summary>
		/// Returns a collection of DomainCustomAttribute instances related by instances of PropertyBaseHasDomainCustomAttributes to a PropertyBase instance.
		/// </summary>
		/// <param name="element">PropertyBase instance that plays roles related to the DomainCustomAttribute instances to be retrieved.</param>
		/// <returns>List of related DomainCustomAttribute instances or an empty collection if no instances of that type are related to the given element.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttribute> GetDomainCustomAttributes(global::Telerik.Data.Dsl.PropertyBase element)
		{
			// The returned collection is a live view. Adding to it or removing from it creates or
			// deletes links in the store, so it has to be changed inside a transaction.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainCustomAttribute>, global::Telerik.Data.Dsl.DomainCustomAttribute>(element, global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId);
		}
		
		[DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> GetLinksToDomainCustomAttributes(global::Telerik.Data.Dsl.PropertyBase propertyBaseInstance)
		{
			// This returns a read-only list of the link objects themselves, in the source's order.
			// Use it when the link, not the attribute, is needed.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes>(propertyBaseInstance, PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId);
		}
		
		[DebuggerStepThrough]
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes GetLinkToPropertyBase(global::Telerik.Data.Dsl.DomainCustomAttribute domainCustomAttributeInstance)
		{
			// The target multiplicity of One means this list holds at most one link in a
			// consistent store.
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes>(domainCustomAttributeInstance, PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId);
			// An attribute that has not yet been attached to a PropertyBase has no link, which is
			// why an empty list is possible.
			if (links.Count == 0)
			{
				return null;
			}
			// Only the first link is returned; an attribute that is not embedded yields null
			// instead of an exception.
			return links[0];
		}

		#endregion
		
		#region GetLinks and GetLink accessors
		
		/// <summary>
		/// Returns a collection of instances of PropertyBaseHasDomainCustomAttributes relationship, where given PropertyBase plays the source role and given DomainCustomAttribute plays the target role.
		/// </summary>
		/// <param name="source">PropertyBase instance that plays the role of the source of the relationship.</param>
		/// <param name="target">DomainCustomAttribute instance that plays the role of the target of the relationships.</param>
		/// <returns>List of instances of PropertyBaseHasDomainCustomAttributes representing the relationship or empty list if no relationships found that fulfill given constraints.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> GetLinks(global::Telerik.Data.Dsl.PropertyBase source, global::Telerik.Data.Dsl.DomainCustomAttribute target)
		{
			// Because the target multiplicity is One, a consistent store gives at most one element
			// for any source and target pair.
			global::System.Collections.Generic.List<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> filteredResult = new global::System.Collections.Generic.List<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes>();
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes>(source, PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId);
			// The links are enumerated from the source side, so the cost grows with the number of
			// attributes on the source.
			foreach (PropertyBaseHasDomainCustomAttributes link in links)
			{
				// This compares against every link, so a null target throws as soon as the source
				// has at least one link. With no links, a null target simply gives an empty
				// result.
				if (target.Equals(link.DomainCustomAttribute))
				{
					filteredResult.Add(link);
				}
			}
			// The caller gets a read-only wrapper over a new list, so later link changes do not
			// show up in it.
			return filteredResult.AsReadOnly();
		}
		
		/// <summary>
		/// Returns PropertyBaseHasDomainCustomAttributes relationship instance, where given PropertyBase plays the source role and given DomainCustomAttribute plays the target role.
		/// </summary>
		/// <param name="source">PropertyBase instance that plays the role of the source of the relationship.</param>
		/// <param name="target">DomainCustomAttribute instance that plays the role of the target of the relationships.</param>
		/// <returns>Instance of PropertyBaseHasDomainCustomAttributes representing the relationship or null if relationship that fulfills given constraints is not found.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011")]
		[DebuggerStepThrough]
		public static global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes GetLink(global::Telerik.Data.Dsl.PropertyBase source, global::Telerik.Data.Dsl.DomainCustomAttribute target)
		{
			global::System.Collections.Generic.IList<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes>(source, PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId);
			foreach (PropertyBaseHasDomainCustomAttributes link in links)
			{
				// The search stops at the first match. With target multiplicity One there cannot
				// be a second match to miss.
				if (target.Equals(link.DomainCustomAttribute))
				{
					return link;
				}
			}
			// null means the two elements are not linked directly, even if both exist in the
			// store.
			return null;
		}

		#endregion
	}

	#endregion

}
#endregion

#pragma warning restore 1591

#region Telerik.Data.Dsl.EntityDiagramsHelpKeywordHelperBase class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// GetHelpKeyword method supplies context-sensitive help keywords for domain model elements.
	/// </summary>
	public abstract class EntityDiagramsHelpKeywordHelperBase
	{
		/// <summary>
		/// This stays null until the first lookup or the first read of HelpKeywords. Keys are
		/// either a type's full name or "FullName/MemberName".
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, string> helpKeywords;
		/// <summary>
		/// Instantiates EntityDiagramsHelpKeywordHelperBase.
		/// </summary>
		protected EntityDiagramsHelpKeywordHelperBase()
		{
		}
		/// <summary>
		/// Populates the help keywords table.
		/// </summary>
		protected virtual void Initialize()
		{
			// Initialize assigns a new, empty table and drops any entries already present. An
			// override that fills HelpKeywords must therefore call base.Initialize first; calling
			// it afterwards discards the entries just added.
			helpKeywords = new global::System.Collections.Generic.Dictionary<string, string>(0);
		}
		/// <summary>
		/// Keywords help table.
		/// </summary>
		protected global::System.Collections.Generic.IDictionary<string, string> HelpKeywords
		{
			get
			{
				// The table is created here without calling Initialize. If a derived class reads
				// HelpKeywords before any lookup, the field is no longer null, so the lookup
				// methods skip Initialize and see only what was added through this property.
				if(helpKeywords == null)
				{
					helpKeywords = new global::System.Collections.Generic.Dictionary<string, string>(10);
				}
				// The live dictionary is returned, not a copy, so derived classes add their
				// keyword entries through it.
				return helpKeywords;
			}
		}
		/// <summary>
		/// Gets the help keyword for the model element based on the type of the element.
		/// </summary>
		/// <param name="modelElement">ModelElement instance.</param>
		/// <returns>Help keyword. If no help keyword is found returns an empty string.</returns>
		public virtual string GetHelpKeyword(global::Microsoft.VisualStudio.Modeling.ModelElement modelElement)
		{
			// The argument is checked before Initialize, so a null argument throws without
			// populating the table.
			if (modelElement == null)
			{
				throw (new global::System.ArgumentNullException("modelElement"));
			}
			// Initialize runs only while the field is still null. It normally runs once per
			// instance, on the first lookup through any of the three methods.
			if (helpKeywords == null)
			{
				Initialize();
			}
			string helpKeyword;
			// The key is the runtime type's full name, so an entry registered for a base domain
			// class does not match an instance of a derived class. A missing key gives
			// string.Empty, never null.
			return helpKeywords.TryGetValue(modelElement.GetType().FullName, out helpKeyword) ? helpKeyword : string.Empty;
		}
		
		/// <summary>
		/// Gets the help keyword for the domain relationship's role specified.
		/// </summary>
		/// <param name="domainRole">DomainRoleInfo instance.</param>
		/// <returns>Help keyword. If no help keyword is found returns an empty string.</returns>
		public virtual string GetDomainRoleHelpKeyword(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo domainRole)
		{
			if (domainRole == null)
			{
				throw (new global::System.ArgumentNullException("domainRole"));
			}
			if (helpKeywords == null)
			{
				Initialize();
			}
			string helpKeyword;
			// The key joins the relationship's implementation class name and the role name with a
			// slash, for example
			// "Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/PropertyBase". Entries must
			// use exactly that form.
			return helpKeywords.TryGetValue(domainRole.DomainRelationship.ImplementationClass.FullName + "/" + domainRole.Name, out helpKeyword) ? helpKeyword : string.Empty;
		}
		
		/// <summary>
		/// Gets the help keyword for the domain class properties of the class specified.
		/// </summary>
		/// <param name="domainProperty">DomainPropertyInfo instance.</param>
		/// <returns>Help keyword. If no help keyword is found returns an empty string.</returns>
		public virtual string GetDomainPropertyHelpKeyword(global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo domainProperty)
		{
			if (domainProperty == null)
			{
				throw (new global::System.ArgumentNullException("domainProperty"));
			}
			if (helpKeywords == null)
			{
				Initialize();
			}
			string helpKeyword;
			// The key joins the full name of the property info's DomainClass implementation class
			// and the property name with a slash, for example "Telerik.Data.Dsl.Property/Name". An
			// entry keyed by some other class name will not match.
			return helpKeywords.TryGetValue(domainProperty.DomainClass.ImplementationClass.FullName + "/" + domainProperty.Name, out helpKeyword) ? helpKeyword : string.Empty;
		}
	}
	
	#region EntityDiagramsHelpKeywordHelper

	/// <summary>
	/// DomainModel HelpKeywordHelper.
	/// This HelpKeywordHelper implementation returns help keyword associated with a model element, domain relationship role or domain property.
	/// </summary>
	public class EntityDiagramsHelpKeywordHelper : EntityDiagramsHelpKeywordHelperBase
	{
			
		/// <summary>
		/// Returns an empty HelpKeywordHelper implementation.
		/// </summary>
		protected EntityDiagramsHelpKeywordHelper() : base() {}

		/// <summary>
		/// Singleton property to retrieve a thread safe single instance.
		/// </summary>
		/// <value>An instance of HelpKeyword domain model help keyword helper implementation.</value>
		public static EntityDiagramsHelpKeywordHelper Instance
		{
			get
			{
				return null;
			}
		}
	}
	#endregion
}
#endregion




#region DomainModelBaseTypeDescriptionProvider class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// TypeDescriptionProvider for the DomainModelBase type.
	/// Purpose: To provide the customized type descriptor for the type that corresponds to this type description provider.
	/// </summary>
	internal abstract class DomainModelBaseTypeDescriptionProviderBase : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Creates a new type descriptor.
		/// </summary>
		/// <param name="parent">The parent type descriptor. This can be null.</param>
		/// <param name="element">The ModelElement instance that belongs to the type this type description provider corresponds to. This can be a proxy of an element as well (ei a Store element).</param>
		/// <returns>The new type descriptor.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// A new descriptor is built on every call, so no descriptor state is shared between
			// elements. The parent descriptor may be null and is passed on unchanged.
			return new DomainModelBaseTypeDescriptor(parent, element);
		}
		
	}
	
	/// <summary>
	/// Do not change this class!\n THIS CODE IS REPLACED EVERY TIME YOU RUN THE CODE GENERATOR!!!!
	/// </summary>
	internal sealed class DomainModelBaseTypeDescriptionProvider : DomainModelBaseTypeDescriptionProviderBase
	{
	}
}

#endregion   //DomainModelBaseTypeDescriptionProvider

#region DomainClassTypeDescriptionProvider class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// TypeDescriptionProvider for the DomainClass type.
	/// Purpose: To provide the customized type descriptor for the type that corresponds to this type description provider.
	/// </summary>
	internal abstract class DomainClassTypeDescriptionProviderBase : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Creates a new type descriptor.
		/// </summary>
		/// <param name="parent">The parent type descriptor. This can be null.</param>
		/// <param name="element">The ModelElement instance that belongs to the type this type description provider corresponds to. This can be a proxy of an element as well (ei a Store element).</param>
		/// <returns>The new type descriptor.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// As above, each call builds a separate DomainClassTypeDescriptor for the given
			// element; the parent may be null.
			return new DomainClassTypeDescriptor(parent, element);
		}
		
	}
	
	/// <summary>
	/// Do not change this class!\n THIS CODE IS REPLACED EVERY TIME YOU RUN THE CODE GENERATOR!!!!
	/// </summary>
	internal sealed class DomainClassTypeDescriptionProvider : DomainClassTypeDescriptionProviderBase
	{
	}
}

#endregion   //DomainClassTypeDescriptionProvider

#region PropertyTypeDescriptionProvider class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// TypeDescriptionProvider for the Property type.
	/// Purpose: To provide the customized type descriptor for the type that corresponds to this type description provider.
	/// </summary>
	internal abstract class PropertyTypeDescriptionProviderBase : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Creates a new type descriptor.
		/// </summary>
		/// <param name="parent">The parent type descriptor. This can be null.</param>
		/// <param name="element">The ModelElement instance that belongs to the type this type description provider corresponds to. This can be a proxy of an element as well (ei a Store element).</param>
		/// <returns>The new type descriptor.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Each call builds its own PropertyTypeDescriptor; the element may also be a proxy
			// rather than a concrete instance.
			return new PropertyTypeDescriptor(parent, element);
		}
		
	}
	
	/// <summary>
	/// Do not change this class!\n THIS CODE IS REPLACED EVERY TIME YOU RUN THE CODE GENERATOR!!!!
	/// </summary>
	internal sealed class PropertyTypeDescriptionProvider : PropertyTypeDescriptionProviderBase
	{
	}
}

#endregion   //PropertyTypeDescriptionProvider

#region CommentTypeDescriptionProvider class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// TypeDescriptionProvider for the Comment type.
	/// Purpose: To provide the customized type descriptor for the type that corresponds to this type description provider.
	/// </summary>
	internal abstract class CommentTypeDescriptionProviderBase : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Creates a new type descriptor.
		/// </summary>
		/// <param name="parent">The parent type descriptor. This can be null.</param>
		/// <param name="element">The ModelElement instance that belongs to the type this type description provider corresponds to. This can be a proxy of an element as well (ei a Store element).</param>
		/// <returns>The new type descriptor.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return new CommentTypeDescriptor(parent, element);
		}
		
	}
	
	/// <summary>
	/// Do not change this class!\n THIS CODE IS REPLACED EVERY TIME YOU RUN THE CODE GENERATOR!!!!
	/// </summary>
	internal sealed class CommentTypeDescriptionProvider : CommentTypeDescriptionProviderBase
	{
	}
}

#endregion   //CommentTypeDescriptionProvider

#region InterfaceTypeDescriptionProvider class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// TypeDescriptionProvider for the Interface type.
	/// Purpose: To provide the customized type descriptor for the type that corresponds to this type description provider.
	/// </summary>
	internal abstract class InterfaceTypeDescriptionProviderBase : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Creates a new type descriptor.
		/// </summary>
		/// <param name="parent">The parent type descriptor. This can be null.</param>
		/// <param name="element">The ModelElement instance that belongs to the type this type description provider corresponds to. This can be a proxy of an element as well (ei a Store element).</param>
		/// <returns>The new type descriptor.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return new InterfaceTypeDescriptor(parent, element);
		}
		
	}
	
	/// <summary>
	/// Do not change this class!\n THIS CODE IS REPLACED EVERY TIME YOU RUN THE CODE GENERATOR!!!!
	/// </summary>
	internal sealed class InterfaceTypeDescriptionProvider : InterfaceTypeDescriptionProviderBase
	{
	}
}

#endregion   //InterfaceTypeDescriptionProvider

#region DomainContainerTypeDescriptionProvider class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// TypeDescriptionProvider for the DomainContainer type.
	/// Purpose: To provide the customized type descriptor for the type that corresponds to this type description provider.
	/// </summary>
	internal abstract class DomainContainerTypeDescriptionProviderBase : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Creates a new type descriptor.
		/// </summary>
		/// <param name="parent">The parent type descriptor. This can be null.</param>
		/// <param name="element">The ModelElement instance that belongs to the type this type description provider corresponds to. This can be a proxy of an element as well (ei a Store element).</param>
		/// <returns>The new type descriptor.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return new DomainContainerTypeDescriptor(parent, element);
		}
		
	}
	
	/// <summary>
	/// Do not change this class!\n THIS CODE IS REPLACED EVERY TIME YOU RUN THE CODE GENERATOR!!!!
	/// </summary>
	internal sealed class DomainContainerTypeDescriptionProvider : DomainContainerTypeDescriptionProviderBase
	{
	}
}

#endregion   //DomainContainerTypeDescriptionProvider

#region EntitySetPropertyTypeDescriptionProvider class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// TypeDescriptionProvider for the EntitySetProperty type.
	/// Purpose: To provide the customized type descriptor for the type that corresponds to this type description provider.
	/// </summary>
	internal abstract class EntitySetPropertyTypeDescriptionProviderBase : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Creates a new type descriptor.
		/// </summary>
		/// <param name="parent">The parent type descriptor. This can be null.</param>
		/// <param name="element">The ModelElement instance that belongs to the type this type description provider corresponds to. This can be a proxy of an element as well (ei a Store element).</param>
		/// <returns>The new type descriptor.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return new EntitySetPropertyTypeDescriptor(parent, element);
		}
		
	}
	
	/// <summary>
	/// Do not change this class!\n THIS CODE IS REPLACED EVERY TIME YOU RUN THE CODE GENERATOR!!!!
	/// </summary>
	internal sealed class EntitySetPropertyTypeDescriptionProvider : EntitySetPropertyTypeDescriptionProviderBase
	{
	}
}

#endregion   //EntitySetPropertyTypeDescriptionProvider

#region ImplementedPropertyTypeDescriptionProvider class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// TypeDescriptionProvider for the ImplementedProperty type.
	/// Purpose: To provide the customized type descriptor for the type that corresponds to this type description provider.
	/// </summary>
	internal abstract class ImplementedPropertyTypeDescriptionProviderBase : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Creates a new type descriptor.
		/// </summary>
		/// <param name="parent">The parent type descriptor. This can be null.</param>
		/// <param name="element">The ModelElement instance that belongs to the type this type description provider corresponds to. This can be a proxy of an element as well (ei a Store element).</param>
		/// <returns>The new type descriptor.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return new ImplementedPropertyTypeDescriptor(parent, element);
		}
		
	}
	
	/// <summary>
	/// Do not change this class!\n THIS CODE IS REPLACED EVERY TIME YOU RUN THE CODE GENERATOR!!!!
	/// </summary>
	internal sealed class ImplementedPropertyTypeDescriptionProvider : ImplementedPropertyTypeDescriptionProviderBase
	{
	}
}

#endregion   //ImplementedPropertyTypeDescriptionProvider

#region NavigationalPropertyTypeDescriptionProvider class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// TypeDescriptionProvider for the NavigationalProperty type.
	/// Purpose: To provide the customized type descriptor for the type that corresponds to this type description provider.
	/// </summary>
	internal abstract class NavigationalPropertyTypeDescriptionProviderBase : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Creates a new type descriptor.
		/// </summary>
		/// <param name="parent">The parent type descriptor. This can be null.</param>
		/// <param name="element">The ModelElement instance that belongs to the type this type description provider corresponds to. This can be a proxy of an element as well (ei a Store element).</param>
		/// <returns>The new type descriptor.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return new NavigationalPropertyTypeDescriptor(parent, element);
		}
		
	}
	
	/// <summary>
	/// Do not change this class!\n THIS CODE IS REPLACED EVERY TIME YOU RUN THE CODE GENERATOR!!!!
	/// </summary>
	internal sealed class NavigationalPropertyTypeDescriptionProvider : NavigationalPropertyTypeDescriptionProviderBase
	{
	}
}

#endregion   //NavigationalPropertyTypeDescriptionProvider

#region DomainMethodReturnShapeTypeDescriptionProvider class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// TypeDescriptionProvider for the DomainMethodReturnShape type.
	/// Purpose: To provide the customized type descriptor for the type that corresponds to this type description provider.
	/// </summary>
	internal abstract class DomainMethodReturnShapeTypeDescriptionProviderBase : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Creates a new type descriptor.
		/// </summary>
		/// <param name="parent">The parent type descriptor. This can be null.</param>
		/// <param name="element">The ModelElement instance that belongs to the type this type description provider corresponds to. This can be a proxy of an element as well (ei a Store element).</param>
		/// <returns>The new type descriptor.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return new DomainMethodReturnShapeTypeDescriptor(parent, element);
		}
		
	}
	
	/// <summary>
	/// Do not change this class!\n THIS CODE IS REPLACED EVERY TIME YOU RUN THE CODE GENERATOR!!!!
	/// </summary>
	internal sealed class DomainMethodReturnShapeTypeDescriptionProvider : DomainMethodReturnShapeTypeDescriptionProviderBase
	{
	}
}

#endregion   //DomainMethodReturnShapeTypeDescriptionProvider

#region DomainModelSerializer class

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// All serialization behavior comes from DomainModelSerializerBase; members added here extend
	/// or override it.
	/// </summary>
	public class DomainModelSerializer : DomainModelSerializerBase
	{
	}
}

#endregion   //DomainModelSerializer
