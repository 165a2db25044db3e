/*
 * Path helpers that work purely on path strings and never check whether the files exist.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    using System;
    using System.IO;

    public sealed class PathHelper
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated.
        /// </summary>
        private PathHelper()
        {
        }

        /// <summary>
        /// Removes the directory of fromFileFullName from the front of toFileFullName. For example,
        /// C:\a\p.csproj and C:\a\sub\x.cs give the directory C:\a and the remainder \sub\x.cs, and
        /// the leading separator is then trimmed to give sub\x.cs.
        /// </summary>
        public static string GetRelativePath(string fromFileFullName, string toFileFullName)
        {
            if (string.IsNullOrEmpty(fromFileFullName))
            {
                throw new ArgumentNullException("fromFileFullName", "Value cannot be null or empty.");
            }

            if (string.IsNullOrEmpty(toFileFullName))
            {
                throw new ArgumentNullException("toFileFullName", "Value cannot be null or empty.");
            }

            // This is a plain text-prefix test on the directory string.
            if (!toFileFullName.StartsWith(Path.GetDirectoryName(fromFileFullName)))
            {
                throw new ArgumentException("The full directory path containing the toFile should be a sub-path of the fromFile.", "fromFileFullName");
            }

            string directoryPath = Path.GetDirectoryName(fromFileFullName);
            return toFileFullName.Substring(directoryPath.Length).TrimStart(Path.DirectorySeparatorChar);
        }

        public static string GetFileRelativePathIncludingDirectory(string fileFullName)
        {
			if (string.IsNullOrEmpty(fileFullName))
            {
                throw new ArgumentNullException("fileFullName", "Value cannot be null or empty.");
            }

			var directoryPath= Path.GetDirectoryName(fileFullName);
			var directoryName = new DirectoryInfo(directoryPath).Name;

            // Always joins with a backslash; for example, C:\a\sub\x.cs gives sub\x.cs.
            return string.Format("{0}\\{1}", directoryName, Path.GetFileName(fileFullName));
        }
    }
}
