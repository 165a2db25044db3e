namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// The context API call a LINQ event entry stands for.
    /// </summary>
    public enum APIEventType
    {
        None,
        LINQQuery,
        OQLQuery,
        SQLQuery,
        Internal,
        Navigation,
        GetByKey,
        Retrieve,
        Flush,
        Prepare,
        Commit,
        DatabaseOpen,
        DatabaseClose
    }
}
