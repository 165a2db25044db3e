/*
 * Pairs a property Name with a store ColumnName; Parent is set only when the property comes from a
 * mapping fragment.
 */
namespace Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping
{
    public class CSScalarProperty : EdmxItem
    {
        internal CSScalarProperty(string name, string columnName)
        {
            this.Name = name;
            this.ColumnName = columnName;
        }

        public string ColumnName { get; set; }

        public CSMappingFragment Parent { get; set; }
    }
}
