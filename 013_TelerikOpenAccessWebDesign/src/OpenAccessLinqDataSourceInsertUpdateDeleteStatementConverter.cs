/*
 * Type converter for the Insert, Update and Delete designer properties. It renders any value as an
 * empty string and offers no sub-properties, so the property grid shows these entries blank and
 * not expandable.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Telerik.OpenAccess.Web.Design
{/// <summary>
 ///OpenAccessLinqDataSourceInsertUpdateDeleteStatementConverter 
 ///</summary>
    internal class OpenAccessLinqDataSourceInsertUpdateDeleteStatementConverter : TypeConverter
    {
        /// <summary>
        ///ConvertTo 
        ///</summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only conversion to string is overridden, and it ignores the value, so any text
            // displays as empty. Other target types go to the base TypeConverter.
            if (destinationType == typeof(string))
            {
                return string.Empty;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        ///GetProperties 
        ///</summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return null;
        }

        /// <summary>
        ///GetPropertiesSupported 
        ///</summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning false tells the grid not to ask for child properties, which matches the
            // null returned by GetProperties.
            return false;
        }
    }
}
