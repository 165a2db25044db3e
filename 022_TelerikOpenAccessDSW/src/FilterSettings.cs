namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Holds information about search string and marked files filters.
    /// </summary>
    public class FilterSettings
    {
        /// <summary>
        /// Gets or sets the search string.
        /// </summary>
        public string SearchString { get; set; }

        /// <summary>
        /// Gets or sets the value determining whether the items would be filtered to display only the changed.
        /// </summary>
        public bool ShowOnlyChangedItems { get; set; }
    }
}
