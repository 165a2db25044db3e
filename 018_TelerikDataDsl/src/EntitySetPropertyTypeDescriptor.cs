/*
 * Gives the property grid for an entity set property. The Type and Namespace rows are removed, and
 * the AccessModifier and InheritanceModifier rows are reported as read-only. GetProperties sends
 * every query through GetCustomProperties, which filters the rows the base descriptor produces.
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
    
    public class EntitySetPropertyTypeDescriptor : ElementTypeDescriptor
    {
        
        public PropertyDescriptorCollection GetCustomProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection filteredDescriptors = this.FilterProperties(base.GetProperties(attributes));
            return filteredDescriptors;
        }
        
        /// <summary>
        /// Names are matched exactly and case-sensitively, and the rows that remain keep their
        /// order in a new collection.
        /// </summary>
        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection propertyDescriptorCollection)
        {
			List<PropertyDescriptor> filteredDescriptors = new List<PropertyDescriptor>();
            
			foreach(PropertyDescriptor descriptor in propertyDescriptorCollection)
			{
                if (descriptor.Name.Equals("Type") || descriptor.Name.Equals("Namespace"))
                {
					continue;
                }
                
				filteredDescriptors.Add(descriptor);
			}
            
            return new PropertyDescriptorCollection(filteredDescriptors.ToArray());
        }

        /// <summary>
        /// Decides by name alone; every other row follows the base read-only rule.
        /// </summary>
        protected override bool IsPropertyDescriptorReadOnly(ElementPropertyDescriptor propertyDescriptor)
        {
            //NOTE: Not editable by default -  Access Modifier, InheritanceModifier
           if (propertyDescriptor.Name == "AccessModifier" 
              || propertyDescriptor.Name == "InheritanceModifier")
            {
                return true;
            }

            return base.IsPropertyDescriptorReadOnly(propertyDescriptor);
        }

        public EntitySetPropertyTypeDescriptor(System.ComponentModel.ICustomTypeDescriptor parent, ModelElement selectedElement) : 
                base(parent, selectedElement)
        {
        }
        
        public EntitySetPropertyTypeDescriptor(System.ComponentModel.ICustomTypeDescriptor parent, Type modelElementType) 
                : 
                base(parent, modelElementType)
        {
        }
		
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return this.GetCustomProperties(attributes);
        }
    }
}
