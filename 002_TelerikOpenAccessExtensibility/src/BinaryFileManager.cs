/// <summary>
/// Loads file content as byte array
/// </summary>

using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
	public class BinaryFileManager
	{
		/// <summary>
		/// Reads the whole file at the given path as raw bytes through the shared path utility,
		/// with no text encoding applied.
		/// </summary>
		public byte[] LoadFile(string projectFilePath)
		{
			return PathUtility.Instance.GetFileContentBytes(projectFilePath);
		}

		/// <summary>
		/// Hands the byte array to the shared path utility to write at the given path.
		/// </summary>
		public void SaveFile(string projectFilePath, byte[] content)
		{
			PathUtility.Instance.WriteFileContent(projectFilePath, content);
		}
	}
}
