namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// No explicit values are given, so declaration order fixes the underlying values at 0, 1 and
    /// 2.
    /// </summary>
    internal enum DataSourceSelectMode
    {
        SelectProperties,
        GroupByProperty,
        Custom,

        // The name the advanced options page uses for SelectProperties.
        PropertySelect = SelectProperties
    }
}
