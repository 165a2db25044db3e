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
        private const string InstallKey = @"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0";
        private const string ProgIdKey = @"HKEY_CLASSES_ROOT\OpenAccessAddin80\CLSID";
        private const string AddinGuid = "{0A8083C0-70CB-44E3-AF55-04CFCA5341B5}";

        [Fact]
        public void InstallWritesTheAddinFilesAndTheComRegistrationAndUninstallRemovesTheRegistration()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + @"\";
            // Mono keeps the registry in files; the install's keys go below the test folder.
            System.Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir + "registry");
            Directory.CreateDirectory(dir + @"sdk\");
            Directory.CreateDirectory(dir + @"bin\");
            Directory.CreateDirectory(dir + @"AddIn");
            string file = dir + @"AddIn\Telerik.OpenAccess.2013.AddIn";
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
                Assert.Contains("<Version>12.0</Version>", content);
                Assert.Contains("<Assembly>" + dir + @"sdk\Telerik.OpenAccess.SDK.Addin.dll</Assembly>", content);
                Assert.Contains("<LoadBehavior>5</LoadBehavior>", content);
                Assert.True(File.Exists(dir + @"AddIn\Telerik.OpenAccess.2005.AddIn"));
                Assert.Equal(AddinGuid, Registry.GetValue(ProgIdKey, "", null));

                task.Uninstall(new Hashtable());
                Assert.Null(Registry.GetValue(ProgIdKey, "", null));
            }
            finally
            {
                if (installed != null)
                    Registry.SetValue(InstallKey, "OPENACCESSINSTALLDIR", installed);
                else
                    Registry.LocalMachine.OpenSubKey(@"Software\Telerik\OpenAccess\5.0", true)?.DeleteValue("OPENACCESSINSTALLDIR", false);
            }
        }
    }
}
