/*
 * Static read-only string fields give template archive file names, one per field, each a full name
 * ending in ".zip"; the class holds no state or logic, and callers read the strings directly.
 */
namespace Telerik.OpenAccess.Extensibility
{
	public static class ProjectTemplateNames
	{
		/// <summary>
		/// Each value is the exact file name with its extension; editing a string changes the name
		/// every caller receives, while renaming a field only affects code that refers to it.
		/// </summary>
		public static readonly string ActivityLibrary = "ActivityLibrary.zip";
		public static readonly string AjaxControlExtender = "AjaxControlExtender.zip";
		public static readonly string AjaxServerControl = "AjaxServerControl.zip";
		public static readonly string ClassLibrary = "ClassLibrary.zip";
		public static readonly string ConsoleApplication = "ConsoleApplication.zip";
		public static readonly string CRWebSite = "CRWebSite.zip";
		public static readonly string CRWindowsApplication = "CRWindowsApplication.zip";
		/// <summary>
		/// Dots inside these values belong to the file name itself and only the last ".zip" is the
		/// extension; the field name drops the dot, so the value cannot be rebuilt from the field
		/// name.
		/// </summary>
		public static readonly string CSharpVSIntegrationTest = "CSharp.VSIntegrationTest.zip";
		public static readonly string CSharpVSPackageUnitTest = "CSharp.VSPackageUnitTest.zip";
		public static readonly string CustomActionCS = "CustomActionCS.zip";
		public static readonly string CustomActionVB = "CustomActionVB.zip";
		/// <summary>
		/// Language variants share one base name and differ only in a ".cs" or ".vb" segment placed
		/// before ".zip", so the two fields of a pair give different file names and must not be
		/// swapped.
		/// </summary>
		public static readonly string DynamicDataEntityFrameworkWebApplicationCS = "DynamicDataEntityFrameworkWebApplication.cs.zip";
		public static readonly string DynamicDataEntityFrameworkWebApplicationVB = "DynamicDataEntityFrameworkWebApplication.vb.zip";
		public static readonly string DynamicDataEntityFrameworkWebSiteCS = "DynamicDataEntityFrameworkWebSite.cs.zip";
		public static readonly string DynamicDataEntityFrameworkWebSiteVB = "DynamicDataEntityFrameworkWebSite.vb.zip";
		public static readonly string DynamicDataLinqToSqlWebApplicationCS = "DynamicDataLinqToSqlWebApplication.cs.zip";
		public static readonly string DynamicDataLinqToSqlWebApplicationVB = "DynamicDataLinqToSqlWebApplication.vb.zip";
		public static readonly string DynamicDataLinqToSqlWebSiteCS = "DynamicDataLinqToSqlWebSite.cs.zip";
		public static readonly string DynamicDataLinqToSqlWebSiteVB = "DynamicDataLinqToSqlWebSite.vb.zip";
		public static readonly string EmptyProject = "EmptyProject.zip";
		public static readonly string EmptyWeb = "EmptyWeb.zip";
		public static readonly string EmptyWorkflowProject = "EmptyWorkflowProject.zip";
		/// <summary>
		/// These values contain spaces, so a path or argument built from them has to keep the whole
		/// name together, for example by quoting it on a command line.
		/// </summary>
		public static readonly string IntegrationServicesScriptComponent = "Integration Services Script Component.zip";
		public static readonly string IntegrationServicesScriptTask = "Integration Services Script Task.zip";
		public static readonly string JustMockTestProject = "JustMockTestProject.zip";
		public static readonly string ReportApplication = "ReportApplication.zip";
		public static readonly string RssService = "RssService.zip";
		public static readonly string SequentialWorkflowConsoleApplication = "SequentialWorkflowConsoleApplication.zip";
		public static readonly string SequentialWorkflowLibrary = "SequentialWorkflowLibrary.zip";
		public static readonly string SequentialWorkflowServiceLibrary = "SequentialWorkflowServiceLibrary.zip";
		/// <summary>
		/// Values here hold spaces and parentheses that the field names leave out; the VB field's
		/// value carries "(VB)" between the project words and the year.
		/// </summary>
		public static readonly string SilverlightUnitTestProjectVB2008 = "Silverlight Unit Test Project (VB) 2008.zip";
		public static readonly string SilverlightUnitTestProject2008 = "Silverlight Unit Test Project 2008.zip";
		public static readonly string SilverlightClassLibrary = "SilverlightClassLibrary.zip";
		public static readonly string SilverlightProject = "SilverlightProject.zip";
		public static readonly string SilverlightScriptWeb = "SilverlightScriptWeb.zip";
		public static readonly string SLNavApplication = "SLNavApplication.zip";
		public static readonly string SmartDeviceClassLibrary = "SmartDeviceClassLibrary.zip";
		public static readonly string SmartDeviceConsoleApplication = "SmartDeviceConsoleApplication.zip";
		public static readonly string SmartDeviceEmptyProject = "SmartDeviceEmptyProject.zip";
		public static readonly string SmartDeviceTestProject = "SmartDeviceTestProject.zip";
		public static readonly string SmartDeviceWindowsApplication = "SmartDeviceWindowsApplication.zip";
		public static readonly string SmartDeviceWindowsControlLibrary = "SmartDeviceWindowsControlLibrary.zip";
		public static readonly string SqlServerLib = "SqlServerLib.zip";
		public static readonly string StateMachineWorkflowConsoleApplication = "StateMachineWorkflowConsoleApplication.zip";
		public static readonly string StateMachineWorkflowLibrary = "StateMachineWorkflowLibrary.zip";
		public static readonly string StateMachineWorkflowServiceLibrary = "StateMachineWorkflowServiceLibrary.zip";
		
