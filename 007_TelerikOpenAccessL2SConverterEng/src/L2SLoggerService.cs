/*
 * Specializes the shared LoggerService for the conversion wizard log. The log XML gets an
 * xml-stylesheet instruction pointing at ConversionWizardLog.xslt inside a
 * _L2SConversionWizard_Files folder, and DeployResources writes that stylesheet, its CSS and its
 * images into the same folder beside the log file. The folder name appears in both methods and
 * must stay identical, since the href is resolved relative to the log.
 */
using System.IO;
using System.Xml.Linq;
using Telerik.OpenAccess.Converters.Common;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
    public class L2SLoggerService : LoggerService
    {
        public L2SLoggerService() { }

        /// <summary>
        /// Gives the resource folder next to the log file; a bare file name has an empty directory
        /// part, so the folder then becomes relative to the current directory.
        /// </summary>
        private string GetDeploymentDirectory(string fileName)
        {
            return Path.Combine(Path.GetDirectoryName(fileName), "_L2SConversionWizard_Files");
        }

        protected override XProcessingInstruction GetProcessingInstruction()
        {
            // The href is relative, so the stylesheet is looked up against the log file's own
            // location.
            return new XProcessingInstruction("xml-stylesheet", string.Format("type='text/xsl' href='{0}/{1}'", "_L2SConversionWizard_Files", "ConversionWizardLog.xslt"));
        }

        protected override void DeployResources(string logFileName)
        {
            var deploymentDirectory = this.GetDeploymentDirectory(logFileName);
            if (!Directory.Exists(deploymentDirectory))
            {
                Directory.CreateDirectory(deploymentDirectory);
            }

            // Each call passes a file name, the target folder, the manifest resource namespace
            // prefix, and this type.
            DeployLogResource("ConversionWizardLog.css", deploymentDirectory, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(L2SLoggerService));
            DeployLogResource("ConversionWizardLog.xslt", deploymentDirectory, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(L2SLoggerService));

            DeployLogResource("ConversionWizard_Minus.gif", deploymentDirectory, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(L2SLoggerService));
            DeployLogResource("ConversionWizard_Plus.gif", deploymentDirectory, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(L2SLoggerService));

            DeployLogResource("Success.png", deploymentDirectory, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(L2SLoggerService));
            DeployLogResource("Warning.png", deploymentDirectory, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(L2SLoggerService));
            DeployLogResource("Error.png", deploymentDirectory, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(L2SLoggerService));
        }
    }
}
