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
        public void UpgradeCheckReportsAnOutdatedRuntimeReferenceAndTheFixReplacesIt()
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
            // A reference to the runtime that names no assembly file is of an older version than the installed one.
            File.WriteAllText(projectFile, File.ReadAllText(projectFile).Replace("<Reference Include=\"System\" />",
                "<Reference Include=\"System\" /><Reference Include=\"" + typeof(Telerik.OpenAccess.Database).Assembly.GetName().Name + "\" />"));
            EnvDTE.Project project = new Dte(folder).SolutionObject.ProjectList.First();

            UpgradeProjectValidator validator = new UpgradeProjectValidator(new RichTextLogger(), null, null, project);

            Assert.True(validator.Manager.IsForUpgrade);
            LogMessage found = Assert.Single(validator.GetAnalyzeMessages());
            Assert.Equal(Severity.WARNING, found.Severity);
            Assert.Equal("Shop", found.TargetName);
            Assert.True(validator.Manager.UpgradeProject());
            Assert.False(new UpgradeProjectValidator(new RichTextLogger(), null, null, project).Manager.IsForUpgrade);
            Assert.Equal(Severity.INFO, Assert.Single(validator.GetUpgradeMessages()).Severity);
        }
    }
}
