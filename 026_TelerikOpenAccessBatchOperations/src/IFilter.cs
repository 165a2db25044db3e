namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// One search criterion over the items of a model.
    /// </summary>
    internal interface IFilter
    {
        /// <summary>
        /// Whether the criterion applies to items of this kind.
        /// </summary>
        bool CanFilter(MetaItem item);

        /// <summary>
        /// Whether the item meets the criterion.
        /// </summary>
        bool Filter(MetaItem item);
    }
}
