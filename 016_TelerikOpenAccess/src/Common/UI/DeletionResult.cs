/*
 * Holds two public, settable flags given to the constructor: whether a command was found and
 * whether the item was deleted.
 */
namespace Telerik.OpenAccess.Common.UI
{
	public class DeletionResult
	{
		public DeletionResult(bool commandFound, bool isDeleted)
		{
			this.CommandFound = commandFound;
			this.IsItemDeleted = isDeleted;
		}

		public bool IsItemDeleted { get; set; }

		public bool CommandFound { get; set; }
	}
}
