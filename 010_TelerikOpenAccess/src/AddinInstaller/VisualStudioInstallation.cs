/*
 * Describes one Visual Studio version for the add-in installer. The constructor reads the install
 * directory from the registry and checks the DSL folder, turning either one into an empty string
 * when it is absent. DSLFile tests for that empty string to skip the version.
 */
using System;
using Microsoft.Win32;

namespace Telerik.OpenAccess.AddinInstaller
{
    /// <summary>
    /// One supported Visual Studio version: its registry root, its IDE directory (empty when that
    /// version is not installed), the product's DSL folder for it and its add-in descriptor.
    /// </summary>
    internal class VisualStudioInstallation
    {
        public VisualStudioInstallation(int version, string displayName, string dslDirectory)
        {
            Version = version;
            DisplayName = displayName;
            // Version 9 gives "HKEY_LOCAL_MACHINE\Software\Microsoft\VisualStudio\9.0".
            RegistryRoot = Registry.LocalMachine.Name + @"\Software\Microsoft\VisualStudio\" + version + ".0";
            string dir = Registry.GetValue(RegistryRoot, "InstallDir", null) as string;
            // Registry.GetValue gives null when the key is missing; a trailing backslash is
            // trimmed so that sub paths can start with one.
            VisualStudioDirectory = string.IsNullOrEmpty(dir) ? string.Empty : dir.TrimEnd('\\');
            DslDirectory = System.IO.Directory.Exists(dslDirectory) ? dslDirectory : string.Empty;
            CommonPackageDirectory = DslDirectory;
        }

        public int Version { get; private set; }

        public string DisplayName { get; private set; }

        public string RegistryRoot { get; private set; }

        public string VisualStudioDirectory { get; private set; }

        public string DslDirectory { get; private set; }

        public string CommonPackageDirectory { get; private set; }

        public string FilenameAddin
        {
            get { return "Telerik.OpenAccess." + DisplayName + ".AddIn"; }
        }

        public string FileContentAddin
        {
            // Same content builder as FileContentDisabledAddin; the only difference is the flag
            // passed, true here and false there.
            get { return AddinFile.GetAddinFileContent(Version, true); }
        }

        public string FileContentDisabledAddin
        {
            get { return AddinFile.GetAddinFileContent(Version, false); }
        }
    }
}
