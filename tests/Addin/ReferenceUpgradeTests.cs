/*
 * Checks that UpgradeProjectValidator flags a project whose runtime reference names no assembly
 * file, and that its manager's upgrade fixes it. The test edits a copy of the Shop sample and
 * loads the project through Dte. It then expects one warning from analysis, a successful
 * UpgradeProject, nothing left to upgrade for a fresh validator, and one info message from the
 * upgrade.
 */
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
            string folder = Samples.CopyOfShop();
            string projectFile = Path.Combine(folder, "Shop", "Shop.csproj");
            // A reference to the runtime that names no assembly file is of an older version than the installed one.
            File.WriteAllText(projectFile, File.ReadAllText(projectFile).Replace("<Reference Include=\"System\" />",
                "<Reference Include=\"System\" /><Reference Include=\"" + typeof(Telerik.OpenAccess.Database).Assembly.GetName().Name + "\" />"));
            // A new Dte reads the edited file, so the project it lists includes the inserted
            // Reference.
            EnvDTE.Project project = new Dte(folder).SolutionObject.ProjectList.First();

            UpgradeProjectValidator validator = new UpgradeProjectValidator(new RichTextLogger(), null, null, project);

            Assert.True(validator.Manager.IsForUpgrade);
            LogMessage found = Assert.Single(validator.GetAnalyzeMessages());
            Assert.Equal(Severity.WARNING, found.Severity);
            Assert.Equal("Shop", found.TargetName);
            Assert.True(validator.Manager.UpgradeProject());
            // A second validator on the same project reads its state again, and after the upgrade
            // IsForUpgrade is false.
            Assert.False(new UpgradeProjectValidator(new RichTextLogger(), null, null, project).Manager.IsForUpgrade);
            // The upgrade messages come from the first validator, the one whose manager ran the
            // upgrade.
            Assert.Equal(Severity.INFO, Assert.Single(validator.GetUpgradeMessages()).Severity);
        }
    }
}
