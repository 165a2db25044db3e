namespace Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping
{
    /// <summary>
    /// A Condition of a mapping fragment: the store column and the value it must hold for a row to
    /// belong to the mapped entity type (the discriminator of flat inheritance).
    /// </summary>
    public class CSCondition : EdmxItem
    {
        internal CSCondition(string columnName, string value)
        {
            this.ColumnName = columnName;
            this.Value = value;
        }

        public string ColumnName { get; protected set; }

        public string Value { get; protected set; }
    }
}
