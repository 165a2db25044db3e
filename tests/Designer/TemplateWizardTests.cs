using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.TemplateWizard;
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
            new MultiProjectTemplateWizard().RunStarted(dte, root, WizardRunKind.AsMultiProject, new object[0]);

            var child = new Dictionary<string, string> { { "$safeprojectname$", "Shop.Model" } };
            var wizard = new MultiProjectTemplateWizardChild();
            wizard.RunStarted(dte, child, WizardRunKind.AsNewProject, new object[0]);
            wizard.RunFinished();

            Assert.Equal("Shop", child["$basesafeprojectpath$"]);
            Assert.Equal(typeof(MultiProjectTemplateWizardChild).Assembly.GetName().Version.ToString(), child["$productversion$"]);
        }

        [Fact]
        public void AModelItemNotNamedRlinqAbortsTheTemplate()
        {
            var tokens = new Dictionary<string, string> { { "$rootname$", "Orders.txt" } };
            IWizard wizard = new ModelItemWizard();
            COMException e = Assert.Throws<COMException>(() => wizard.RunStarted(new Dte(Samples.CopyOfShop()).Proxy, tokens, WizardRunKind.AsNewItem, new object[0]));
            Assert.Equal(unchecked((int)0x80004004), e.HResult);
        }
    }
}
