/*
 * Holds the text of one manual action entry for the log.
 */
namespace Telerik.OpenAccess.Converters.Common
{
	public class ManualAction
	{
		public ManualAction(string message)
		{
			this.Message = message;
		}

		public string Message { get; set; }
	}
}
