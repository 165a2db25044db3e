/*
 * Filters the property-grid descriptors of a Property element. BaseType and Namespace are always
 * hidden, and Attributes is hidden as well when the property belongs to an Interface.
 * GetProperties routes through GetCustomProperties, which filters the base descriptors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace Telerik.Data.Dsl
{
	public class PropertyTypeDescriptor : ElementTypeDescriptor
    {
		public PropertyDescriptorCollection GetCustomProperties(Attribute[] attributes) 
        {
            // Uses base.GetProperties so that the GetProperties override, which routes back here,
            // does not recurse.
            PropertyDescriptorCollection collection = FilterProperties(base.GetProperties(attributes));
			return collection;
		}

        private PropertyDescriptorCollection FilterProperties(System.ComponentModel.PropertyDescriptorCollection propertyDescriptorCollection)
        {
            // Computed once before the loop, since the answer depends on the element and not on
            // the descriptor.
            bool isInterfaceProperty = IsTheThisPropertyPartOfInterface();

            List<PropertyDescriptor> filteredPropertyCollection = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor propertyDesriptor in propertyDescriptorCollection)
            {
                //// filter the unwanted properties
                if (!(propertyDesriptor.Name.Equals("BaseType") || propertyDesriptor.Name.Equals("Namespace")))
                    if(!isInterfaceProperty || !(propertyDesriptor.Name.Equals("Attributes")))
                    filteredPropertyCollection.Add(propertyDesriptor);
            }

            return new PropertyDescriptorCollection(filteredPropertyCollection.ToArray());
        }

        /// <summary>
        /// Returns true only when the element is a Property whose DomainType is exactly Interface.
        /// A subclass of Interface, a null DomainType or a non-Property element all give false.
        /// </summary>
        private bool IsTheThisPropertyPartOfInterface()
        {
            ModelElement modelElement = this.ModelElement;

            if (modelElement is Property)
                if (((Property)modelElement).DomainType != null)
                    if (((Property)modelElement).DomainType.GetType() == typeof(Interface))
                        return true;

            return false;
        }

		/// <summary>
		/// Create an PropertyTypeDescriptor from a ModelElement
		/// </summary>
		/// <param name="parent">Inner ICustomTypeDescriptor</param>
		/// <param name="selectedElement">Attached ModelElement</param>
		public PropertyTypeDescriptor(ICustomTypeDescriptor parent, ModelElement selectedElement)
			: base(parent, selectedElement)
		{
		}
	
		/// <summary>
		/// Create an PropertyTypeDescriptor from a ModelElement type
		/// </summary>
		/// <param name="parent">Inner ICustomTypeDescriptor</param>
		/// <param name="modelElementType">ModelElement Type</param>
		public PropertyTypeDescriptor(ICustomTypeDescriptor parent, Type modelElementType)
			: base(parent, modelElementType)
		{
		}

		/// <summary>
		/// Return our custom PropertyCollection from all attributes
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
			// Every grid request passes through the filter above.
			return GetCustomProperties(attributes);
		}
	}
}
