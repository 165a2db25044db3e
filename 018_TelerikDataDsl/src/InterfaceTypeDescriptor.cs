/*
 * Gives the property grid for an interface element without its Type row. GetProperties sends every
 * query through GetCustomProperties, which filters the base rows.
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
    
    public class InterfaceTypeDescriptor : ElementTypeDescriptor
    {
        
        public PropertyDescriptorCollection GetCustomProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection filteredDescriptors = this.FilterProperties(base.GetProperties(attributes));
            return filteredDescriptors;
        }
        
        /// <summary>
        /// Only a row named exactly "Type" is dropped, and the other rows keep their order in a new
        /// collection.
        /// </summary>
        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection propertyDescriptorCollection)
        {
			List<PropertyDescriptor> filteredDescriptors = new List<PropertyDescriptor>();
            
			foreach(PropertyDescriptor descriptor in propertyDescriptorCollection)
			{
                if (descriptor.Name.Equals("Type")) 
                {
					continue;
                }
				filteredDescriptors.Add(descriptor);
			}
            
            return new PropertyDescriptorCollection(filteredDescriptors.ToArray());
        }

        public InterfaceTypeDescriptor(System.ComponentModel.ICustomTypeDescriptor parent, ModelElement selectedElement) : 
                base(parent, selectedElement)
        {
        }
        
        public InterfaceTypeDescriptor(System.ComponentModel.ICustomTypeDescriptor parent, Type modelElementType) : 
                base(parent, modelElementType)
        {
        }
		
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return this.GetCustomProperties(attributes);
        }
    }
}
