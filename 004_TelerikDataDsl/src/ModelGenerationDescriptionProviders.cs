/*
 * Supplies property-grid descriptors for model elements, hiding some properties by name and
 * deciding whether one property is editable. Each descriptor's GetProperties override routes to
 * GetCustomProperties, which asks the base ElementTypeDescriptor for the full collection and
 * passes it to a private FilterProperties. FilterProperties copies every descriptor except the
 * excluded names into a new collection. The comment descriptor drops "Type" and "Namespace", while
 * the class and container descriptors drop "Type" and "BaseType". The class descriptor also makes
 * IdentityMechanismMember editable or read-only by querying persistent metadata for identity
 * members, and the Association provider simply hands each element to AssociationTypeDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling;
using Telerik.OpenAccess.Metadata;
namespace Telerik.Data.Dsl
{
	/// <summary>
	/// Type description provider for the Association class.
	/// </summary>
	class AssociationDescriptionProvider : Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Creates a type descriptor for a model element.
		/// </summary>
		/// <param name="parent">Parent type descriptor.</param>
		/// <param name="element">Element to create type descriptor for.</param>
		/// <returns>Combined type descriptor for element.</returns>
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(ICustomTypeDescriptor parent, ModelElement element)
		{
			// The provider keeps no state, so each call wraps the given parent descriptor and
			// element in a new descriptor.
			return new AssociationTypeDescriptor(parent, element);
		}
	}

	/// <summary>
	/// CommentTypeDescriptor
	/// </summary>
	public class CommentTypeDescriptor : ElementTypeDescriptor
	{
		/// <summary>
		/// GetProperties
		/// </summary>
		/// <param name="attributes">Attributes</param>
		/// <returns>PropertyDescriptorCollection</returns>
		public PropertyDescriptorCollection GetCustomProperties(Attribute[] attributes)
		{
			// base.GetProperties is called on purpose: calling the overridden GetProperties here
			// would route back into this method and recurse without end.
			PropertyDescriptorCollection filteredProperties = this.FilterProperties(base.GetProperties(attributes));
			return filteredProperties;
		}

		/// <summary>
		/// Filters propertyDescriptorCollection
		/// </summary>
		/// <param name="propertyDescriptorCollection">PropertyDescriptorCollection</param>
		/// <returns>PropertyDescriptorCollection</returns>
		private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection propertyDescriptorCollection)
		{
			List<PropertyDescriptor> propertyDescriptorList = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
			{
				// Names are compared exactly and case-sensitively, so only descriptors named
				// precisely "Type" or "Namespace" are dropped. For example, an input of Name,
				// Type, Namespace, Text yields Name, Text.
				if (!propertyDescriptor.Name.Equals("Type") && !propertyDescriptor.Name.Equals("Namespace"))
					propertyDescriptorList.Add(propertyDescriptor);
			}
			// A new collection is built from the surviving descriptors in their original order,
			// and the collection returned by the base is left as it was.
			return new PropertyDescriptorCollection(propertyDescriptorList.ToArray());
		}

		/// <summary>
		/// Constructs CommentTypeDescriptor
		/// </summary>
		/// <param name="parent">parent</param>
		/// <param name="selectedElement">selectedElement</param>
		public CommentTypeDescriptor(ICustomTypeDescriptor parent, ModelElement selectedElement)
			: base(parent, selectedElement)
		{
		}

		/// <summary>
		/// Constructs CommentTypeDescriptor
		/// </summary>
		/// <param name="parent">parent</param>
		/// <param name="modelElementType">modelElementType</param>
		public CommentTypeDescriptor(ICustomTypeDescriptor parent, Type modelElementType)
			: base(parent, modelElementType)
		{
		}

		/// <summary>
		/// GetProperties
		/// </summary>
		/// <param name="attributes">Attributes</param>
		/// <returns>PropertyDescriptorCollection</returns>
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// Because of this redirection, anything that queries properties through the type
			// descriptor sees only the filtered set.
			return GetCustomProperties(attributes);
		}
	}

	/// <summary>
	/// DomainClassTypeDescriptor
	/// </summary>
	public class DomainClassTypeDescriptor : ElementTypeDescriptor
	{
		/// <summary>
		/// GetProperties
		/// </summary>
		/// <param name="attributes">Attributes</param>
		/// <returns>PropertyDescriptorCollection</returns>
		public PropertyDescriptorCollection GetCustomProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection filteredProperties = this.FilterProperties(base.GetProperties(attributes));
			return filteredProperties;
		}

		/// <summary>
		/// Filters propertyDescriptorCollection
		/// </summary>
		/// <param name="propertyDescriptorCollection">PropertyDescriptorCollection</param>
		/// <returns>PropertyDescriptorCollection</returns>
		private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection propertyDescriptorCollection)
		{
			List<PropertyDescriptor> propertyDescriptorList = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
			{
				// The filtering matches the comment descriptor, except that "BaseType" is excluded
				// instead of "Namespace".
				if (!propertyDescriptor.Name.Equals("BaseType") && !propertyDescriptor.Name.Equals("Type"))
					propertyDescriptorList.Add(propertyDescriptor);
			}
			return new PropertyDescriptorCollection(propertyDescriptorList.ToArray());
		}

		/// <summary>
		/// Routes property queries through the filtered set, in the same way as the other
		/// descriptors in this file.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetCustomProperties(attributes);
		}

		protected override bool IsPropertyDescriptorReadOnly(ElementPropertyDescriptor propertyDescriptor)
		{
			// Only IdentityMechanismMember gets custom logic; every other property keeps the
			// read-only decision made by the base class.
			if (propertyDescriptor.Name == "IdentityMechanismMember")
			{
				return IsIdentityMechanismMemberReadOnly(propertyDescriptor);
			}

			return base.IsPropertyDescriptorReadOnly(propertyDescriptor);
		}

		/// <summary>
		/// Returns false (editable) only when all four checks pass: the element is a DomainClass,
		/// the bridge finds a persistent type for it, that type has at least one identity member,
		/// and IdentityMechanism is not Existing. If any check fails, control falls through to the
		/// final true, which makes the property read-only. For example, a mapped class with two
		/// identity members is editable unless its mechanism is Existing.
		/// </summary>
		private bool IsIdentityMechanismMemberReadOnly(ElementPropertyDescriptor propertyDescriptor)
		{
			DomainClass element = propertyDescriptor.ModelElement as DomainClass;
			if (element != null)
			{
				// A null result means no persistent type is mapped for this class, which leaves
				// the property read-only.
				MetaPersistentType type = element.DomainModel.Bridge.GetPersistentTypeForClass(element);
				if (type != null)
				{
					List<MetaPrimitiveMember> members = MetadataWorker.GetIdentityMembers(type);
					// An empty list of identity members also keeps the property read-only,
					// whatever mechanism is set.
					if (members.Count > 0)
					{
						if (element.IdentityMechanism != OpenAccessIdentityMechanism.Existing)
							return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Constructs DomainClassTypeDescriptor
		/// </summary>
		/// <param name="parent">parent</param>
		/// <param name="selectedElement">selectedElement</param>
		public DomainClassTypeDescriptor(ICustomTypeDescriptor parent, ModelElement selectedElement)
			: base(parent, selectedElement)
		{
		}

		/// <summary>
		/// Constructs DomainClassTypeDescriptor
		/// </summary>
		/// <param name="parent">parent</param>
		/// <param name="modelElementType">modelElementType</param>
		public DomainClassTypeDescriptor(ICustomTypeDescriptor parent, Type modelElementType)
			: base(parent, modelElementType)
		{
		}
	}

	/// <summary>
	/// DomainContainerTypeDescriptor
	/// </summary>
	public class DomainContainerTypeDescriptor : ElementTypeDescriptor
	{
		/// <summary>
		/// GetProperties
		/// </summary>
		/// <param name="attributes">Attributes</param>
		/// <returns>PropertyDescriptorCollection</returns>
		public PropertyDescriptorCollection GetCustomProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection filteredProperties = this.FilterProperties(base.GetProperties(attributes));
			return filteredProperties;
		}

		/// <summary>
		/// Filters propertyDescriptorCollection
		/// </summary>
		/// <param name="propertyDescriptorCollection">PropertyDescriptorCollection</param>
		/// <returns>PropertyDescriptorCollection</returns>
		private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection propertyDescriptorCollection)
		{
			List<PropertyDescriptor> propertyDescriptorList = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
			{
				// The same two names as in the class descriptor are checked here in the opposite
				// order, so the result is identical.
				if (!propertyDescriptor.Name.Equals("Type") && !propertyDescriptor.Name.Equals("BaseType"))
					propertyDescriptorList.Add(propertyDescriptor);
			}
			return new PropertyDescriptorCollection(propertyDescriptorList.ToArray());
		}

		/// <summary>
		/// Constructs DomainContainerTypeDescriptor.
		/// </summary>
		/// <param name="parent">parent</param>
		/// <param name="selectedElement">selectedElement</param>
		public DomainContainerTypeDescriptor(ICustomTypeDescriptor parent, ModelElement selectedElement)
			: base(parent, selectedElement)
		{
		}

		/// <summary>
		/// Constructs DomainContainerTypeDescriptor
		/// </summary>
		/// <param name="parent">parent</param>
		/// <param name="modelElementType">modelElementType</param>
		public DomainContainerTypeDescriptor(ICustomTypeDescriptor parent, Type modelElementType)
			: base(parent, modelElementType)
		{
		}

		/// <summary>
		/// GetProperties
		/// </summary>
		/// <param name="attributes">Attributes</param>
		/// <returns>PropertyDescriptorCollection</returns>
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// Routes property queries through the filtered set, so "Type" and "BaseType" never
			// reach the property grid for this element.
			return GetCustomProperties(attributes);
		}
	}
}
