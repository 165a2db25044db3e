namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// The kind of names a set of naming rules applies to.
    /// </summary>
    public enum NamingRulesType
    {
        General,
        Types,
        Class,
        Properties,
        Property,
        Fields,
        BackendField,
        NavigationProperty
    }
}
