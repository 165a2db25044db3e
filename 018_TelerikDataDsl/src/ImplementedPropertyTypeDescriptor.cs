/*
 * Gives the property grid for an implemented property without the Namespace and Attributes rows.
 * GetProperties sends every query through GetCustomProperties, which takes the base rows and
 * filters them.
 */
namespace Telerik.Data.Dsl
{
    using System;
    using System.ComponentModel;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    
    using Telerik.Data.Dsl.Editors;
    using System.Windows;
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Helpers;
    
    public class ImplementedPropertyTypeDescriptor : ElementTypeDescriptor
    {
        
        public PropertyDescriptorCollection GetCustomProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection filteredDescriptors = this.FilterProperties(base.GetProperties(attributes));
            return filteredDescriptors;
        }
        
        /// <summary>
        /// Names are matched exactly and case-sensitively. The rows that remain keep their order
        /// and are copied into a new collection.
        /// </summary>
        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection propertyDescriptorCollection)
        {
			List<PropertyDescriptor> filteredDescriptors = new List<PropertyDescriptor>();
            
			foreach(PropertyDescriptor descriptor in propertyDescriptorCollection)
			{
                if (descriptor.Name.Equals("Namespace") || descriptor.Name.Equals("Attributes") ) 
                {
					continue;
                }
				filteredDescriptors.Add(descriptor);
			}
            
            return new PropertyDescriptorCollection(filteredDescriptors.ToArray());
        }

        public ImplementedPropertyTypeDescriptor(System.ComponentModel.ICustomTypeDescriptor parent, ModelElement selectedElement) : 
                base(parent, selectedElement)
        {
        }
        
        public ImplementedPropertyTypeDescriptor(System.ComponentModel.ICustomTypeDescriptor parent, Type modelElementType) : 
                base(parent, modelElementType)
        {
        }
		
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return this.GetCustomProperties(attributes);
        }
    }
}
