/*
 * Pairs a file name with a full path, with no checks between them.
 */
namespace Telerik.OpenAccess.Converters.Common
{
	public class UpdateItem
	{
		public string FileName { get; set; }

		public string FullPath { get; set; }
	}
}
