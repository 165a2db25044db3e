/*
 * Declares the file system operations the tools use: joining and splitting paths, creating
 * directories, checking existence, reading and writing whole files as text or bytes, opening
 * streams, copying and searching. Callers that go through this contract instead of static
 * System.IO calls can be given another implementation. There is no state and no required call
 * order; each member stands alone.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// File system access of the tools, replaceable for tests (see PathUtility.Instance).
    /// </summary>
    public interface IPathUtility
    {
        char DirectorySeparatorChar { get; }
        /// <summary>
        /// Combine takes either a DirectoryInfo or a plain string as the first part, so callers
        /// holding either form need no conversion.
        /// </summary>
        string Combine(System.IO.DirectoryInfo directory, string path);
        string Combine(string path1, string path2);
        System.IO.DirectoryInfo CreateDirectory(string path);
        System.IO.DirectoryInfo CreateDirectory(string path, System.Security.AccessControl.DirectorySecurity directorySecurity);
        string GetDirectoryName(string path);
        string GetDirectoryShortName(string path);
        string GetFileName(string path);
        string GetFileNameWithoutExtension(string path);
        string GetExtension(string path);
        string ChangeExtension(string path, string extension);
        bool ExistsFile(string path);
        bool ExistsDirectory(string path);
        /// <summary>
        /// Text reads and writes come with and without an explicit Encoding, and byte content has
        /// its own read and write pair.
        /// </summary>
        string GetFileContentString(string path);
        string GetFileContentString(string path, System.Text.Encoding encoding);
        void WriteFileContent(string path, string content);
        void WriteFileContent(string path, string content, System.Text.Encoding encoding);
        byte[] GetFileContentBytes(string path);
        void WriteFileContent(string path, byte[] content);
        System.IO.FileStream GetFileStream(string path, System.IO.FileMode mode);
        System.IO.FileStream GetFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access);
        bool IsPathRooted(string path);
        string GetTempDirectoryPath();
        void CopyFile(string sourceFilePath, string destinationFilePath);
        void CopyFile(string sourceFilePath, string destinationFilePath, bool overwrite);
        /// <summary>
        /// These two overloads take a target directory and a file name separately and return a
        /// string, unlike the two above that take full paths and return nothing.
        /// </summary>
        string CopyFile(string sourceFilePath, string destinationDirectory, string destinationFileName);
        string CopyFile(string sourceFilePath, string destinationDirectory, string destinationFileName, bool overwrite);
        string GetSafeDirectoryName(string path);
        IEnumerable<string> GetFiles(string path, string searchPattern);
    }
}
