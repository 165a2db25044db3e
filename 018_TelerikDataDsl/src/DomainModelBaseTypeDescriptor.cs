/*
 * Builds the property grid for a domain model and adds one "Model Settings" row that opens a modal
 * settings editor. DomainModelBaseTypeDescriptor removes four standard rows and appends a
 * ModelSettingsPropertyDescriptor built with a static attribute array. That attribute array links
 * the row to ModelSettingsTypeConverter and DomainModelSettingsEditor. The converter's
 * GetModelFromContext finds the DomainModel from the grid context, whether a model or a diagram is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

using Telerik.OpenAccess.Metadata;
using Telerik.Data.Dsl.Editors;

namespace Telerik.Data.Dsl
{
    internal class ModelSettingsTypeConverter : TypeConverter
    {
        /// <summary>
        /// Always false, so this converter never produces text for the row.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return false;
        }

        private static string CreateDescriptiveName(ITypeDescriptorContext context)
        {
            DomainModel model = GetModelFromContext(context);
            if (model == null)
                return null;
            else
                return model.Name + " Settings";
        }

        /// <summary>
        /// Accepts either the DomainModel itself or an EntityDiagramsDiagram, which yields its
        /// DomainModel. Any other instance, a null instance or a null context gives null.
        /// </summary>
        internal static DomainModel GetModelFromContext(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                if (context.Instance is DomainModel)
                    return context.Instance as DomainModel;
                else if (context.Instance is EntityDiagramsDiagram)
                    return (context.Instance as EntityDiagramsDiagram).DomainModel;
            }
            
            return null;
        }
    }

    /// <summary>
    /// Base for grid rows backed by an object that is not a domain property, with the NamedElement
    /// parent giving the row its name and store.
    /// </summary>
    internal abstract class ExternalTypePropertyDescriptor : PropertyDescriptor
    {
        TypeConverter converter;
        object element;
        bool isReadOnly = false;
        NamedElement parent;
        string displayName = string.Empty;
        string category = string.Empty;
        public string description = string.Empty;

        /// <summary>
        /// The row name is the parent's Name when an element is given, and null otherwise. A
        /// DisplayNameResourceAttribute and a DisplayNameAttribute both set the display name, and
        /// whichever comes later in the array wins. The same later-wins rule holds for every other
        /// attribute kind.
        /// </summary>
        protected ExternalTypePropertyDescriptor(NamedElement parent, object element, Attribute[] attributes) : base(element == null ? null : parent.Name, attributes)
        {
            this.parent = parent;
            this.element = element;
            if (attributes != null)
            {
                foreach (Attribute attr in attributes)
                {
                    if (attr is TypeConverterAttribute)
                    {
                        this.converter = (TypeConverter)Activator.CreateInstance(Type.GetType(((TypeConverterAttribute)attr).ConverterTypeName), null);
                    }
                    if (attr is DisplayNameResourceAttribute)
                    {
                        this.displayName = ((DisplayNameResourceAttribute)attr).DisplayName;
                    }
                    if (attr is DisplayNameAttribute)
                    {
                        this.displayName = ((DisplayNameAttribute)attr).DisplayName;
                    }
                    if (attr is ReadOnlyAttribute)
                    {
                        // The presence of a ReadOnlyAttribute alone sets the flag; its value is
                        // not read.
                        this.isReadOnly = true;
                    }
                    if (attr is CategoryAttribute)
                    {
                        this.category = ((CategoryAttribute)attr).Category;
                    }
                    if (attr is DescriptionAttribute)
                    {
                        this.description = ((DescriptionAttribute)attr).Description;
                    }
                }
            }
        }

        public abstract override object GetValue(object component);

        public abstract override void SetValue(object component, object value);

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(NamedElement); }
        }

        public override TypeConverter Converter
        {
            get { return this.converter; }
        }

        public override string DisplayName
        {
            get { return this.displayName; }
        }

        public NamedElement Element
        {
            get { return this.parent; }
        }

        public override bool IsReadOnly
        {
            get { return this.isReadOnly; }
        }

        public override Type PropertyType
        {
            get { return typeof(Guid); }
        }

        /// <summary>
        /// Returns the parent's store, but only when the row was built with a non-null element.
        /// </summary>
        public Store Store
        {
            get
            {
                if (this.element != null)
                {
                    return this.parent.Store;
                }
                return null;
            }
        }

        public override string Category
        {
            get { return this.category; }
        }

        public override string Description
        {
            get { return this.description; }
        }
    }

    /// <summary>
    /// Grid row for a model's ModelSettings. It shows fixed text, and changes are made through the
    /// editor from its attributes, not through SetValue.
    /// </summary>
    internal class ModelSettingsPropertyDescriptor : ExternalTypePropertyDescriptor
    {
        public ModelSettingsPropertyDescriptor(NamedElement parent, ModelSettings element, Attribute[] attributes) : base(parent, element, attributes) { }

        /// <summary>
        /// Fixed placeholder text shown in the grid cell, whatever the component.
        /// </summary>
        public override object GetValue(object component)
        {
            return "(edit settings)";
        }

        public override void SetValue(object component, object value)
        {
        }
    }

    public class DomainModelBaseTypeDescriptor : ElementTypeDescriptor
    {
        internal static Attribute[] ModelSettingsPropertyAttributes;

        /// <summary>
        /// Built once and shared by every model descriptor. It pairs the settings editor with a
        /// converter that refuses text conversion.
        /// </summary>
        static DomainModelBaseTypeDescriptor()
        {
            ModelSettingsPropertyAttributes = new Attribute[]{
                new EditorAttribute(typeof(DomainModelSettingsEditor), typeof(UITypeEditor)), 
                new TypeConverterAttribute(typeof(ModelSettingsTypeConverter)),
                new CategoryAttribute("Definition"),
                new DisplayNameAttribute("Model Settings"),
                new DescriptionAttribute("Represents the current settings used by this domain model.")};
        }

        /// <summary>
        /// The rows are rebuilt into a new collection before the settings row is added, so the Add
        /// call works on a collection this class created.
        /// </summary>
        public virtual PropertyDescriptorCollection GetCustomProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection filteredDescriptors = FilterProperties(base.GetProperties(attributes));

            // The selected element may not be a DomainModel; then no settings row is added.
            DomainModel model = ModelElement as DomainModel;
            if (model != null && model.Settings != null)
            {
                ModelSettingsPropertyDescriptor settingsPropertyDescriptor = new ModelSettingsPropertyDescriptor(model, model.Settings, ModelSettingsPropertyAttributes);
                filteredDescriptors.Add(settingsPropertyDescriptor);
            }

            return filteredDescriptors;
        }

        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection propertyDescriptorCollection)
        {
            List<PropertyDescriptor> filteredDescriptors = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor descriptor in propertyDescriptorCollection)
            {
                // Names are compared case-sensitively and exactly; any other row passes through in
                // its original order.
                if (descriptor.Name.Equals("BaseType") ||
                    descriptor.Name.Equals("Type") ||
                    descriptor.Name.Equals("InheritanceModifier")||
                    descriptor.Name.Equals("AccessModifier"))
                {
                    continue;
                }
                else
                {
                    filteredDescriptors.Add(descriptor);
                }
            }

            return new PropertyDescriptorCollection(filteredDescriptors.ToArray());
        }

        public DomainModelBaseTypeDescriptor(System.ComponentModel.ICustomTypeDescriptor parent, ModelElement selectedElement)
            : base(parent, selectedElement)
        {
        }

        public DomainModelBaseTypeDescriptor(System.ComponentModel.ICustomTypeDescriptor parent, Type modelElementType)
            : base(parent, modelElementType)
        {
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetCustomProperties(attributes);
        }
    }
}
