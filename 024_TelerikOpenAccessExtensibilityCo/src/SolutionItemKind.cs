namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Enumeration representing the runtime host type the project or website is associated with.
    /// </summary>
    public enum SolutionItemKind
    {
        /// <summary>
        /// Unknown solution item.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Simple folder in the solution.
        /// </summary>
        Directory = 1,

        /// <summary>
        /// Windows project.
        /// </summary>
        Windows = 2,

        /// <summary>
        /// ASP.NET Web Application Project.
        /// </summary>
        WebApplication = 3,

        /// <summary>
        /// ASP.NET Web Site Project.
        /// </summary>
        WebSite = 4,

        /// <summary>
        /// Distributed system project.
        /// </summary>
        DistributedSystem = 5,

        /// <summary>
        /// Windows Communication Foundation project.
        /// </summary>
        WCF = 6,

        /// <summary>
        /// Windows Presentation Foundation project.
        /// </summary>
        WPF = 7,

        /// <summary>
        /// Visual database tools project.
        /// </summary>
        VisualDatabaseTools = 8,

        /// <summary>
        /// Database project.
        /// </summary>
        Database = 9,

        /// <summary>
        /// Test project.
        /// </summary>
        Test = 10,

        /// <summary>
        /// Smart device project.
        /// </summary>
        Legacy2003SmartDevice = 11,

        /// <summary>
        /// Smart device project.
        /// </summary>
        SmartDevice = 12,

        /// <summary>
        /// Workflow project.
        /// </summary>
        Workflow = 13,

        /// <summary>
        /// Deployment merge module project.
        /// </summary>
        DeploymentMergeModule = 14,

        /// <summary>
        /// Deployment CAB project.
        /// </summary>
        DeploymentCab = 15,

        /// <summary>
        /// Deployment setup project.
        /// </summary>
        DeploymentSetup = 16,

        /// <summary>
        /// Deployment smart device CAB project.
        /// </summary>
        DeploymentSmartDeviceCab = 17,

        /// <summary>
        /// Visual Studio Tools for Applications (VSTA) project.
        /// </summary>
        VSTA = 18,

        /// <summary>
        /// Visual Studio Tools for Office (VSTO) project.
        /// </summary>
        VSTO = 19,

        /// <summary>
        /// Shared Point Workflow project.
        /// </summary>
        SharePointWorkflow = 20,

        /// <summary>
        /// XNA Game Studio 3.0 Windows 360 Project.
        /// </summary>
        XNAWindows = 21,

        /// <summary>
        /// XNA Game Studio 3.0 XBox360 Project.
        /// </summary>
        XNAXBox = 22,

        /// <summary>
        /// XNA Game Studio 3.0 Zune Project.
        /// </summary>
        XNAZune = 23,

        /// <summary>
        /// Shared Point 2010 Project.
        /// </summary>
        SharePoint = 24,

        /// <summary>
        /// Silverlight Application Project.
        /// </summary>
        Silverlight = 25,

        // Names the solution model code of part 002 uses for the same values.
        SolutionDirectory = Directory, WinFormsApplication = Windows, WindowsProject = Windows,
        WebApplicationProject = WebApplication, WebSiteProject = WebSite, WcfApplication = WCF, WcfProject = WCF,
        WpfApplication = WPF, WpfProject = WPF, SilverlightApplication = Silverlight, SilverlightApplicationProject = Silverlight
    }
}
