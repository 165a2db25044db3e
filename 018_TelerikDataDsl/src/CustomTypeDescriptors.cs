/*
 * Supplies the property grid rows for associations and named model elements.
 * NamedElementPropertyDescriptor reads its converter, display name and read-only flag from an
 * attribute array, and NavigationalPropertyPropertyDescriptor hands the grid the navigational
 * property element itself. AssociationTypeDescriptor uses shared static attribute arrays to add
 * target, source and settings rows to what the base descriptor returns.
 * ModelElementTypeDescriptorBase puts its class help keyword on every generated property
 * descriptor and supplies shared blank-string checks. AssociationTypeConverter turns the
 * association behind an AssociationConnector into a readable key-pair string.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Telerik.Data.Dsl.Editors;
using System.Drawing.Design;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Base for grid rows that stand for a whole NamedElement rather than a domain property.
    /// Subclasses supply GetValue and SetValue; the rest is read from the attribute array passed to
    /// the constructor.
    /// </summary>
    internal abstract class NamedElementPropertyDescriptor : PropertyDescriptor
    {
        TypeConverter converter;
        string displayName = string.Empty;
        NamedElement element;
        bool isReadOnly = false;

        /// <summary>
        /// The row's Name is the element's Name, or null when no element is given. Every attribute
        /// is checked against each type below, so if two attributes of the same kind appear, the
        /// later one wins.
        /// </summary>
        protected NamedElementPropertyDescriptor(NamedElement element, Attribute[] attributes) : base(element == null ? null : element.Name, attributes)
        {
            this.element = element;
            if (attributes != null)
            {
                foreach (Attribute attr in attributes)
                {
                    if (attr is TypeConverterAttribute)
                    {
                        // Builds a new converter from the type name stored in the attribute, so
                        // each descriptor has its own converter instance. If that name does not
                        // resolve to a type, Type.GetType returns null and the CreateInstance call
                        // throws.
                        this.converter = (TypeConverter)Activator.CreateInstance(Type.GetType(((TypeConverterAttribute)attr).ConverterTypeName), null);
                    }
                    if (attr is DisplayNameAttribute)
                    {
                        this.displayName = ((DisplayNameAttribute)attr).DisplayName;
                    }
                    // The presence of a ReadOnlyAttribute is all that counts here; its IsReadOnly
                    // value is not read.
                    if (attr is ReadOnlyAttribute)
                    {
                        this.isReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// These rows have no default value, so the grid gets no reset and no serialization;
        /// ResetValue and ShouldSerializeValue below match this.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(ModelElement); }
        }

        public override TypeConverter Converter
        {
            get { return this.converter; }
        }

        /// <summary>
        /// Returns string.Empty when no DisplayNameAttribute was supplied.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return displayName;
            }
        }

        public NamedElement Element
        {
            get
            {
                return this.element;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return this.isReadOnly;
            }
        }

        public abstract override object GetValue(object component);

        /// <summary>
        /// Every row of this kind reports Guid as its type, whatever subclasses return from
        /// GetValue.
        /// </summary>
        public override Type PropertyType
        {
            get { return typeof(Guid); }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public abstract override void SetValue(object component, object value);

        /// <summary>
        /// Null when the descriptor was built without an element.
        /// </summary>
        public Store Store
        {
            get
            {
                if (this.element != null)
                {
                    return ((NamedElement)this.element).Store;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Row that shows a NavigationalProperty; AssociationTypeDescriptor adds one per association
    /// end.
    /// </summary>
    internal class NavigationalPropertyPropertyDescriptor : NamedElementPropertyDescriptor
    {
        Association association = null;

        public NavigationalPropertyPropertyDescriptor(NavigationalProperty navigationalProperty, Attribute[] attributes) : base(navigationalProperty, attributes)
        {
        }

        /// <summary>
        /// Ignores the component and returns the element the descriptor was built with. The grid
        /// then shows it through the converter taken from the attributes.
        /// </summary>
        public override object GetValue(object component)
        {
            NavigationalProperty property = this.Element as NavigationalProperty;
            return property;
        }

        public override void SetValue(object component, object value)
        {
            // Do nothing, since it is a virtual property.
        }

        /// <summary>
        /// Computed on first read and cached. TargetAssociation is preferred and SourceAssociation
        /// is the fallback. If both are null, nothing is cached and the lookup runs again on the
        /// next read.
        /// </summary>
        public Association Association
        {
            get
            {
                if (this.association == null && this.Element is NavigationalProperty)
                {
                    NavigationalProperty navigationalProperty = this.Element as NavigationalProperty;
                    this.association = navigationalProperty.TargetAssociation != null ? navigationalProperty.TargetAssociation : navigationalProperty.SourceAssociation;
                }

                return this.association;
            }
        }
    }
}

namespace Telerik.Data.Dsl
{
    using System.ComponentModel;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    
    /// <summary>
    /// Shows an association as text in the property grid. Only conversion to string is handled
    /// here; every other request goes to the base TypeConverter.
    /// </summary>
    class AssociationTypeConverter : TypeConverter
    {
        /// <summary>
        /// Separator used to split the key lists in ToDescriptiveString.
        /// </summary>
        internal static char separator = ',';

        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            return (destinationType == typeof(string)) ? true : base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Falls back to the base conversion only when no association can be found, meaning
        /// CreateDescriptiveName returned null. An association with no usable key pairs produces an
        /// empty string, and that empty string is returned.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                string name = CreateDescriptiveName(context);
                if (name != null)
                {
                    return name;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        private static string CreateDescriptiveName(ITypeDescriptorContext context)
        {
            Association association = GetAssociationFromContext(context);
            if (association == null)
                return null;

            return ToDescriptiveString(association);
        }

        /// <summary>
        /// Yields an association only when the grid's selected instance is an AssociationConnector
        /// whose ModelElement is an Association. A null context, a null instance or any other shape
        /// gives null.
        /// </summary>
        internal static Association GetAssociationFromContext(ITypeDescriptorContext context)
        {
            Association association = null;
            if (context != null && context.Instance != null)
            {
                if (context.Instance is AssociationConnector)
                {
                    association = ((AssociationConnector)(context.Instance)).ModelElement as Association;
                }
            }

            return association;
        }

        internal static string ToDescriptiveString(Association association)
        {
            string name = string.Empty;
            string[] sourceProps = "association.FKSource".Split(separator);
            string[] targetProps = "association.FKTarget".Split(separator);

            // Takes entries from the two lists by the same index. A pair is used only if both
            // entries have text after trimming. Each kept pair adds "SourceName.t -> TargetName.s,
            // ". With entries "Id" and "OrderId" that is "Customer.Id -> Order.OrderId, ".
            for(int i = 0; i < targetProps.Length; i++)
            {
                if (ModelElementTypeDescriptorBase.NotEmptyAfterTrim(targetProps[i]) && ModelElementTypeDescriptorBase.NotEmptyAfterTrim(sourceProps[i]))
                    name += association.Source.Name + "." + targetProps[i] + " -> " + association.Target.Name + "." + sourceProps[i] + ", ";
            }

            // remove the last comma and the space
            if (name.Length > 0)
                name = name.Substring(0, name.Length - 2);

            // After the trailing ", " is cut, two pairs read "A.x -> B.y, A.z -> B.w". When no
            // pair was kept the result is string.Empty.
            return name;
        }
    }
}


namespace Telerik.Data.Dsl
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;

    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;

    /// <summary>
    /// Shared base for element type descriptors. It fixes how property descriptors are created and
    /// what class name is reported, and subclasses supply ClassName and HelpKeyword.
    /// </summary>
    internal abstract class ModelElementTypeDescriptorBase : ElementTypeDescriptor
    {
        internal ModelElementTypeDescriptorBase(ModelElement instance)
            : base(instance)
        {

        }
        internal ModelElementTypeDescriptorBase(ICustomTypeDescriptor parent, ModelElement instance)
            : base(parent, instance)
        {
        }

        /// <summary>
        /// Sealed so that every domain property row built by a subclass goes through the help
        /// keyword step.
        /// </summary>
        protected sealed override ElementPropertyDescriptor CreatePropertyDescriptor(ModelElement requestor, DomainPropertyInfo domainPropertyInfo, Attribute[] attributes)
        {
            Attribute[] attrs = EnsureHelpKeywordAttribute(attributes, this.HelpKeyword);

            return base.CreatePropertyDescriptor(requestor, domainPropertyInfo, attrs);
        }

        /// <summary>
        /// A null or empty array is returned unchanged, so rows without attributes get no help
        /// keyword. Otherwise any existing HelpKeywordAttribute is dropped and one for helpKeyword
        /// is added. For example, [Category, HelpKeyword("x")] becomes [Category,
        /// HelpKeyword(HelpKeyword)].
        /// </summary>
        private static Attribute[] EnsureHelpKeywordAttribute(Attribute[] attributes, string helpKeyword)
        {
            if (attributes == null || attributes.Length == 0)
            {
                return attributes;
            }

            List<Attribute> attrs = new List<Attribute>();
            foreach (Attribute attr in attributes)
            {
                if (!(attr is HelpKeywordAttribute))
                {
                    attrs.Add(attr);
                }
            }
            // The class keyword is used unchanged for each property; no property name is added to
            // it.
            attrs.Add(new HelpKeywordAttribute(helpKeyword));
            return attrs.ToArray();
        }

        /// <summary>
        /// The class name.
        /// </summary>
        protected abstract string ClassName
        {
            get;
        }

        /// <summary>
        /// The help keyword for this class. This will also be used as the prefix for the help keyword for the properties.
        /// </summary>
        protected abstract string HelpKeyword
        {
            get;
        }

        /// <summary>
        /// An empty or null ClassName from the subclass falls back to the base class name.
        /// </summary>
        public sealed override string GetClassName()
        {
            if (string.IsNullOrEmpty(ClassName))
            {
                return base.GetClassName();
            }
            return ClassName;
        }

        /// <summary>
        /// Checks only if the string is empty or only contains whitespace chars
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool EmptyOrSpace(string str)
        {
            // null gives true, "" and "  " give true, and " a " gives false.
            return str == null ? true : str.Trim().Length > 0 ? false : true;
        }

        /// <summary>
        /// Checks only if the string isn't empty or doesn't only contain whitespace chars.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool NotEmptyAfterTrim(string str)
        {
            return !EmptyOrSpace(str);
        }

        /// <summary>
        /// Returns the description of the element. When DescriptionAsInPropertyPanel is called from
        /// ModelElement.GetProperties -> ElementTypeDescriptor.GetProperties -> ModelElement.GetProperties
        /// propertyDescriptor is null. When DescriptionAsInPropertyPanel is called from
        /// ElementPropertyDescriptor.get_Description  -> ModelElement.GetDescription
        /// -> ElementTypeDescriptor.GetDescription, propertyDescriptor is not null.
        /// </summary>
        protected override string GetDescription(ElementPropertyDescriptor propertyDescriptor)
        {
            // only look for props for Shape's like Connection's and Node's that have a NamedElement modelElement
            // and has the propertyDescriptor.DomainPropertyInfo.Id property matches the id o the Name property
            if (propertyDescriptor != null &&
                propertyDescriptor.ModelElement != null &&
                propertyDescriptor.DomainPropertyInfo.Id == NamedElement.NameDomainPropertyId &&
                propertyDescriptor.ModelElement is NamedElement)
            {
                // Uses the Description of the element this descriptor wraps, not the descriptor's
                // own model element, and only when it has text after trimming. A blank description
                // falls through to the base text. The cast throws if the wrapped element is not a
                // DomainElement.
                string description = ((DomainElement)(this.ModelElement)).Description;
                if (NotEmptyAfterTrim(description))
                {
                    return description;
                }
            }
            return base.GetDescription(propertyDescriptor);
        }
    }
}


namespace Telerik.Data.Dsl
{
    using System;
    using System.ComponentModel;
    using Microsoft.VisualStudio.Modeling.Design;

    using Microsoft.VisualStudio.Modeling;
    using Telerik.Data.Dsl.Editors;
    
    /// <summary>
    /// Type descriptor for Association elements. It adds rows for the navigational properties and
    /// the settings editor to the standard domain properties.
    /// </summary>
    class AssociationTypeDescriptor : ModelElementTypeDescriptorBase
    {
		private const string definitionLabel = "Definition";
		internal static Attribute[] TargetPropertyAttributes;
		internal static Attribute[] SourcePropertyAttributes;
		internal static Attribute[] AssociationSettingsAttributes;

		/// <summary>
		/// The arrays are built once and shared by every descriptor. The two navigational rows
		/// share a category and converter, and the settings row adds a UITypeEditor.
		/// </summary>
		static AssociationTypeDescriptor()
		{	
			TargetPropertyAttributes = new Attribute[]{ 
                    new TypeConverterAttribute(typeof(ReferenceNavigationalPropertyConverter)),
					new DisplayNameAttribute("Target Property"), 
					new CategoryAttribute(definitionLabel),
                    new DescriptionAttribute("")};

			SourcePropertyAttributes = new Attribute[]{ 
                    new TypeConverterAttribute(typeof(ReferenceNavigationalPropertyConverter)),
					new DisplayNameAttribute("Source Property"), 
					new CategoryAttribute(definitionLabel),
                    new DescriptionAttribute("")};

            AssociationSettingsAttributes = new Attribute[] {
                new EditorAttribute(typeof(AssociationTypeEditor), typeof(UITypeEditor)),
                new DisplayNameAttribute("Association Settings"),
                new CategoryAttribute(definitionLabel),
                new DescriptionAttribute("Advanced editor for handling the association settings.")
            };
        }

        public AssociationTypeDescriptor(ICustomTypeDescriptor parent, ModelElement instance) : base(parent, instance)
        {
        }

        /// <summary>
        /// Expects the wrapped element to be an Association; otherwise the cast yields null and the
        /// first property read throws. A target navigational property gives a "Target Property"
        /// row, and a source one gives a "Source Property" row.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection filteredDescriptors = base.GetProperties(attributes);
            Association association = this.ModelElement as Association;

            if (association.TargetNavigationalProperty != null)
            {
                NavigationalPropertyPropertyDescriptor sourceDescriptor = new NavigationalPropertyPropertyDescriptor(association.TargetNavigationalProperty, TargetPropertyAttributes);
                filteredDescriptors.Add(sourceDescriptor);
            }

            if (association.SourceNavigationalProperty != null)
            {
                NavigationalPropertyPropertyDescriptor targetDescriptor = new NavigationalPropertyPropertyDescriptor(association.SourceNavigationalProperty, SourcePropertyAttributes);
                filteredDescriptors.Add(targetDescriptor);
            }

            // Only one settings row is added. It is bound to the target navigational property when
            // there is one, and to the source one otherwise. With neither end present, no settings
            // row is added.
            if (association.TargetNavigationalProperty != null)
            {
                AssociationSettingsPropertyDescriptor associationPropertyDescriptor = new AssociationSettingsPropertyDescriptor(association.TargetNavigationalProperty, AssociationSettingsAttributes);
                filteredDescriptors.Add(associationPropertyDescriptor);
            }
            else if (association.SourceNavigationalProperty != null)
            {
                AssociationSettingsPropertyDescriptor associationPropertyDescriptor = new AssociationSettingsPropertyDescriptor(association.SourceNavigationalProperty, AssociationSettingsAttributes);
                filteredDescriptors.Add(associationPropertyDescriptor);
            }

            return filteredDescriptors;
        }

        /// <summary>
        /// Whatever the element type's domain class prints as. GetClassName uses it only when it is
        /// not empty.
        /// </summary>
        protected override string ClassName
        {
            get { return ElementType.DomainClass.ToString(); }
        }

        protected override string HelpKeyword
        {
            get { return "Telerik.Data.Dsl.Association"; }
        }
    }
}
