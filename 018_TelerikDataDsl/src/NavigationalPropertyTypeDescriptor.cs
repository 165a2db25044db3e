/*
 * Shapes how a NavigationalProperty appears in the property grid. GetProperties routes to
 * GetCustomProperties, which takes the base descriptors and drops seven of them by name.
 * IsPropertyDescriptorReadOnly locks Attributes always, and locks IsManaged when the OpenAccess
 * metadata says it cannot be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace Telerik.Data.Dsl
{
    public class NavigationalPropertyTypeDescriptor : ElementTypeDescriptor
    {
        public PropertyDescriptorCollection GetCustomProperties(Attribute[] attributes)
        {
            // Calls base.GetProperties rather than this.GetProperties, because the override below
            // routes back here and would otherwise recurse.
            PropertyDescriptorCollection collection = this.FilterProperties(base.GetProperties(attributes));
            return collection;
        }

        private PropertyDescriptorCollection FilterProperties(System.ComponentModel.PropertyDescriptorCollection propertyDescriptorCollection)
        {
            List<PropertyDescriptor> filteredPropertyCollection = new List<PropertyDescriptor>();
            // Names are compared exactly and case-sensitively. Any descriptor not on the list,
            // including ones added later, is kept.
            foreach (PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
            {
                //// filter the unwanted properties
                if (!(propertyDescriptor.Name.Equals("BaseType") ||
                    propertyDescriptor.Name.Equals("Type") ||
                    propertyDescriptor.Name.Equals("DefaultValue") ||
                    propertyDescriptor.Name.Equals("Identity") ||
                    propertyDescriptor.Name.Equals("Namespace") ||
                    propertyDescriptor.Name.Equals("DomainCustomAttributes")||
                    propertyDescriptor.Name.Equals("Nullable")))
                    filteredPropertyCollection.Add(propertyDescriptor);
            }

            return new PropertyDescriptorCollection(filteredPropertyCollection.ToArray());
        }

        protected override bool IsPropertyDescriptorReadOnly(ElementPropertyDescriptor propertyDescriptor)
        {
            // IsManaged readonly
            if (propertyDescriptor.Name == "IsManaged")
            {
                // The IsManaged check needs the whole chain from property to bridge. If any link
                // in it is null, IsManaged stays editable.
                NavigationalProperty navProperty = propertyDescriptor.ModelElement as NavigationalProperty;

                if (navProperty != null && navProperty.DomainClass != null && navProperty.DomainClass.DomainModel != null
                    && navProperty.DomainClass.DomainModel.Bridge != null)
                {
                    var metaNavMember = navProperty.DomainClass.DomainModel.Bridge.GetMetaMemberForNavigationalProperty(navProperty);

                    // The navigation member is looked up through the bridge and CanSetIsManaged
                    // decides. When it allows the change, control falls through to the later
                    // checks.
                    if (!Telerik.OpenAccess.Metadata.MetadataWorker.CanSetIsManaged(metaNavMember))
                        return true;
                }
            }

            // Attributes readonly
            if (propertyDescriptor.Name == "Attributes")
            {
                return true;
            }

            // Every other property reports editable here, and the base implementation is not
            // consulted.
            return false;
        }

        /// <summary>
        /// Create an NavigationalPropertyTypeDescriptor from a ModelElement
        /// </summary>
        /// <param name="parent">Inner ICustomTypeDescriptor</param>
        /// <param name="selectedElement">Attached ModelElement</param>
        public NavigationalPropertyTypeDescriptor(ICustomTypeDescriptor parent, ModelElement selectedElement)
            : base(parent, selectedElement)
        {
        }

        /// <summary>
        /// Create an NavigationalPropertyTypeDescriptor from a ModelElement type
        /// </summary>
        /// <param name="parent">Inner ICustomTypeDescriptor</param>
        /// <param name="modelElementType">ModelElement Type</param>
        public NavigationalPropertyTypeDescriptor(ICustomTypeDescriptor parent, Type modelElementType)
            : base(parent, modelElementType)
        {
        }

        /// <summary>
        /// Return our custom PropertyCollection from all attributes
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Routes the property grid's request through the filtered collection.
            return this.GetCustomProperties(attributes);
        }
    }
}
