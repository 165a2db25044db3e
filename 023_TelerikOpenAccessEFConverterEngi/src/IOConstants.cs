/*
 * File and folder names for the conversion wizard's log and its display assets, given as bare file
 * names with no directory part. ResourcesPath ends with a dot, so appending a file name yields a
 * dotted name such as Telerik.OpenAccess.EFConverter.Engine.Resources.Warning.png.
 */
namespace Telerik.OpenAccess.EFConverter.Engine
{
	public class IOConstants
	{
		public const string ConversionWizardLogFileName = "EFConversionLog.xml";
		public const string ConversionWizardFilesDirectory = "_EFConversionWizard_Files";
		public const string ResourcesPath = "Telerik.OpenAccess.EFConverter.Engine.Resources.";
		public const string ConversionWizardLogCSSFileName = "ConversionWizardLog.css";
		public const string ConversionWizardLogXSLTFileName = "ConversionWizardLog.xslt";
		public const string ConversionWizardMinusGifFileName = "ConversionWizard_Minus.gif";
		public const string ConversionWizardPlusGifFileName = "ConversionWizard_Plus.gif";
		public const string ConversionWizardWarningPngFileName = "Warning.png";
		public const string ConversionWizardErrorPngFileName = "Error.png";
		public const string ConversionWizardSuccessPngFileName = "Success.png";
	}
}
