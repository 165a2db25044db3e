namespace Telerik.OpenAccess.DSW
{
    using Telerik.OpenAccess.Extensibility.Contracts;

    /// <summary>
    /// Represents a set of custom extensions for the ISolutionItem.
    /// </summary>
    public static class ISolutionItemExtensions
    {
        /// <summary>
        /// Creates an item from the specified solution item.
        /// </summary>
        /// <param name="solutionItem">
        /// The solution item.
        /// </param>
        /// <returns>
        /// The <see cref="Item"/>.
        /// </returns>
        public static Item ToItem(this ISolutionItem solutionItem)
        {
            // Solution items follow the same mapping as project items: name, full-path tooltip and
            // state colour.
            return new Item
                {
                    Name = solutionItem.Name,
                    ToolTip = solutionItem.FullPath,
                    Foreground = solutionItem.State.ToColor(),
                    OriginalItem = solutionItem
                };
        }
    }
}
