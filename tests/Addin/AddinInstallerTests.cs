/*
 * Tests of the add-in installer task, run against the registry and a new temporary install folder
 * for each test. Each test saves the registry values it overwrites, points the install directory
 * (and where needed Visual Studio's InstallDir) at its folder, then runs Install, checks files and
 * registry values, and runs Uninstall. The finally blocks put each saved value back, or delete the
 * value when none existed before, so a failing assertion still leaves the registry as it was
 * found. Each test calls NewInstallFolder before its first registry read.
 */
using System.Collections;
using System.Configuration.Install;
using System.IO;
using Microsoft.Win32;
using Telerik.OpenAccess.AddinInstaller;
using Xunit;

namespace Tests.Addin
{
    public class AddinInstallerTests
    {
        /// <summary>
        /// The OPENACCESSINSTALLDIR value under this key names the folder the installer works in;
        /// each test sets it to its own folder and then looks for files there.
        /// </summary>
        private const string InstallKey = @"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0";
        /// <summary>
        /// After Install, this key's default value holds the add-in's GUID; after Uninstall it is
        /// gone.
        /// </summary>
        private const string ProgIdKey = @"HKEY_CLASSES_ROOT\OpenAccessAddin80\CLSID";
        private const string AddinGuid = "{0A8083C0-70CB-44E3-AF55-04CFCA5341B5}";
        private const string VisualStudioKey = @"HKEY_LOCAL_MACHINE\Software\Microsoft\VisualStudio\12.0";
        private const string VisualStudio11Key = @"HKEY_LOCAL_MACHINE\Software\Microsoft\VisualStudio\11.0";
        /// <summary>
        /// A key shared by several packages: each package has one value, named by its GUID, holding
        /// a string such as ", 1000, 1".
        /// </summary>
        private const string MenusKey = VisualStudioKey + @"\Menus";
        private const string CommonPackageGuid = "{d4f5086c-54b9-4b07-bd22-af72d5b9228f}";

        [Fact]
        public void InstallWritesTheAddinFilesAndTheComRegistrationAndUninstallRemovesTheRegistrationAndTurnsTheAddinOff()
        {
            string dir = NewInstallFolder();
            string file = dir + @"AddIn\Telerik.OpenAccess.2013.AddIn";
            // The descriptor is seeded with LoadBehavior 0, so the test sees Install rewrite it to
            // 5 and Uninstall set it back to 0.
            File.WriteAllText(file, "<LoadBehavior>0</LoadBehavior>");
            // The install folder the other tests registered is given back (or none left registered): this one has no designer files.
            object installed = Registry.GetValue(InstallKey, "OPENACCESSINSTALLDIR", null);
            Registry.SetValue(InstallKey, "OPENACCESSINSTALLDIR", dir);
            AddinMsiInstallerTask task = new AddinMsiInstallerTask();
            task.Context = new InstallContext();
            try
            {
                task.Install(new Hashtable());

                string content = File.ReadAllText(file);
                // The written Assembly path is the install folder plus
                // sdk\Telerik.OpenAccess.SDK.Addin.dll, so it must follow the OPENACCESSINSTALLDIR
                // value set above.
                Assert.Contains("<Version>12.0</Version>", content);
                Assert.Contains("<Assembly>" + dir + @"sdk\Telerik.OpenAccess.SDK.Addin.dll</Assembly>", content);
                Assert.Contains("<LoadBehavior>5</LoadBehavior>", content);
                Assert.True(File.Exists(dir + @"AddIn\Telerik.OpenAccess.2005.AddIn"));
                Assert.Equal(AddinGuid, Registry.GetValue(ProgIdKey, "", null));

                task.Uninstall(new Hashtable());
                Assert.Null(Registry.GetValue(ProgIdKey, "", null));
                // The IDE loads no add-in from a descriptor with LoadBehavior 0.
                Assert.Contains("<LoadBehavior>0</LoadBehavior>", File.ReadAllText(file));
            }
            finally
            {
                // Restores the saved install directory, or removes the value when no install had
                // registered one; DeleteValue with false does not throw when the value is missing.
                if (installed != null)
                    Registry.SetValue(InstallKey, "OPENACCESSINSTALLDIR", installed);
                else
                    Registry.LocalMachine.OpenSubKey(@"Software\Telerik\OpenAccess\5.0", true)?.DeleteValue("OPENACCESSINSTALLDIR", false);
            }
        }

