using System;
using System.IO;
using System.Linq;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using VisualStudioStandIn;
using VSLangProj;
using Xunit;

namespace Tests.Workbench
{
    public class UpgradeReferencesTests
    {
        [Fact]
        public void OutdatedRuntimeReferenceIsReportedAndUpgraded()
        {
            string shop = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "samples", "Shop"));
            Project project = new Dte(shop).Solution.Projects.Cast<Project>().Single();
            References references = ((VSProject)project.Object).References;
            string runtime = typeof(Telerik.OpenAccess.Tools.Interfaces.ILoggerService).Assembly.GetName().Name;
            references.Add(runtime);

            UpgradeProjectValidator validator = new UpgradeProjectValidator(null, null, null, project);

            Assert.True(validator.Manager.IsForUpgrade);
            Assert.Equal(runtime, validator.GetAnalyzeMessages().Single().MessageName);
            Assert.True(validator.Manager.UpgradeProject());
            Assert.NotEqual("0.0.0.0", references.Find(runtime).Version);
            Assert.Single(validator.GetUpgradeMessages());
        }
    }
}
