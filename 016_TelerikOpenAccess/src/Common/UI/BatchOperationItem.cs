using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// A named batch operation together with its description, shown as an entry in a list.
    /// </summary>
    public class BatchOperationItem
    {
        /// <summary>
        /// Gets or sets the name of the item.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the operation.
        /// </summary>
        public IBatchOperation BatchOperation { get; set; }

        /// <summary>
        /// Defines the string representation of this BatchOperationItem.
        /// </summary>
        /// <returns>
        /// The name and description of this BatchOperationItem.
        /// </returns>
        public override string ToString()
        {
            // A null Name or Description is treated as empty by string concatenation.
            return this.Name + " " + this.Description;
        }
    }
}
