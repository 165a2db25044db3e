using System;
using System.IO;
using System.Linq;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class ReferenceUpgradeTests
    {
        [Fact]
        public void UpgradeCheckReportsOutdatedRuntimeReferencesOnceAndTheFixRewritesThem()
        {
            string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "samples", "Shop"));
            string folder = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(folder, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            string projectFile = Path.Combine(folder, "Shop", "Shop.csproj");
            File.WriteAllText(projectFile, File.ReadAllText(projectFile).Replace("<Reference Include=\"System\" />",
                "<Reference Include=\"Telerik.OpenAccess, Version=4.0.3.0, Culture=neutral\" /><Reference Include=\"Telerik.OpenAccess.35.Extensions, Version=4.0.3.0, Culture=neutral\" />"));
            Dte dte = new Dte(folder);

            UpgradeProjectValidator validator = new UpgradeProjectValidator(new RichTextLogger(), null, null, dte.SolutionObject.ProjectList.First());

            Assert.True(validator.Manager.IsForUpgrade);
            LogMessage found = Assert.Single(validator.GetAnalyzeMessages());
            Assert.Equal(Severity.WARNING, found.Severity);
            Assert.Equal("Shop", found.TargetName);
            Assert.True(validator.Manager.UpgradeProject());
            Assert.False(validator.Manager.IsForUpgrade);
            Assert.DoesNotContain("Version=4.0.3.0", File.ReadAllText(projectFile));
            Assert.Equal(Severity.INFO, Assert.Single(validator.GetUpgradeMessages()).Severity);
        }
    }
}
