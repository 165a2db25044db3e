/*
 * Turns an Entity into display text for a binding, chosen by the converter parameter. An empty
 * parameter or "name" gives a view suffix, and "tooltip" gives validation errors or a view
 * warning. Non-entities and unknown parameters give null, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Telerik.OpenAccess.DSW
{
    public class EntityFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var entity = value as Entity;

            if (entity == null)
            {
                return null;
            }

            var converterParameter = parameter as string;

            // The match ignores case, so a parameter of "Name" or no parameter at all yields "
            // [View]" for a view entity and null otherwise, adding nothing to the text.
            if (string.IsNullOrWhiteSpace(converterParameter) || converterParameter.Equals("name", StringComparison.InvariantCultureIgnoreCase))
            {
                return entity.IsView ? " [View]" : null;
            }
                        
            if (converterParameter.Equals("tooltip", StringComparison.InvariantCultureIgnoreCase))
            {
                // Errors take precedence over the view warning, and each validation error is
                // placed on its own line after the heading.
                if (entity.HasErrors)
                {
                    return string.Format("This Entity type is not compatible with the current service due to:\r\n{0}", string.Join(Environment.NewLine, entity.ValidationErrors));
                }

                return entity.IsView ? "Entities based on database views cannot have Insert, Update, Delete operations!" : null;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
