// Stands in for the data-access runtime's naming modes: what naming does to the number of a name,
// what navigation property names are made from, and the case change of a name.
namespace Telerik.OpenAccess.Metadata
{
    public enum PluralizationModes
    {
        Unchanged,
        Singularize,
        Pluralize
    }

    public enum ReferenceNavigationMode
    {
        Class,
        ForeignKeyProperty
    }

    public enum CollectionNavigationMode
    {
        Class,
        Class_ForeignKeyProperty,
        ForeignKeyProperty_Class
    }

    public enum CaseChangeModes
    {
        Unchanged
    }
}
