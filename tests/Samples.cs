/*
 * Finds the repository's samples/Shop folder four levels above the test binaries' base directory
 * and copies every file under it, keeping relative paths, into a new temporary folder, whose path
 * it returns.
 */
using System;
using System.IO;

namespace Tests
{
    /// <summary>The repository's sample solution, copied to a new temporary folder for a test to change.</summary>
    internal static class Samples
    {
        public static string CopyOfShop()
        {
            string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "samples", "Shop"));
            string target = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // The +1 drops the separator after the source path, so
                // samples\Shop\Shop\Product.cs becomes Shop\Product.cs under the target.
                string copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }
    }
}
