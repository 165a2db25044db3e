using System.Collections.Generic;
using Microsoft.VisualStudio.TemplateWizard;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Designer
{
    public class WebProjectTemplateWizardTests
    {
        private class WebWizard : WebProjectTemplateWizard
        {
            public string WebProjectName
            {
                get { return this.webProjectName; }
            }
        }

        [Fact]
        public void WebProjectIsNamedAfterTheModelProjectWithoutItsLastModel()
        {
            var tokens = new Dictionary<string, string> { { "$safeprojectname$", "ModelShopModel" }, { "$destinationdirectory$", "/solution/ModelShopModel" } };
            var wizard = new WebWizard();
            wizard.RunStarted(new Dte("../../../../samples/Shop"), tokens, WizardRunKind.AsMultiProject, new object[0]);

            Assert.Equal("ModelShop", wizard.WebProjectName);
        }
    }
}
