/*
 * Writes the upgrade wizard's XML log so that it opens with a stylesheet and its supporting files.
 * The stylesheet instruction points to the XSLT by a relative path, a "_ConvertModelWizard_Files"
 * folder and the file name. DeployResources creates that same folder beside the log file and
 * copies the CSS, the XSLT and five images into it, so the href resolves relative to wherever the
 * log is saved.
 */
using System;
using Telerik.OpenAccess.Converters.Common;
using System.Xml.Linq;
using System.IO;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
    public class UpgradeModelLoggerService : LoggerService
    {
        private const string ConvertModelWizardFiels = "_ConvertModelWizard_Files";
        private const string ResourcesPath = "Telerik.OpenAccess.Upgrade.Engine.Resources.";
        private const string XsltFileName = @"UpgradeWizardLog.xslt";
        private const string CssFileName = "UpgradeWizardLog.css";

        public UpgradeModelLoggerService()
        {
        }

        private String GetDeploymentDirectory(string fileName)
        {
            string deployPath = Path.Combine(Path.GetDirectoryName(fileName), ConvertModelWizardFiels);
            return deployPath;
        }

        protected override XProcessingInstruction GetProcessingInstruction()
        {
            //<?xml-stylesheet type="text/xsl" href="log.xslt"?>
            return new XProcessingInstruction("xml-stylesheet", string.Format("type='text/xsl' href='{0}/{1}'", ConvertModelWizardFiels, XsltFileName));
        }

        protected override void DeployResources(string logFileName)
        {
            string deployPath = GetDeploymentDirectory(logFileName);

            // The folder has to exist before any resource is written into it.
            if (!Directory.Exists(deployPath))
            {
                Directory.CreateDirectory(deployPath);
            }

            // The stylesheet files come from the resource prefix and assembly type of this upgrade
            // tool, while the images below use another prefix and type.
            DeployLogResource(CssFileName, deployPath, ResourcesPath, typeof(ReferenceUpgradeManager));
            DeployLogResource(XsltFileName, deployPath, ResourcesPath, typeof(ReferenceUpgradeManager));
            DeployLogResource("ConversionWizard_Minus.gif", deployPath, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(Telerik.OpenAccess.L2SConverter.Engine.L2SLoggerService));
            DeployLogResource("ConversionWizard_Plus.gif", deployPath, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(Telerik.OpenAccess.L2SConverter.Engine.L2SLoggerService));
            DeployLogResource("Success.png", deployPath, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(Telerik.OpenAccess.L2SConverter.Engine.L2SLoggerService));
            DeployLogResource("Warning.png", deployPath, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(Telerik.OpenAccess.L2SConverter.Engine.L2SLoggerService));
            DeployLogResource("Error.png", deployPath, "Telerik.OpenAccess.L2SConverter.Engine.Resources.", typeof(Telerik.OpenAccess.L2SConverter.Engine.L2SLoggerService));
        }
    }
}