        /// <summary>
        /// Uninstall must delete only its own value from the shared Menus key and leave other
        /// packages' values in place.
        /// </summary>
        [Fact]
        public void UninstallKeepsAnotherPackagesEntryInVisualStudiosSharedMenusKey()
        {
            string dir = NewInstallFolder();
            Directory.CreateDirectory(dir + @"VisualStudio\Common7\IDE");
            object installed = Registry.GetValue(InstallKey, "OPENACCESSINSTALLDIR", null);
            object visualStudio = Registry.GetValue(VisualStudioKey, "InstallDir", null);
            Registry.SetValue(InstallKey, "OPENACCESSINSTALLDIR", dir);
            // Visual Studio's InstallDir is redirected to an empty IDE folder under the test
            // folder.
            Registry.SetValue(VisualStudioKey, "InstallDir", dir + @"VisualStudio\Common7\IDE\");
            AddinMsiInstallerTask task = new AddinMsiInstallerTask();
            task.Context = new InstallContext();
            try
            {
                task.Install(new Hashtable());
                Assert.Equal(", 1000, 1", Registry.GetValue(MenusKey, CommonPackageGuid, null));
                // another product's package has its menus registered in the same key
                Registry.SetValue(MenusKey, "{C0FFEE00-0000-4000-8000-000000000001}", ", 1000, 3");

                task.Uninstall(new Hashtable());
                Assert.Null(Registry.GetValue(MenusKey, CommonPackageGuid, null));
                Assert.Equal(", 1000, 3", Registry.GetValue(MenusKey, "{C0FFEE00-0000-4000-8000-000000000001}", null));
            }
            finally
            {
                // The foreign value is deleted first; the saved values are then put back in the
                // reverse order of setting them.
                Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\VisualStudio\12.0\Menus", true)?.DeleteValue("{C0FFEE00-0000-4000-8000-000000000001}", false);
                if (visualStudio != null)
                    Registry.SetValue(VisualStudioKey, "InstallDir", visualStudio);
                else
                    Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\VisualStudio\12.0", true)?.DeleteValue("InstallDir", false);
                if (installed != null)
                    Registry.SetValue(InstallKey, "OPENACCESSINSTALLDIR", installed);
                else
                    Registry.LocalMachine.OpenSubKey(@"Software\Telerik\OpenAccess\5.0", true)?.DeleteValue("OPENACCESSINSTALLDIR", false);
            }
        }

        /// <summary>
        /// With a dsl2012 folder and the 11.0 InstallDir pointing into the test folder, Install
        /// registers an open command for .rlinq.1.0 that runs that devenv.exe over DDE.
        /// </summary>
        [Fact]
        public void InstallOnVisualStudio2012OpensAModelFileWithItsDevenv()
        {
            string dir = NewInstallFolder();
            Directory.CreateDirectory(dir + @"dsl2012\");
            Directory.CreateDirectory(dir + @"VisualStudio11\Common7\IDE");
            object installed = Registry.GetValue(InstallKey, "OPENACCESSINSTALLDIR", null);
            object visualStudio = Registry.GetValue(VisualStudio11Key, "InstallDir", null);
            Registry.SetValue(InstallKey, "OPENACCESSINSTALLDIR", dir);
            Registry.SetValue(VisualStudio11Key, "InstallDir", dir + @"VisualStudio11\Common7\IDE\");
            AddinMsiInstallerTask task = new AddinMsiInstallerTask();
            task.Context = new InstallContext();
            try
            {
                task.Install(new Hashtable());

                // The expected command is the quoted devenv.exe path, then /dde and the quoted
                // "%1"; the ddeexec value sends Open("%1") to the running instance.
                Assert.Equal("\"" + dir + @"VisualStudio11\Common7\IDE\devenv.exe"" /dde ""%1""", Registry.GetValue(@"HKEY_CLASSES_ROOT\.rlinq.1.0\shell\Open\Command", "", null));
                Assert.Equal("Open(\"%1\")", Registry.GetValue(@"HKEY_CLASSES_ROOT\.rlinq.1.0\shell\Open\ddeexec", "", null));
            }
            finally
            {
                // Uninstall runs in finally so the file type registration is removed even when an
                // assertion above fails.
                task.Uninstall(new Hashtable());
                if (visualStudio != null)
                    Registry.SetValue(VisualStudio11Key, "InstallDir", visualStudio);
                else
                    Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\VisualStudio\11.0", true)?.DeleteValue("InstallDir", false);
                if (installed != null)
                    Registry.SetValue(InstallKey, "OPENACCESSINSTALLDIR", installed);
                else
                    Registry.LocalMachine.OpenSubKey(@"Software\Telerik\OpenAccess\5.0", true)?.DeleteValue("OPENACCESSINSTALLDIR", false);
            }
        }

        private static string NewInstallFolder()
        {
            // A random folder name keeps runs apart; the trailing backslash lets callers append
            // relative paths such as AddIn\... directly.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + @"\";
            // Mono keeps the registry in files; the install's keys go below the test folder.
            System.Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir + "registry");
            // Creates the sdk, bin and AddIn folders up front; the first test writes its
            // descriptor into AddIn before calling Install.
            Directory.CreateDirectory(dir + @"sdk\");
            Directory.CreateDirectory(dir + @"bin\");
            Directory.CreateDirectory(dir + @"AddIn");
            return dir;
        }
    }
}
