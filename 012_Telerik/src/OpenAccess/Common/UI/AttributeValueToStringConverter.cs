using System.Collections;
using System.Globalization;
using System.Linq;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Turns the value of a metadata attribute into the text the change preview shows: a model
    /// item by its name, a list by its items, anything else by its invariant text.
    /// </summary>
    public class AttributeValueToStringConverter
    {
        public string ConvertToString(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            MetaItem item = value as MetaItem;
            if (item != null)
            {
                return item.Name;
            }
            if (!(value is string) && value is IEnumerable)
            {
                return string.Join(", ", ((IEnumerable)value).Cast<object>().Select(this.ConvertToString));
            }
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
