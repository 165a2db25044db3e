namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// What naming does to the number of a name.
    /// </summary>
    public enum PluralizationModes
    {
        Unchanged,
        Singularize,
        Pluralize
    }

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

    /// <summary>
    /// What the name of a reference navigation property is made from.
    /// </summary>
    public enum ReferenceNavigationMode
    {
        Class,
        ForeignKeyProperty
    }

    /// <summary>
    /// What the name of a collection navigation property is made from, and in which order.
    /// </summary>
    public enum CollectionNavigationMode
    {
        Class,
        Class_ForeignKeyProperty,
        ForeignKeyProperty_Class
    }
}
