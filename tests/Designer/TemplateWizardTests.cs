/*
 * Runs the project and item template wizards against the sample solution. The multi-project root
 * wizard must run before the child wizard, because the child's tokens are checked for values taken
 * from the root's run. The item wizard test first points the registry at an empty plug-in folder,
 * then gives the wizard a name that is not rlinq and expects a COMException.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.TemplateWizard;
using Microsoft.Win32;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Designer
{
    public class TemplateWizardTests
    {
        [Fact]
        public void ChildProjectGetsTheRootProjectsSafeNameAndTheProductVersion()
        {
            Dte dte = new Dte("../../../../samples/Shop");
            var root = new Dictionary<string, string> { { "$safeprojectname$", "Shop" } };
            // The root run receives "Shop" as its safe project name; the child run that follows
            // must pick this up.
            new MultiProjectTemplateWizard().RunStarted(dte, root, WizardRunKind.AsMultiProject, new object[0]);

            var child = new Dictionary<string, string> { { "$safeprojectname$", "Shop.Model" } };
            var wizard = new MultiProjectTemplateWizardChild();
            wizard.RunStarted(dte, child, WizardRunKind.AsNewProject, new object[0]);
            // RunFinished follows RunStarted, in the order the template engine calls them, and the
            // tokens are checked afterwards.
            wizard.RunFinished();

            Assert.Equal("Shop", child["$basesafeprojectpath$"]);
            Assert.Equal(typeof(MultiProjectTemplateWizardChild).Assembly.GetName().Version.ToString(), child["$productversion$"]);
        }

        [Fact]
        public void AModelItemNotNamedRlinqAbortsTheTemplate()
        {
            // The wizard loads the designer package first, which reads the setup's plug-in folder.
            string install = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(install, "dsl2010", "Extensibility\\"));
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0", "OPENACCESSINSTALLDIR", install);
            // The item name ends in .txt rather than .rlinq, and that is the case that must abort.
            var tokens = new Dictionary<string, string> { { "$rootname$", "Orders.txt" } };
            IWizard wizard = new ModelItemWizard();
            COMException e = Assert.Throws<COMException>(() => wizard.RunStarted(new Dte(Samples.CopyOfShop()).Proxy, tokens, WizardRunKind.AsNewItem, new object[0]));
            Assert.Equal(unchecked((int)0x80004004), e.HResult);
        }
    }
}
