/*
 * String constants naming a log file, a directory, a resource name prefix, and the stylesheet,
 * transform and image files, kept in one place so these names are defined once.
 */
namespace Telerik.OpenAccess.L2SConverter.Engine
{
    public class IOConstants
    {
        public const string ConversionWizardLogFileName = "L2SConversionLog.xml";
        public const string ConversionWizardFilesDirectory = "_L2SConversionWizard_Files";
        /// <summary>
        /// Ends with a dot, so appending a file name below gives a dotted name such as
        /// "Telerik.OpenAccess.L2SConverter.Engine.Resources.Warning.png".
        /// </summary>
        public const string ResourcesPath = "Telerik.OpenAccess.L2SConverter.Engine.Resources.";
        public const string ConversionWizardLogCSSFileName = "ConversionWizardLog.css";
        public const string ConversionWizardLogXSLTFileName = "ConversionWizardLog.xslt";
        public const string ConversionWizardMinusGifFileName = "ConversionWizard_Minus.gif";
        public const string ConversionWizardPlusGifFileName = "ConversionWizard_Plus.gif";
        public const string ConversionWizardWarningPngFileName = "Warning.png";
        public const string ConversionWizardErrorPngFileName = "Error.png";
        public const string ConversionWizardSuccessPngFileName = "Success.png";
    }
}
