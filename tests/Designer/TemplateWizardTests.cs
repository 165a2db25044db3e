using System.Collections.Generic;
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
    }
}
