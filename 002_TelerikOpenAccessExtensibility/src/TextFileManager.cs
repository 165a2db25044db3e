/// <summary>
/// Loads file content as string.
/// </summary>
using System.Text;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Text counterpart to the byte-based manager: load and save both ask the encoding utility for
	/// the path's encoding before touching the content.
	/// </summary>
	public class TextFileManager
	{
		public string LoadFile(string projectFilePath)
		{
			Encoding encoding = EncodingUtility.GetEncoding(projectFilePath);
			return PathUtility.Instance.GetFileContentString(projectFilePath, encoding);
		}

		public void SaveFile(string projectFilePath, string content)
		{
			// The encoding is looked up again here rather than kept from the load.
			Encoding encoding = EncodingUtility.GetEncoding(projectFilePath);
			PathUtility.Instance.WriteFileContent(projectFilePath, content, encoding);
		}
	}
}
