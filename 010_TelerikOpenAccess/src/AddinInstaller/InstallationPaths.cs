using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace Telerik.OpenAccess.AddinInstaller
{
    /// <summary>
    /// The folders the installer works on: the product's bin, sdk and add-in folders below the
    /// install directory that the setup stores in the registry, and the Visual Studio versions the
    /// add-in supports, each with its directory when that version is installed.
    /// </summary>
    internal class InstallationPaths
    {
        private const string InstallDirKey = @"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0";
        private const string InstallDirValue = "OPENACCESSINSTALLDIR";

        private readonly List<VisualStudioInstallation> installedVisualStudios = new List<VisualStudioInstallation>();

        public string InstallDirectory { get; private set; }

        public string BinDirectory { get; private set; }

        /// <summary>
        /// Ends with a separator; callers append file names directly.
        /// </summary>
        public string SdkDirectory { get; private set; }

        /// <summary>
        /// Has no trailing separator; callers append "\" and the file name.
        /// </summary>
        public string AddinFileDirectory { get; private set; }

        public List<VisualStudioInstallation> InstalledVisualStudios
        {
            get { return installedVisualStudios; }
        }

        /// <summary>
        /// Without the setup's registry value the install directory is the folder above the one
        /// that holds this assembly (the custom action runs from the sdk folder).
        /// </summary>
        public void Init()
        {
            string dir = Registry.GetValue(InstallDirKey, InstallDirValue, null) as string;
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.GetDirectoryName(Path.GetDirectoryName(typeof(InstallationPaths).Assembly.Location));
            }
            if (!dir.EndsWith(@"\"))
            {
                dir += @"\";
            }
            InstallDirectory = dir;
            BinDirectory = ExistingOrEmpty(dir + @"bin\");
            SdkDirectory = ExistingOrEmpty(dir + @"sdk\");
            AddinFileDirectory = ExistingOrEmpty(dir + @"AddIn");

            installedVisualStudios.Clear();
            installedVisualStudios.Add(new VisualStudioInstallation(8, "2005", dir + @"dsl\"));
            installedVisualStudios.Add(new VisualStudioInstallation(9, "2008", dir + @"dsl\"));
            installedVisualStudios.Add(new VisualStudioInstallation(10, "2010", dir + @"dsl2010\"));
            installedVisualStudios.Add(new VisualStudioInstallation(11, "2012", dir + @"dsl2012\"));
            installedVisualStudios.Add(new VisualStudioInstallation(12, "2013", dir + @"dsl2013\"));
        }

        /// <summary>
        /// Makes sure the sdk folder is known before the schema files are copied from it.
        /// </summary>
        public void InitSchema()
        {
            if (SdkDirectory == null)
            {
                Init();
            }
        }

        private static string ExistingOrEmpty(string path)
        {
            if (Directory.Exists(path))
            {
                return path;
            }
            Logger.AddWarning(typeof(InstallationPaths), "Directory not found: [" + path + "]");
            return string.Empty;
        }
    }
}
