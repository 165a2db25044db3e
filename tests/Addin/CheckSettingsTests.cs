/*
 * Checks ConfigFileValidator on a stub project. With a config path that does not exist, it returns
 * one manual-fix warning for the project and does not call its check delegate. Pointed at an
 * existing file, it calls the delegate once and returns its empty result.
 */
using System.Collections.Generic;
using System.IO;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;
using Xunit;

namespace Tests.Addin
{
    public class CheckSettingsTests
    {
        /// <summary>
        /// Minimal IProject whose name the validator reports as the message's TargetName.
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
            // The delegate counts its calls and reports nothing, so the counter shows whether the
            // validator went on to check the file.
            ConfigFileValidator validator = new ConfigFileValidator(logger, v => { checks++; return new List<LogMessage>(); }, null, new ShopProject());

            // A random folder under the temp path that is never created, so the file cannot exist.
            validator.ConfigFileFullName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "App.config");
            IList<LogMessage> broken = validator.check(null);

            LogMessage message = Assert.Single(broken);
            Assert.Equal(Severity.WARNING, message.Severity);
            Assert.Equal("Shop", message.TargetName);
            Assert.Equal("Manual", message.FixProvider);
            Assert.Equal(0, checks);

            // GetTempFileName creates the file, which is then given a minimal config with an
            // openaccess element.
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><openaccess/></configuration>");
            validator.ConfigFileFullName = config;
            Assert.Empty(validator.check(null));
            Assert.Equal(1, checks);
        }
    }
}
