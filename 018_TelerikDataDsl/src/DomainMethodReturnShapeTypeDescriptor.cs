/*
 * Shapes the property grid for a domain method's return shape. BaseType and Type rows are removed,
 * the DomainMethodType row is always swapped for a ReadOnlyPropertyDescriptor, and while the
 * current DomainMethodType is anything other than CustomShape the Name, Namespace, AccessModifier
 * and InheritanceModifier rows are swapped too. GetProperties sends every query through
 * GetCustomProperties, which filters first and then processes the list in place.
 */
namespace Telerik.Data.Dsl
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Linq;
    
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    
    using Telerik;
    using Telerik.OpenAccess.Helpers;
    
    
    /// <summary>
    /// Hides and locks rows by descriptor name, so names that do not match leave their rows
    /// untouched.
    /// </summary>
    public class DomainMethodReturnShapeTypeDescriptor : ElementTypeDescriptor
    {        
        //Used to filter the unnecessary properties in the property browser
        private static readonly IList<string> descriptorsToFilter = new List<string>() { "BaseType", "Type" };
        
        /// <summary>
        /// The rows are copied into a mutable list because the processing step removes and adds
        /// descriptors. A new collection is then built from the result.
        /// </summary>
        public PropertyDescriptorCollection GetCustomProperties(Attribute[] attributes)
        {
            IList<PropertyDescriptor> filteredDescriptors = FilterProperties(base.GetProperties(attributes));
            ProcessDescriptors(filteredDescriptors, this.ModelElement);
            
            return new PropertyDescriptorCollection(filteredDescriptors.ToArray());
        }

        private static IList<PropertyDescriptor> FilterProperties(PropertyDescriptorCollection propertyDescriptorCollection)
        {
            List<PropertyDescriptor> filteredDescriptors = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor descriptor in propertyDescriptorCollection)
            {
                if (!ShouldFilter(descriptor))
                {
                    filteredDescriptors.Add(descriptor);
                }
            }

            return filteredDescriptors;
        }

        private static bool ShouldFilter(PropertyDescriptor descriptor)
        {
            return descriptorsToFilter.Contains(descriptor.Name);
        }

        /// <summary>
        /// This method gets executed only when our custom properties are being queried
        /// from the shape.
        /// </summary>
        /// <param name="descriptors">This is the list of descriptors we can make modifications to.</param>
        /// <param name="element">This is the base model element of the shape.</param>
        private static void ProcessDescriptors(IList<PropertyDescriptor> descriptors, ModelElement element)
        {
            // This runs before ShouldMarkAsReadonly, so the DomainMethodType value is read through
            // whatever descriptor is in the list by then, which is the ReadOnlyPropertyDescriptor.
            MarkDescriptorAsReadonly(descriptors, "DomainMethodType");

            if (ShouldMarkAsReadonly(descriptors, element))
            {
                 MarkDescriptorAsReadonly(descriptors, "Name");
                 MarkDescriptorAsReadonly(descriptors, "Namespace");
                 MarkDescriptorAsReadonly(descriptors, "AccessModifier");
                 MarkDescriptorAsReadonly(descriptors, "InheritanceModifier");
            }
        }

        /// <summary>
        /// Only the first descriptor with the exact, case-sensitive name is replaced. A missing
        /// name or a descriptor that is already read-only is left alone. The replacement is
        /// appended, so it moves to the end of the list.
        /// </summary>
        private static void MarkDescriptorAsReadonly(IList<PropertyDescriptor> descriptors, string name)
        {
            PropertyDescriptor currentDescriptor =
                descriptors.FirstOrDefault(x => string.Equals(x.Name, name));
            if (currentDescriptor == null || currentDescriptor.IsReadOnly)
            {
                return;
            }

            ReadOnlyPropertyDescriptor newDescriptor = new ReadOnlyPropertyDescriptor(currentDescriptor);
            descriptors.Remove(currentDescriptor);
            descriptors.Add(newDescriptor);
        }

        /// <summary>
        /// No DomainMethodType row means nothing is locked. Otherwise the value is read from the
        /// element, with DomainFunctionType.Void passed as the fallback. For example, Void gives
        /// true and locks the four rows, while CustomShape gives false and leaves them editable.
        /// </summary>
        private static bool ShouldMarkAsReadonly(IList<PropertyDescriptor> descriptors, ModelElement element)
        {
            var descriptorType =
                descriptors.FirstOrDefault(x => string.Equals(x.Name, "DomainMethodType"));
            if (descriptorType == null)
            {
                return false;
            }

            DomainFunctionType currentType = EnumerationHelper.GetEnumValue<DomainFunctionType>(descriptorType.GetValue(element), DomainFunctionType.Void);
            return currentType != DomainFunctionType.CustomShape;
        }

        public DomainMethodReturnShapeTypeDescriptor(System.ComponentModel.ICustomTypeDescriptor parent, ModelElement selectedElement) : base(parent, selectedElement)
        {
        }
        
        public DomainMethodReturnShapeTypeDescriptor(System.ComponentModel.ICustomTypeDescriptor parent, Type modelElementType) : base(parent, modelElementType)
        {
        }
        
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return this.GetCustomProperties(attributes);
        }
    }
}
