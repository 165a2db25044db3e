// Stand-in for the data-access runtime's design utilities, namespace
// Telerik.OpenAccess.Design.Utilities: path helpers.
using System;
using System.IO;

namespace Telerik.OpenAccess.Design.Utilities
{
	public static class PathUtil
	{
		// The path of 'path' relative to the folder 'basePath'.
		public static string RelativePath(string basePath, string path)
		{
			Uri baseUri = new Uri(basePath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
			string relative = Uri.UnescapeDataString(baseUri.MakeRelativeUri(new Uri(path)).ToString());
			return relative.Replace('/', Path.DirectorySeparatorChar);
		}
	}
}
