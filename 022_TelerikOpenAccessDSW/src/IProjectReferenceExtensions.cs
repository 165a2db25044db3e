namespace Telerik.OpenAccess.DSW
{
    using Telerik.OpenAccess.Extensibility.Contracts;

    /// <summary>
    /// Represents a set of custom extensions for the IProjectReference.
    /// </summary>
    public static class IProjectReferenceExtensions
    {
        /// <summary>
        /// Creates an item from the specified project reference.
        /// </summary>
        /// <param name="reference">
        /// The project reference.
        /// </param>
        /// <returns>
        /// The <see cref="Item"/>.
        /// </returns>
        public static Item ToItem(this IProjectReference reference)
        {
            // A reference to another project is shown by that project's name; any other reference
            // is shown by its own name.
            var refName = reference.ReferencedProject == null ? reference.Name : reference.ReferencedProject.Name;

            // The name also serves as the tooltip because a reference has no path of its own here.
            return new Item
                {
                    Name = refName,
                    ToolTip = refName,
                    Foreground = reference.State.ToColor(),
                    OriginalItem = reference
                };
        }
    }
}
