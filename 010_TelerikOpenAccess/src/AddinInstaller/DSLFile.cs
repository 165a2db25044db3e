/*
 * Copies the domain model template zip into each installed Visual Studio's C# item templates,
 * deletes it from there, or checks that it is there. Paths are built by concatenation:
 * DslDirectory must end with a separator, while VisualStudioDirectory has none, so the sub path
 * starts with one, e.g. "C:\VS\IDE" + "\ItemTemplates\CSharp\EntityDiagrams.zip".
 */
using System;
using System.IO;

namespace Telerik.OpenAccess.AddinInstaller
{
    /// <summary>
    /// Copies the domain model item template zip from the product's DSL folder into each installed
    /// Visual Studio, and deletes or checks it there.
    /// </summary>
    internal class DSLFile
    {
        private const String DSL_ZIP = "EntityDiagrams.zip";
        private const String VS_TEMPLATES_SUB_PATH = @"\ItemTemplates\CSharp\" + DSL_ZIP;

        private InstallationPaths paths;

        public DSLFile(InstallationPaths paths)
        {
            this.paths = paths;
        }

        public void CopyFile()
        {
            foreach (VisualStudioInstallation inst in this.paths.InstalledVisualStudios)
            {
                // Skips versions that are not installed (empty directory) and those whose DSL
                // folder lacks the zip.
                if (!String.IsNullOrEmpty(inst.VisualStudioDirectory) && File.Exists(inst.DslDirectory + DSL_ZIP))
                {
                    // An existing template is overwritten.
                    File.Copy(inst.DslDirectory + DSL_ZIP, inst.VisualStudioDirectory + VS_TEMPLATES_SUB_PATH, true);
                }
            }
        }

        public void DeleteFile()
        {
            foreach (VisualStudioInstallation inst in this.paths.InstalledVisualStudios)
            {
                String filename = inst.VisualStudioDirectory + VS_TEMPLATES_SUB_PATH;
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
        }

        internal bool CheckFile(VisualStudioInstallation i)
        {
            return File.Exists(i.VisualStudioDirectory + VS_TEMPLATES_SUB_PATH);
        }
    }
}
