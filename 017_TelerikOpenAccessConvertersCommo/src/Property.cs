/*
 * Holds one name/value text pair.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    public class Property
    {
        public Property(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
