/*
 * Supplies the base logger with two log-specific pieces: an xml-stylesheet processing instruction
 * and a step that deploys the log's styling files. The stylesheet href and the folder built by
 * GetDeploymentDirectory use the same relative folder name, so the two must change together for
 * the log to find its XSLT.
 */
using System.IO;
using System.Xml.Linq;

using Telerik.OpenAccess.Converters.Common;

namespace Telerik.OpenAccess.EFConverter.Engine
{
    public class EFLoggerService : LoggerService
    {
        public EFLoggerService()
            : base()
        {
        }

        /// <summary>
        /// For a log at C:\out\log.xml this yields C:\out\_EFConversionWizard_Files.
        /// </summary>
        private string GetDeploymentDirectory(string fileName)
        {
            // This way the directory will be created in the directory of the output file
            return Path.Combine(Path.GetDirectoryName(fileName), "_EFConversionWizard_Files");
        }

        protected override XProcessingInstruction GetProcessingInstruction()
        {
            // The href is relative, so it resolves against the log file's own directory, which is
            // where DeployResources puts the XSLT.
            return new XProcessingInstruction("xml-stylesheet", string.Format("type='text/xsl' href='{0}/{1}'", "_EFConversionWizard_Files", "ConversionWizardLog.xslt"));
        }

        protected override void DeployResources(string logFileName)
        {
            string deploymentDirectory = this.GetDeploymentDirectory(logFileName);

            // The folder is created only when missing; an existing folder is reused as is.
            if (!Directory.Exists(deploymentDirectory))
            {
                Directory.CreateDirectory(deploymentDirectory);
            }

            // Each resource goes through the inherited DeployLogResource with the same name prefix
            // and this type; the XSLT named in the processing instruction is one of these seven
            // files.
            DeployLogResource("ConversionWizardLog.css", deploymentDirectory, "Telerik.OpenAccess.EFConverter.Engine.Resources.", typeof(EFLoggerService));

            DeployLogResource("ConversionWizardLog.xslt", deploymentDirectory, "Telerik.OpenAccess.EFConverter.Engine.Resources.", typeof(EFLoggerService));

            DeployLogResource("ConversionWizard_Minus.gif", deploymentDirectory, "Telerik.OpenAccess.EFConverter.Engine.Resources.", typeof(EFLoggerService));

            DeployLogResource("ConversionWizard_Plus.gif", deploymentDirectory, "Telerik.OpenAccess.EFConverter.Engine.Resources.", typeof(EFLoggerService));

            DeployLogResource("Success.png", deploymentDirectory, "Telerik.OpenAccess.EFConverter.Engine.Resources.", typeof(EFLoggerService));

            DeployLogResource("Warning.png", deploymentDirectory, "Telerik.OpenAccess.EFConverter.Engine.Resources.", typeof(EFLoggerService));

            DeployLogResource("Error.png", deploymentDirectory, "Telerik.OpenAccess.EFConverter.Engine.Resources.", typeof(EFLoggerService));
        }
    }
}
