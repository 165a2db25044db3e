namespace Telerik.OpenAccess.DSW
{
    using Telerik.OpenAccess.Extensibility.Contracts;

    /// <summary>
    /// Represents a set of custom extensions for the ISolution.
    /// </summary>
    public static class ISolutionExtensions
    {
        /// <summary>
        /// Creates an item from the specified solution.
        /// </summary>
        /// <param name="solution">
        /// The solution.
        /// </param>
        /// <returns>
        /// The <see cref="Item"/>.
        /// </returns>
        public static Item ToItem(this ISolution solution)
        {
            // The colour is taken from the solution's change state, just as it is for the nested
            // items.
            return new Item
                {
                    Name = solution.Name,
                    ToolTip = solution.FullPath,
                    Foreground = solution.State.ToColor(),
                    OriginalItem = solution
                };
        }
    }
}
