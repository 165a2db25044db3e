namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// How table and column names are made from class and member names: taken as they are, or
    /// turned into valid names of the database.
    /// </summary>
    public enum RelationalNamingMode
    {
        Basic,
        OpenAccessAlgorithm
    }
}
