/*
 * Computes relative paths by comparing path segments. RelativePathTo finds the longest shared
 * leading run of segments, adds one ".." for each remaining non-empty segment of the source and
 * then appends the rest of the target. PathDifference does a similar comparison character by
 * character on paths separated by '/', climbing with "../" instead.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;

namespace Telerik.OpenAccess.CodeGeneration
{
    public class PathHelper
    {
        /// <summary>
        /// Case-insensitive. Splits only on Path.DirectorySeparatorChar, so '/' is not a separator.
        /// Rooted paths on different roots, or paths with no common first segment, return toPath
        /// unchanged. Example: from C:\a\b to the directory C:\a\c gives "..\c". A fromDirectory that
        /// names an existing file, such as the model file, counts from the file's folder.
        /// </summary>
        public static string RelativePathTo(string fromDirectory, string toPath)
        {
            // Null arguments throw before any work; an empty string is accepted and splits into a
            // single empty segment.
            if (fromDirectory == null)
                throw new ArgumentNullException("fromDirectory");
            if (toPath == null)
                throw new ArgumentNullException("toPath");

            // The root check runs only when both paths are rooted; when one is relative and the
            // other rooted, the segment comparison below decides.
            bool areRooted = Path.IsPathRooted(fromDirectory) && Path.IsPathRooted(toPath);
            if (areRooted)
            {
                bool differentRoots = (String.Compare(Path.GetPathRoot(fromDirectory), Path.GetPathRoot(toPath), true) != 0);
                if (differentRoots)
                {
                    return toPath;
                }
            }

            var relativePath = new StringCollection();
            string[] fromDirectories = fromDirectory.Split(Path.DirectorySeparatorChar);
            string[] toDirectories = toPath.Split(Path.DirectorySeparatorChar);

            int length = Math.Min(fromDirectories.Length, toDirectories.Length);

            // Stays -1 when not even the first segment matches, which sends toPath back unchanged.
            int lastCommonRoot = -1;

            // find common root
            for (int x = 0; x < length; x++)
            {
                if (String.Compare(fromDirectories[x], toDirectories[x], true) != 0)
                {
                    break;
                }
                lastCommonRoot = x;
            }
            if (lastCommonRoot == -1)
            {
                return toPath;
            }

            // add relative folders in from path
            bool fromPathIsFile = File.Exists(fromDirectory);
            // An existing file's own name is left out, so no ".." is added for it. A trailing
            // separator gives an empty last segment that adds nothing: from "C:\a\b\" to "C:\a\c"
            // the segments are [C:, a, b, ""] and [C:, a, c], so the result is still "..\c".
            for (int x = lastCommonRoot + 1; x < fromDirectories.Length - (fromPathIsFile ? 1 : 0); x++)
            {
                if (fromDirectories[x].Length > 0)
                {
                    relativePath.Add("..");
                }
            }
            // add to path
            for (int x = lastCommonRoot + 1; x < toDirectories.Length; x++)
            {
                // Target segments are copied as they are, including empty ones, so a trailing
                // separator on toPath stays: "C:\a\c\" from "C:\a\b" gives "..\c\".
                relativePath.Add(toDirectories[x]);
            }

            // create relative path
            var relativeSubPaths = new string[relativePath.Count];
            relativePath.CopyTo(relativeSubPaths, 0);

            // When both paths are equal, neither loop adds anything and the result is an empty
            // string.
            string retval = String.Join(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture), relativeSubPaths);

            return retval;
        }

        /// <summary>
        /// Walks both strings while their characters match, ignoring case, and keeps in
        /// sameCharCount the index of the last '/' in that shared prefix. Each '/' left in path1
        /// after the prefix adds "../", then path2 is appended from just past that shared '/'.
        /// Example: "a/b/c" and "a/d" share "a/" (sameCharCount 1), the rest of path1 "b/c" holds
        /// one '/', so the result is "../d".
        /// </summary>
        private static string PathDifference(string path1, string path2)
        {
            int sameCharCount = -1;

            int i = 0;
            for (; i < path1.Length && i < path2.Length; i++)
            {
                if (path1[i] != path2[i] && char.ToLower(path1[i], CultureInfo.InvariantCulture) != char.ToLower(path2[i], CultureInfo.InvariantCulture))
                {
                    break;
                }

                if (path1[i] == '/')
                {
                    sameCharCount = i;
                }
            }

            // No matching first character: path2 is returned as given.
            if (i == 0)
            {
                return path2;
            }

            // Both strings matched to their ends, ignoring case, so they name the same path.
            if (i == path1.Length && i == path2.Length)
            {
                return String.Empty;
            }

            var outputDir = new System.Text.StringBuilder();

            for (; i < path1.Length; i++)
            {
                if (path1[i] == '/')
                {
                    outputDir.Append("../");
                }
            }

            // Covers path2 ending right at the last shared '/' with nothing left to climb, e.g.
            // "a/b" against "a/" gives "./".
            if (outputDir.Length == 0 && path2.Length - 1 == sameCharCount)
            {
                return "./";
            }

            return outputDir.ToString() + path2.Substring(sameCharCount + 1);
        }
    }
}
