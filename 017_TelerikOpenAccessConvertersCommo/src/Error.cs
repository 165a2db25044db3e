/*
 * Wraps the list of text lines that describes one error.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Converters.Common
{
	public class Error
	{
		public Error(List<string> lines)
		{
			this.Lines = lines;
		}

		public List<string> Lines { get; set; }
	}
}