		/// <summary>
		/// These two names sit apart from the surrounding fields but follow the same pattern of one
		/// full file name per field.
		/// </summary>
		public static readonly string TelerikCSTestProject = "TelerikCSTestProject.zip";
		public static readonly string TelerikVBTestProject = "TelerikVBTestProject.zip";
		
		public static readonly string TestProject = "TestProject.zip";
		public static readonly string VisualBasicVSIntegrationTest = "VisualBasic.VSIntegrationTest.zip";
		public static readonly string VisualBasicVSPackageUnitTest = "VisualBasic.VSPackageUnitTest.zip";
		public static readonly string VSTO90InfoPathFormTemplate = "VSTO90InfoPathFormTemplate.zip";
		/// <summary>
		/// Year-tagged names come in separate fields per year, so a 2003 and a 2007 variant of the
		/// same kind are two different file names.
		/// </summary>
		public static readonly string VSTOExcel2003AddIn = "VSTOExcel2003AddIn.zip";
		public static readonly string VSTOExcel2003Template = "VSTOExcel2003Template.zip";
		public static readonly string VSTOExcel2003Workbook = "VSTOExcel2003Workbook.zip";
		public static readonly string VSTOExcel2007AddIn = "VSTOExcel2007AddIn.zip";
		public static readonly string VSTOExcel2007Template = "VSTOExcel2007Template.zip";
		public static readonly string VSTOExcel2007Workbook = "VSTOExcel2007Workbook.zip";
		public static readonly string VSTOInfoPath2007AddIn = "VSTOInfoPath2007AddIn.zip";
		public static readonly string VSTOOutlook2003AddIn = "VSTOOutlook2003AddIn.zip";
		public static readonly string VSTOOutlook2007AddIn = "VSTOOutlook2007AddIn.zip";
		public static readonly string VSTOPowerPoint2003AddIn = "VSTOPowerPoint2003AddIn.zip";
		public static readonly string VSTOPowerPoint2007AddIn = "VSTOPowerPoint2007AddIn.zip";
		public static readonly string VSTOProject2003AddIn = "VSTOProject2003AddIn.zip";
		public static readonly string VSTOProject2007AddIn = "VSTOProject2007AddIn.zip";
		public static readonly string VSTOSharePoint2007WFSequential = "VSTOSharePoint2007WFSequential.zip";
		public static readonly string VSTOSharePoint2007WFStateMachine = "VSTOSharePoint2007WFStateMachine.zip";
		public static readonly string VSTOVisio2003AddIn = "VSTOVisio2003AddIn.zip";
		public static readonly string VSTOVisio2007AddIn = "VSTOVisio2007AddIn.zip";
		public static readonly string VSTOWord2003AddIn = "VSTOWord2003AddIn.zip";
		public static readonly string VSTOWord2003Document = "VSTOWord2003Document.zip";
		public static readonly string VSTOWord2003Template = "VSTOWord2003Template.zip";
		public static readonly string VSTOWord2007AddIn = "VSTOWord2007AddIn.zip";
		public static readonly string VSTOWord2007Document = "VSTOWord2007Document.zip";
		public static readonly string VSTOWord2007Template = "VSTOWord2007Template.zip";
		public static readonly string WAPService = "WAPService.zip";
		public static readonly string WcfServiceLibrary = "WcfServiceLibrary.zip";
		/// <summary>
		/// WebApplication and WebApplicationProject are distinct file names, as are WebService and
		/// WebServiceProject, so choosing the similar-looking field gives a different archive name.
		/// </summary>
		public static readonly string WebApplication = "WebApplication.zip";
		public static readonly string WebApplicationProject = "WebApplicationProject.zip";
		public static readonly string WebControl = "WebControl.zip";
		public static readonly string WebControlLibrary = "WebControlLibrary.zip";
		public static readonly string WebService = "WebService.zip";
		public static readonly string WebServiceProject = "WebServiceProject.zip";
		public static readonly string WebWCFService = "WebWCFService.zip";
		public static readonly string WindowsApplication = "WindowsApplication.zip";
		public static readonly string WindowsControl = "WindowsControl.zip";
		public static readonly string WindowsControlLibrary = "WindowsControlLibrary.zip";
		public static readonly string WindowsService = "WindowsService.zip";
		public static readonly string WixBundleProject = "WixBundleProject.zip";
		public static readonly string WixLibrary = "WixLibrary.zip";
		public static readonly string WixMergeModule = "WixMergeModule.zip";
		public static readonly string WixProject = "WixProject.zip";
		public static readonly string WPFApplication = "WPFApplication.zip";
		public static readonly string WPFBrowserApplication = "WPFBrowserApplication.zip";
		public static readonly string WPFControlLibrary = "WPFControlLibrary.zip";
		public static readonly string WPFCustomControl = "WPFCustomControl.zip";
		public static readonly string WPFCustomControlLibrary = "WPFCustomControlLibrary.zip";
	}
}
