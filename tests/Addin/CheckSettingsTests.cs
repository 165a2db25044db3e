/*
 * Runs two settings validators directly: ConfigFileValidator with a counting check delegate and a
 * small IProject, and ProjectReferenceValidator through the add-in's AddinValidator on a VAProject
 * built by reflection over a copied sample. Both loggers use LogMode.Simple.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class CheckSettingsTests
    {
        /// <summary>
        /// Reports an enabled, non-web project named Shop; the name comes back as the messages'
        /// TargetName.
        /// </summary>
        private class ShopProject : IProject
        {
            public string Name { get { return "Shop"; } }
            public bool IsEnabled() { return true; }
            public bool IsWebSite() { return false; }
        }

        [Fact]
        public void ConfigValidatorReportsAMissingConfigFileAndChecksAnExistingOne()
        {
            RichTextLogger logger = new RichTextLogger();
            logger.LoggerMode = LogMode.Simple;
            int checks = 0;
            // The delegate counts its calls and reports no issues, so checks shows whether the
            // validator went on to check the file's content.
            ConfigFileValidator validator = new ConfigFileValidator(logger, v => { checks++; return new List<LogMessage>(); }, null, new ShopProject());

            // The random folder is never created, so the file cannot exist.
            validator.ConfigFileFullName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "App.config");
            IList<LogMessage> broken = validator.check(null);

            LogMessage message = Assert.Single(broken);
            Assert.Equal(Severity.WARNING, message.Severity);
            Assert.Equal("Shop", message.TargetName);
            Assert.Equal("Manual", message.FixProvider);
            // A missing file gives one warning that needs a manual fix, and the content check is
            // not called.
            Assert.Equal(0, checks);

            // GetTempFileName creates an empty file, which is then filled with a config holding an
            // openaccess section.
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><openaccess/></configuration>");
            validator.ConfigFileFullName = config;
            Assert.Empty(validator.check(null));
            // With the file present, check calls the delegate once; since the delegate returns
            // nothing, no message is reported.
            Assert.Equal(1, checks);
        }

        [Fact]
        public void AConfigReferenceWhoseAssemblyTheProjectLacksIsAnIssueInSimpleMode()
        {
            string folder = Samples.CopyOfShop();
            string config = Path.Combine(folder, "Shop", "App.config");
            // The config references an assembly named Missing, which the sample project does not
            // reference.
            File.WriteAllText(config, "<configuration><openaccess><references><reference assemblyname=\"Missing\" /></references></openaccess></configuration>");
            EnvDTE.Project project = new Dte(folder).SolutionObject.ProjectList.First();
            Assembly addin = typeof(Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80).Assembly;
            // VAProject is built through its non-public instance constructor from null and the
            // first project of a Dte opened on the copy.
            IProject vaProject = (IProject)Activator.CreateInstance(addin.GetType("Telerik.OpenAccess.Sdk.Addin.Model.VAProject"), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { null, project }, null);
            RichTextLogger logger = new RichTextLogger();
            logger.LoggerMode = LogMode.Simple;
            ProjectReferenceValidator validator = new ProjectReferenceValidator(logger, null, null, vaProject);
            validator.ConfigFileFullName = config;

            // ProjectReferenceCheck is static and takes the validator; its outcome is read from
            // CheckStatus rather than from a return value.
            addin.GetType("Telerik.OpenAccess.Sdk.Addin.CheckSettings.AddinValidator").GetMethod("ProjectReferenceCheck").Invoke(null, new object[] { validator });

            Assert.Equal(CheckStatus.FoundIssues, validator.CheckStatus);
        }
    }
}
