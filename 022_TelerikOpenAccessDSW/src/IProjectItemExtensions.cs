namespace Telerik.OpenAccess.DSW
{
    using Telerik.OpenAccess.Extensibility.Contracts;

    /// <summary>
    /// Represents a set of custom extensions for the IProjectItem.
    /// </summary>
    public static class IProjectItemExtensions
    {
        /// <summary>
        /// Creates an item from the specified project item.
        /// </summary>
        /// <param name="projectItem">
        /// The project item.
        /// </param>
        /// <returns>
        /// The <see cref="Item"/>.
        /// </returns>
        public static Item ToItem(this IProjectItem projectItem)
        {
            // The project item is kept as OriginalItem so the view can get back to the underlying
            // model. The tooltip shows its full path.
            return new Item
                {
                    Name = projectItem.Name,
                    ToolTip = projectItem.FullPath,
                    Foreground = projectItem.State.ToColor(),
                    OriginalItem = projectItem
                };
        }
    }
}
