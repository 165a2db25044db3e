/*
 * Lets a navigational property show in the grid as an expandable row with blank text. Converting
 * it to a string yields an empty string, and its child rows are the descriptors of whichever end
 * of the surrounding Association the value is.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// <see cref="TypeConverter"/> implementation that handles the display of a reference association NavigationalProperty
    /// as the collection of the navigational property's own properties.
    /// </summary>
    internal class ReferenceNavigationalPropertyConverter : TypeConverter
    {
        public ReferenceNavigationalPropertyConverter()
        {
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return (destinationType == typeof(string))
                || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return string.Empty;
            else
                return base.ConvertTo(context, culture, value, destinationType);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The association comes from the grid context. With no association, or when the value
            // is by reference neither the source nor the target navigational property, no child
            // properties are offered.
            Association association = AssociationTypeConverter.GetAssociationFromContext(context);

            if (association == null)
                return null;

            if (object.ReferenceEquals(value, association.SourceNavigationalProperty))
                return TypeDescriptor.GetProperties(association.SourceNavigationalProperty);
            else if (object.ReferenceEquals(value, association.TargetNavigationalProperty))
                return TypeDescriptor.GetProperties(association.TargetNavigationalProperty);
			else
				return null;
        }

        /// <summary>
        /// Indicates that the converter supports a custom <see cref="PropertyDescriptorCollection"/>
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the grid call GetProperties above and lets the row expand.
            return true;
        }
    }
}
