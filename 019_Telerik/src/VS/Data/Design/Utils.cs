using System;
using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using IVsProject = Microsoft.VisualStudio.Shell.Interop.IVsProject;
using IVsTextLines = Microsoft.VisualStudio.TextManager.Interop.IVsTextLines;
using Microsoft.Win32;
using System.IO;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.CodeGeneration;
using Microsoft.VisualStudio.Shell;
using System.Xml;
using System.Reflection;
using Microsoft.VSDesigner.Data.Local;
using System.Globalization;
using Microsoft.Build.BuildEngine;
using System.Collections;
using EnvDTE80;
using System.Windows.Forms;
using VSLangProj;
using VSLangProj80;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using System.CodeDom.Compiler;
using Telerik.OpenAccess.Common.UI;
using Microsoft.VisualStudio.Shell.Design;
using Microsoft.VisualStudio.Data.Services;
using System.Data;
using System.Xml.Linq;
using System.Linq;
using VsWebSite;
using MsVsShell = Microsoft.VisualStudio.Shell;
using Telerik.OpenAccess.Data.Common;
using Telerik.Data.Extensions;
using Telerik.OpenAccess.Config.Sql;
using ConnectionString = Telerik.OpenAccess.Sdk.Design.Wizards.ConnectionString;
using Engine = Microsoft.Build.BuildEngine.Engine;

namespace Telerik.VS.Data.Design
{
	/// <summary>
	/// Represents a helper class. 
	/// </summary>
    public static partial class Utils
    {
        #region Constants
        /// <summary>
        /// The name of the RLinq build action.
        /// </summary>
		public const string DeployAndBuildActionName = "OpenAccessDeploy";
        /// <summary>
        /// The name of the RLinq custom tool that generates code.
        /// </summary>
        public const string CodeGenToolName = "MetaModelCodeGenerator";
        #endregion

        #region Fields

        private const string importProject = "$(MSBuildExtensionsPath)\\OpenAccess.targets";

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Display the help page with the specified context help keyword.
        /// </summary>
        public static void DisplayHelpTopic(string helpKeyword)
        {
            // A null keyword, or the absence of the help service, shows nothing and raises no
            // error.
            if (helpKeyword != null)
            {
                Microsoft.VisualStudio.VSHelp80.Help2 help = ServiceLocator.Help;

                if (help != null)
                {
                    bool focused = false;

                    try
                    {
                        // F1 lookup is tried first. The plain keyword lookup runs only if that
                        // throws a COM error.
                        help.DisplayTopicFromF1Keyword(helpKeyword);
                        focused = true;
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                    }

                    if (!focused)
                    {
                        try
                        {
                            help.DisplayTopicFromKeyword(helpKeyword);
                        }
                        catch (System.Runtime.InteropServices.COMException)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the full path to the product installation directory.
        /// </summary>
        /// <returns></returns>
        public static string GetProductInstallDirectoryFromRegistry()
        {
            string key = "SOFTWARE\\Telerik\\OpenAccess\\5.0";
            string keywow6432Node = "SOFTWARE\\Wow6432Node\\Telerik\\OpenAccess\\5.0";
            string value = "OPENACCESSINSTALLDIR";

            // The native registry view is checked first. The Wow6432Node path is a fallback for a
            // 32-bit install's key seen from a 64-bit view.
            RegistryKey Key = Registry.LocalMachine.OpenSubKey(key);

            if (Key == null)
            {
                Key = Registry.LocalMachine.OpenSubKey(keywow6432Node);
            }

			if (Key != null)
            {
                // A missing value returns an empty string. A value of a non-string kind also gives
                // null via the as-cast, so callers should treat null and empty alike.
                return Key.GetValue(value, string.Empty) as string;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the full name of the Includes Directory.
        /// </summary>
        /// <param name="projectLanguage"></param>
        /// <returns></returns>
        public static string GetIncludesDirectory(string projectLanguage)
        {
			string overallPath = GetAbsoluteDslDirPath();
			string includesRelativePath = GetIncludesRelativePath(projectLanguage);

			string fullPath = Path.Combine(overallPath, includesRelativePath);

			return fullPath;
        }

        /// <summary>
        /// Returns the relative path of the templates directory for the specified code model language.
        /// </summary>
        /// <param name="projectLanguage">The code model language guid.</param>
        /// <returns></returns>
        private static string GetIncludesRelativePath(string projectLanguage)
        {
            // These compare exact code-model language GUID strings, case-sensitive. Any other
            // casing or language throws below.
            if (projectLanguage == "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}")
            {
                return "CodeGenerationTemplates\\CSharp\\";
            }

            if (projectLanguage == "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}")
            {
                return "CodeGenerationTemplates\\VisualBasic\\";
            }

            throw new InvalidOperationException("Unknown project language.");
        }

		/// <summary>
		/// Returns the DSL root directory that contains the ".dsl", "CodeGenerationTemplates", "Extensibility" subdirectories.
		/// </summary>
		/// <returns></returns>
		public static string GetDslRootDirectory()
		{
			string dslRootDirectory = string.Empty;
            dslRootDirectory = "dsl2010";
			return dslRootDirectory;
		}

        /// <summary>
        /// Returns the full name of the DSL root directory that contains the ".dsl", "CodeGenerationTemplates", "Extensibility" subdirectories.
        /// </summary>
        /// <returns></returns>
        public static string GetAbsoluteDslDirPath()
        {
            string installDir = GetProductInstallDirectoryFromRegistry();

            // Every path under the install directory depends on this. Failing here stops the code
            // from combining paths relative to the current directory.
            if (string.IsNullOrEmpty(installDir))
            {
                throw new InvalidOperationException("The product install directory can not be located.");
            }

            // For example, an install dir "C:\P" gives "C:\P\dsl2010".
            string dslDir = Path.Combine(installDir, Utils.GetDslRootDirectory());

            return dslDir;
        }

        /// <summary>
        /// Returns the full name of the RLinq extensibility directory.
        /// </summary>
        /// <returns></returns>
        public static string GetAbsoluteDslExtensibilityDirPath()
        {
            string dslDir = GetAbsoluteDslDirPath();
            string extensibilityPath = Path.Combine(dslDir, "Extensibility\\");

            return extensibilityPath;
        }

        /// <summary>
        /// Returns the full name of the RLinq templates directory.
        /// </summary>
        /// <returns></returns>
        public static string GetAbsoluteDslTemplatesDirPath()
        {
            string dslDir = GetAbsoluteDslDirPath();
            string templatesPath = Path.Combine(dslDir, "CodeGenerationTemplates\\");

            return templatesPath;
        }

        /// <summary>
        /// Sets the RLinq custom tool and the RLinq build action if applicable.
        /// </summary>
        /// <param name="projectItem"></param>
        /// <param name="applicationType"></param>
        public static void SetProjectItemProperties(ProjectItem projectItem, VisualStudioProjectSystem applicationType)
        {
            // Properties.Item throws for an unknown name rather than returning null, so the null
            // checks only guard a property that exists but is null.
            Property customToolProperty = projectItem.Properties.Item("CustomTool");
            if (customToolProperty != null)
            {
                customToolProperty.Value = CodeGenToolName;
            }

            // Web site projects do not get the build action. Only their custom tool is set.
            if (applicationType != VisualStudioProjectSystem.WebSite)
            {
                Property itemType = projectItem.Properties.Item("ItemType");
                if (itemType != null)
                {
                    itemType.Value = DeployAndBuildActionName;
                }
            }
        }

        private static string GetImportDefinition()
        {
            // The import is conditional, so projects still load on machines where the targets file
            // is absent.
            return string.Format("Exists('{0}')", importProject);
        }

        /// <summary>
        /// Gets the build project.
        /// </summary>
        /// <param name="automationProject">The automation project.</param>
        /// <returns></returns>
        public static Microsoft.Build.BuildEngine.Project GetBuildProject(EnvDTE.Project automationProject)
        {
			string projectPath = automationProject.FullName;
			// A new Engine is created on each call, so the loaded project is not shared with the
			// IDE's own build engine.
			Engine engine = new Engine();
			Microsoft.Build.BuildEngine.Project project = new Microsoft.Build.BuildEngine.Project(engine);
			project.Load(projectPath);
			return project;
            
        }

        /// <summary>
        /// Determines whether the project automation properties are set.
        /// </summary>
        /// <param name="buildProject">The build project.</param>
        /// <returns>
        /// 	<c>true</c> if the project automation properties are set; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsProjectAutomationPropertiesSet(Microsoft.Build.BuildEngine.Project buildProject)
        {
            string importDefinition = GetImportDefinition();

                foreach (Import import in buildProject.Imports)
                {
                    // A match needs both the exact path and the exact condition text. An import of
                    // the same targets file with a different condition is not recognised, and
                    // adding again would duplicate it.
                    if (import.ProjectPath.Equals(importProject) &&
                        import.Condition.Equals(importDefinition))
                    {
                        return true;
                    }
                }

                return false;
            

        }

        /// <summary>
        /// Sets the project automation properties.
        /// </summary>
        /// <param name="dte">The DTE2 object.</param>
        /// <param name="buildProject">The build project object.</param>
        /// <param name="automationProject">The automation project.</param>
        public static void SetProjectAutomationProperties(DTE2 dte, Microsoft.Build.BuildEngine.Project buildProject, EnvDTE.Project automationProject)
        {
            string importDefinition = GetImportDefinition();
            string projectPath = automationProject.FullName;

            // Open editors are saved before the project file is rewritten, so the file written by
            // Save is not overwritten by pending IDE changes.
            dte.ExecuteCommand("File.SaveAll", string.Empty);

            buildProject.Imports.AddNewImport(importProject, importDefinition);
            buildProject.Save(projectPath);

        }

        /// <summary>
        /// Registers the assembly in the application configuration file.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="assemblyFullName">Full name of the assembly.</param>
        internal static void RegisterAssemblyInWebConfig(EnvDTE.Project project, string assemblyFullName)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            string logMessage = string.Empty;

            try
            {
                RegisterAssembly(project, assemblyFullName);

                logMessage = string.Format(CultureInfo.CurrentCulture,
                    "Successfully registered assembly '{0}' in .config file.", assemblyFullName);
            }
            catch (Exception e)
            {
                logMessage = string.Format(CultureInfo.CurrentCulture,
                    "Unable to register assemblies '{0}' in .config file. {1}",
                    assemblyFullName, e.Message);
            }

			Telerik.OpenAccess.Common.UI.Utils.LogOutputWindowPaneMessage(project, logMessage);
        }

        /// <summary>
        /// Registers the build providers in the web.config file
        /// </summary>
        /// <param name="project"></param>
        internal static void RegisterBuildProvidersInWebConfig(EnvDTE.Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            string logMessage = string.Empty;

            try
            {
                RegisterBuildProviders(project);

                logMessage = string.Format(CultureInfo.CurrentCulture,
                    "Successfully registered build providers in {0} file.", Telerik.OpenAccess.Common.UI.Utils.WebConfigFileName);
            }
            catch (Exception e)
            {
                logMessage = string.Format(CultureInfo.CurrentCulture,
                    "Unable to register build providers in .config file. {0}",
                    e.Message);
            }

			Telerik.OpenAccess.Common.UI.Utils.LogOutputWindowPaneMessage(project, logMessage);
        }

        /// <summary>
        /// Finds the parent element with the given name and parameter or creates a new one and returns it.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="attributeValue">The attribute value.</param>
        /// <returns></returns>
        private static XmlElement FindOrCreateChildXmlElementWithAttribute(XmlNode parentNode, string elementName, string attributeName, string attributeValue)
        {
            XmlNodeList elementNodeList = parentNode.SelectNodes(elementName);

            if (elementNodeList != null)
            {
                foreach (XmlNode elementNode in elementNodeList)
                {
                    XmlAttribute attribute = elementNode.Attributes[attributeName];

                    if (attribute != null)
                    {
                        XmlElement foundElement = elementNode as XmlElement;

                        // A null attributeValue matches the first element that has the attribute
                        // at all, whatever its value.
                        if (attributeValue == null)
                            return foundElement;

                        if (attributeValue == attribute.Value)
                        {
                            return foundElement;
                        }
                    }
                }
            }

            // When nothing matches, a new element is appended. Repeated calls with the same value
            // therefore add no duplicate <add> entry.
            XmlElement element = parentNode.OwnerDocument.CreateElement(elementName);
            element.SetAttribute(attributeName, attributeValue);
            parentNode.AppendChild(element);
            return element;
        }
        #endregion
        #region MsVs Interrop Methods

        /// <summary>
        /// Returns a list of all the vs projects.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <returns></returns>
        private static EnvDTE.Project[] GetAllVsProjects(ProjectItems items)
        {
            // A null collection returns null, not an empty array. Callers, including the recursive
            // calls below, check for it.
            if (items == null)
                return null;

            List<EnvDTE.Project> projects = new List<EnvDTE.Project>();

            foreach (ProjectItem item in items)
            {
                // A project item that is itself a supported project (web, C# or VB) is collected
                // directly. Otherwise the recursion descends into its subproject or its child
                // items.
                if (IsProject(item.Kind))
                {
                    // The as-cast can add null when the item's Object is not an EnvDTE.Project.
                    projects.Add(item.Object as EnvDTE.Project);
                    continue;
                }

                if (item.SubProject != null)
                {
                    if (IsProject(item.SubProject.Kind))
                    {
                        projects.Add(item.SubProject);
                        continue;
                    }
                    else
                    {
                        EnvDTE.Project[] subResults = GetAllVsProjects(item.SubProject.ProjectItems);
                        if (subResults != null && subResults.Length > 0)
                            projects.AddRange(subResults);
                    }
                }
                else
                {
                    EnvDTE.Project[] subResults = GetAllVsProjects(item.ProjectItems);
                    if (subResults != null && subResults.Length > 0)
                        projects.AddRange(subResults);
                }
            }

            return projects.ToArray();
        }

        /// <summary>
        /// Returns indication if the given guid is project guid.
        /// </summary>
        /// <param name="projectKind">Kind of the project.</param>
        /// <returns>
        /// 	<c>true</c> if is project; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsProject(Guid projectKind)
        {
            return Utils.IsWebProject(projectKind) || Utils.IsVisualCSharpProject(projectKind) || Utils.IsVisualBasicProject(projectKind);
        }

        /// <summary>
        /// Determines whether [is project] [the specified project kind].
        /// </summary>
        /// <param name="projectKind">Kind of the project.</param>
        /// <returns>
        /// 	<c>true</c> if [is project] [the specified project kind]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsProject(string projectKind)
        {
            if (string.IsNullOrEmpty(projectKind))
                return false;
            // The Guid constructor throws FormatException for a non-empty string that is not in a
            // GUID format.
            return Utils.IsProject(new Guid(projectKind));
        }

        /// <summary>
        /// Returns indication if the given project is web project.
        /// </summary>
        /// <param name="projectKind">Kind of the project.</param>
        /// <returns>
        /// 	<c>true</c> if is web project; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsWebProject(Guid projectKind)
        {
            return projectKind.CompareTo(new Guid("{E24C65DC-7377-472b-9ABA-BC803B73C61A}")) == 0;
        }

        /// <summary>
        /// Determines whether [is web application] [the specified project kind].
        /// </summary>
        /// <param name="projectKind">Kind of the project.</param>
        /// <returns>
        /// 	<c>true</c> if [is web application] [the specified project kind]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsWebApplication(Guid projectKind)
        {
            return projectKind.CompareTo(new Guid("{349c5851-65df-11da-9384-00065b846f21}")) == 0;
        }

        /// <summary>
        /// Determines whether the specified project kind is visual J sharp project.
        /// </summary>
        /// <param name="projectKind">Kind of the project.</param>
        /// <returns>
        /// 	<c>true</c> if [is visual J sharp project] [the specified project kind]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsVisualJSharpProject(Guid projectKind)
        {
            return projectKind.CompareTo(new Guid("{E6FDF86B-F3D1-11D4-8576-0002A516ECE8}")) == 0;
        }

        /// <summary>
        /// Determines whether the specified project kind is C++ project.
        /// </summary>
        /// <param name="projectKind">Kind of the project.</param>
        /// <returns>
        /// 	<c>true</c> if [is visual C++ project] [the specified project kind]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsVisualCPlusPlusProject(Guid projectKind)
        {
            return projectKind.CompareTo(new Guid("{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}")) == 0;
        }

        /// <summary>
        /// Determines whether the specified project kind is C# project.
        /// </summary>
        /// <param name="projectKind">Kind of the project.</param>
        /// <returns>
        /// 	<c>true</c> if [is C# project] [the specified project kind]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsVisualCSharpProject(Guid projectKind)
        {
            return projectKind.CompareTo(new Guid("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}")) == 0;
        }

        /// <summary>
        /// Determines whether the specified project kind is VB.NET project.
        /// </summary>
        /// <param name="projectKind">Kind of the project.</param>
        /// <returns>
        /// 	<c>true</c> if [is VB.NET project] [the specified project kind]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsVisualBasicProject(Guid projectKind)
        {
            return projectKind.CompareTo(new Guid("{F184B08F-C81C-45F6-A57F-5ABD9991F28F}")) == 0;
        }

        /// <summary>
        /// Returns language service for document. If the document isn't open, returns the guid
        /// for the default editor for the document.
        /// </summary>
        /// <param name="vsHierarchy">The vs hierarchy.</param>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        internal static Guid GetLanguageServiceGuidForOpenDocument(IVsHierarchy vsHierarchy, string path)
        {
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider site = null;
            // The HRESULT of GetSite is ignored. A null site is passed on to ServiceProvider as it
            // is.
            vsHierarchy.GetSite(out site);
            System.IServiceProvider serviceProvider = new ServiceProvider(site);
            return GetLanguageServiceGuidForOpenDocument(serviceProvider, path);
        }

        /// <summary>
        /// Returns language service for document. If the document isn't open, returns the guid
        /// for the default editor for the document.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        internal static Guid GetLanguageServiceGuidForOpenDocument(System.IServiceProvider serviceProvider, string path)
        {
            object docData = Telerik.OpenAccess.Common.UI.Utils.GetDocData(serviceProvider, path);
            Guid guid = Guid.Empty;
            if (docData != null)
            {
                // GetVsTextLinesFromDocData returns null for document data that exposes no text
                // buffer, and this call then throws. The language service id is only read for open
                // text documents.
                Utils.GetVsTextLinesFromDocData(docData).GetLanguageServiceID(out guid);
            }
            return guid;
        }

        /// <summary>
        /// Gets the misc file project.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <returns></returns>
        public static IVsProject3 GetMiscellaneousProject(System.IServiceProvider provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");

            IVsExternalFilesManager filesManager = (IVsExternalFilesManager)provider.GetService(typeof(SVsExternalFilesManager));
            IVsProject project = null;
            if (filesManager != null)
            {
                // A failing HRESULT throws. A missing files manager returns null instead.
                Utils.ThrowOnFailure(filesManager.GetExternalFilesProject(out project));
            }

            return project as IVsProject3;
        }

        /// <summary>
        /// Throws the on failure.
        /// </summary>
        /// <param name="hr">The hr.</param>
        /// <returns></returns>
        public static int ThrowOnFailure(int hr)
        {
            // The null is bound as the params array itself, so no failure code counts as expected.
            return ThrowOnFailure(hr, null);
        }

        /// <summary>
        /// Throws the on failure.
        /// </summary>
        /// <param name="hr">The hr.</param>
        /// <param name="expectedHRFailure">The expected HR failure.</param>
        /// <returns></returns>
        public static int ThrowOnFailure(int hr, params int[] expectedHRFailure)
        {
            // A failing HRESULT that appears in expectedHRFailure is returned to the caller
            // instead of being thrown. A null list means every failure throws.
            if (Telerik.OpenAccess.Common.UI.Utils.Failed(hr))
            {
                if (expectedHRFailure == null || Array.IndexOf(expectedHRFailure, hr) < 0)
                    System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(hr);
            }

            return hr;
        }

        /// <summary>
        /// Gets the project and file information for path form specific VS project.
        /// </summary>
        /// <param name="vsProject">The vs project.</param>
        /// <param name="originalPath">The original path.</param>
        /// <param name="projectHierarchy">The project hierarchy.</param>
        /// <param name="project">The project.</param>
        /// <param name="fileItemId">The file item id.</param>
        /// <param name="isDocInProject">if set to <c>true</c> [is doc in project].</param>
        /// <returns></returns>
        public static bool GetProjectAndFileInfoForPath(Microsoft.VisualStudio.Shell.Interop.IVsProject vsProject, string originalPath, out Microsoft.VisualStudio.Shell.Interop.IVsHierarchy projectHierarchy, out EnvDTE.Project project, out uint fileItemId, out bool isDocInProject)
        {
            isDocInProject = false;
            fileItemId = (uint)0;
            projectHierarchy = null;
            project = null;
            Microsoft.VisualStudio.Shell.Interop.VSDOCUMENTPRIORITY[] pdwPriority = new Microsoft.VisualStudio.Shell.Interop.VSDOCUMENTPRIORITY[1];
            int pfFound = 0;
            uint pitemid = (uint)0;
            // The HRESULT is ignored. Only pfFound == 1 counts as found, and on any other value
            // the out parameters keep the defaults set above.
            vsProject.IsDocumentInProject(originalPath, out pfFound, pdwPriority, out pitemid);
            if (pfFound == 1)
            {
                projectHierarchy = vsProject as Microsoft.VisualStudio.Shell.Interop.IVsHierarchy;
                if (projectHierarchy != null)
                {
                    project = Telerik.OpenAccess.Common.UI.Utils.GetProject(projectHierarchy);
                }
                fileItemId = pitemid;
                isDocInProject = true;
            }
            return isDocInProject;
        }

        /// <summary>
        /// Gets the project and file information for path.
        /// </summary>
        /// <param name="originalPath">The original path.</param>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="projectHierarchy">The project hierarchy.</param>
        /// <param name="project">The project.</param>
        /// <param name="fileItemId">The file item id.</param>
        /// <param name="isDocumentInProject">if set to <c>true</c> [is document in project].</param>
        internal static void GetProjectAndFileInfoForPath(string originalPath, System.IServiceProvider serviceProvider, out Microsoft.VisualStudio.Shell.Interop.IVsHierarchy projectHierarchy, out EnvDTE.Project project, out uint fileItemId, out bool isDocumentInProject)
        {
            Microsoft.VisualStudio.Shell.Interop.IVsSolution slnMgr = (serviceProvider.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsSolution)) as Microsoft.VisualStudio.Shell.Interop.IVsSolution);
            Guid empty = Guid.Empty;
            Microsoft.VisualStudio.Shell.Interop.IEnumHierarchies enumerator = null;

            // uint.MaxValue is the "no item" id returned when no project holds the file.
            fileItemId = uint.MaxValue;
            projectHierarchy = null;
            isDocumentInProject = false;

            project = null;
            if (slnMgr != null)
            {
                // The empty GUID means no project-type filter.
                slnMgr.GetProjectEnum((uint)__VSENUMPROJFLAGS.EPF_ALLPROJECTS, ref empty, out enumerator);
                if (enumerator != null)
                {
                    enumerator.Reset();
                    uint projectCount = 1;
                    Microsoft.VisualStudio.Shell.Interop.IVsHierarchy[] item = new Microsoft.VisualStudio.Shell.Interop.IVsHierarchy[1];
                    enumerator.Next(1, item, out projectCount);
                    // Next sets the fetched count to 1 while hierarchies remain, and this loop
                    // stops at the first count other than 1. After the loop the out parameters
                    // hold the result for the project that contains the file, or for the last
                    // project checked if none does.
                    while (projectCount == 1)
                    {
                        Microsoft.VisualStudio.Shell.Interop.IVsProject vsp = (item[0] as Microsoft.VisualStudio.Shell.Interop.IVsProject);

                        if (vsp != null)
                        {
                            GetProjectAndFileInfoForPath(vsp, originalPath, out projectHierarchy, out project, out fileItemId, out isDocumentInProject);
                            if (isDocumentInProject)
                                break;
                        }
                        enumerator.Next(1, item, out projectCount);
                    }
                }
            }

            // When no solution project claims the file, the search falls back to the Miscellaneous
            // Files project.
            if (project == null)
            {
                Microsoft.VisualStudio.Shell.Interop.IVsProject3 miscFilesProject = Utils.GetMiscellaneousProject(serviceProvider);

                if (miscFilesProject != null)
                {
                    GetProjectAndFileInfoForPath(miscFilesProject, originalPath, out projectHierarchy, out project, out fileItemId, out isDocumentInProject);
                    // The miscellaneous project is returned even when it does not contain the
                    // file. In that case the hierarchy and project are set, but fileItemId and
                    // isDocumentInProject keep the "not found" values from the helper.
                    if (project == null)
                    {
                        projectHierarchy = miscFilesProject as Microsoft.VisualStudio.Shell.Interop.IVsHierarchy;
                        if (projectHierarchy != null)
                        {
                            project = Telerik.OpenAccess.Common.UI.Utils.GetProject(projectHierarchy);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the project for document.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="serviceProvider">The service provider.</param>
        /// <returns></returns>
        internal static EnvDTE.Project GetProjectForDocument(string path, System.IServiceProvider serviceProvider)
        {
            uint fileItemId = 0;
            bool isDocuemtnInProject = false;
            Microsoft.VisualStudio.Shell.Interop.IVsHierarchy projectHierarchy = null;
            EnvDTE.Project project = null;
            GetProjectAndFileInfoForPath(path, serviceProvider, out projectHierarchy, out project, out fileItemId, out isDocuemtnInProject);
            return project;
        }

        /// <summary>
        ///  Gets the project item from hierarchy and item id
        /// </summary>
        /// <param name="hierarchy">The hierarchy.</param>
        /// <param name="itemId">The item id.</param>
        public static EnvDTE.ProjectItem GetProjectItem(IVsHierarchy hierarchy, uint itemId)
        {
            EnvDTE.ProjectItem item = null;

            if (hierarchy != null)
            {
                object value;
                if (ErrorHandler.Succeeded(hierarchy.GetProperty(itemId, (int)__VSHPROPID.VSHPROPID_ExtObject, out value)) && value != null)
                {
                    item = value as EnvDTE.ProjectItem;
                }
            }

            return item;
        }

        /// <summary>
        /// Gets the project item for document.
        /// </summary>
        /// <param name="projectItemFileName">Name of the project item file.</param>
        /// <param name="serviceProvider">The service provider.</param>
        /// <returns></returns>
        public static EnvDTE.ProjectItem GetProjectItemForDocument(string projectItemFileName, System.IServiceProvider serviceProvider)
        {
            Microsoft.VisualStudio.Shell.Interop.IVsHierarchy projectHierarchy = null;
            EnvDTE.Project project = null;
            uint inputFileItemId = 0;
            bool inputFileBelongToProject = false;

            // Find the path and item ids of the input file.
            GetProjectAndFileInfoForPath(projectItemFileName, serviceProvider, out projectHierarchy, out project, out inputFileItemId, out inputFileBelongToProject);

            object property;

            // projectHierarchy can be null here when neither a solution project nor the
            // miscellaneous project was found. In that case this call throws a
            // NullReferenceException.
            if (ErrorHandler.Succeeded(projectHierarchy.GetProperty(inputFileItemId, (int)__VSHPROPID.VSHPROPID_ExtObject, out property)))
            {
                EnvDTE.ProjectItem projectItem = property as EnvDTE.ProjectItem;

                if (projectItem != null)
                {
                    return projectItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Return the item Id of the specified project item
        /// </summary>
        /// <param name="hierarchy">The project hierarchy</param>
        /// <param name="projectItem">The project item</param>
        /// <returns>The itemId of the object</returns>
        public static uint GetProjectItemId(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy hierarchy, EnvDTE.ProjectItem projectItem)
        {
            int pHasLogical;
            uint inputFileItemId = 0;
            object objProj = hierarchy as Microsoft.VisualStudio.Shell.Interop.IVsProject;

            // get_FileNames(1) is 1-based and returns the item's first file name. A failing
            // HRESULT is thrown as an exception.
            Utils.ThrowOnFailure(((Microsoft.VisualStudio.Shell.Interop.IVsProject)objProj).IsDocumentInProject(projectItem.get_FileNames(1), out pHasLogical, new Microsoft.VisualStudio.Shell.Interop.VSDOCUMENTPRIORITY[1], out inputFileItemId));

            // 0 is returned when the document is not in the project, so callers cannot tell a
            // missing document apart from a real item id of 0.
            if (pHasLogical != 0)
            {
                return inputFileItemId;
            }

            return 0;
        }

        /// <summary>
        /// Returns project kind
        /// </summary>
        /// <param name="project">The project</param>
        /// <returns>The project kind</returns>
        public static ProjectKind GetProjectKind(EnvDTE.Project project)
        {
            if (project != null)
            {
                if (project.Kind == "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}")
                    return ProjectKind.VCSharpProject;
                if (project.Kind == "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}")
                    return ProjectKind.VisualBasicProject;
                if (project.Kind == "{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}")
                    return ProjectKind.VCPlusPlusProject;
                if (project.Kind == "{E24C65DC-7377-472b-9ABA-BC803B73C61A}")
                    return ProjectKind.WebProject;
                if (project.Kind == "{E6FDF86B-F3D1-11D4-8576-0002A516ECE8}")
                    return ProjectKind.VJSProject;
            }

            return ProjectKind.Unknown;
        }

        /// <summary>
        /// Returns the value of the specified property
        /// </summary>
        /// <param name="project">The project in which is the property</param>
        /// <param name="propertyName">The property name</param>
        /// <returns>The value of the property or null.</returns>
        public static object GetProjectPropertyByName(EnvDTE.Project project, string propertyName)
        {
            // EnvDTE collections are 1-based, so the loop runs from 1 to Count inclusive. The
            // first property whose name matches exactly (case-sensitive) wins.
            for (int i = 1; i <= project.Properties.Count; i++)
            {
                EnvDTE.Property prop = project.Properties.Item(i);
                if (prop != null)
                {
                    if (prop.Name != null && prop.Name.Equals(propertyName))
                        return prop.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets from a specified Visual Studio project the equvivalent hierarchy form the solution.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        public static IVsHierarchy GetVsHierarchy(EnvDTE.Project project)
        {
            return Utils.GetVsHierarchy(project, ServiceLocator.IVsSolution);
        }

        /// <summary>
        /// Gets from a specified Visual Studio project the equvivalent hierarchy form the solution.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="vsSolution">The vs solution.</param>
        /// <returns></returns>
        public static IVsHierarchy GetVsHierarchy(EnvDTE.Project project, IVsSolution vsSolution)
        {
            IVsHierarchy hierarchyProj;
            // A failure to find the project by unique name throws rather than returning null.
            Utils.ThrowOnFailure(vsSolution.GetProjectOfUniqueName(project.UniqueName, out hierarchyProj));
            if (hierarchyProj == null)
            {
                return null;
            }
            return hierarchyProj;
        }

        /// <summary>
        /// Gets a IVsTextLines object from a specified object.
        /// </summary>
        /// <param name="docData">The doc data.</param>
        /// <returns></returns>
        public static IVsTextLines GetVsTextLinesFromDocData(object docData)
        {
            if (docData == null)
                return null;
            IVsTextLines ppTextLines = docData as IVsTextLines;
            if (ppTextLines == null)
            {
                IVsTextBufferProvider provider = docData as IVsTextBufferProvider;
                if (provider != null)
                    ErrorHandler.ThrowOnFailure(provider.GetTextBuffer(out ppTextLines));
            }
            return ppTextLines;
        }

        /// <summary>
        /// Gets the project type guids form specific project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        public static string GetProjectTypeGuids(EnvDTE.Project project)
        {
            if (project == null)
                return string.Empty;

            string projectTypeGuids = string.Empty;
            IVsHierarchy hierarchy = null;

            object service = GetService(project.DTE, typeof(IVsSolution).GUID);
            if (service == null)
            {
                return string.Empty;
            }

            IVsSolution solution = (IVsSolution)service;
            int retVal = solution.GetProjectOfUniqueName(project.UniqueName, out hierarchy);

            if (retVal == VSConstants.S_OK)
            {
                // This is a hard cast, so a project hierarchy that does not implement
                // IVsAggregatableProject throws InvalidCastException. The result code of
                // GetAggregateProjectTypeGuids is not checked.
                IVsAggregatableProject aggregatableProject = (IVsAggregatableProject)hierarchy;
                retVal = aggregatableProject.GetAggregateProjectTypeGuids(out projectTypeGuids);
            }

            return projectTypeGuids;
        }

        /// <summary>
        /// Gets service object for the specified service object and guid.
        /// </summary>
        /// <param name="serviceProviderObject">The service provider object.</param>
        /// <param name="guid">The guid.</param>
        /// <returns></returns>
        public static object GetService(object serviceProviderObject, Guid guid)
        {
            object service = null;

            Guid g = guid;
            Guid riid = g;
            IntPtr ptr;
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)serviceProviderObject;
            // The same GUID is used as both the service id and the interface id. A non-S_OK result
            // yields null rather than an exception.
            int hr = serviceProvider.QueryService(ref g, ref riid, out ptr);

            if (hr != VSConstants.S_OK)
                return null;
            // The object is built from the raw interface pointer, and the pointer's own reference
            // is released afterwards. Without the Release the COM object would leak a reference.
            if (!ptr.Equals((IntPtr)0))
            {
                service = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(ptr);
                System.Runtime.InteropServices.Marshal.Release(ptr);
            }

            return service;
        }

        /// <summary>
        /// Determines whether project is silverlight project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns>
        /// 	<c>true</c> if the specified project is silverlight project; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSilverlightProject(EnvDTE.Project project)
        {
            string projectTypeGuids = Utils.GetProjectTypeGuids(project);
            if (string.IsNullOrEmpty(projectTypeGuids))
            {
                return false;
            }
            // Project type GUIDs come as one delimited string, so a case-insensitive substring
            // match finds the flavour GUID anywhere in the list.
            return projectTypeGuids.IndexOf("{A1591282-1198-4647-A2B1-27E5FF5F6F3B}", StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Determines whether is the specified type is valid generic type.
        /// </summary>
        /// <param name="t">The t.</param>
        /// <returns>
        /// 	<c>true</c> if the specified t is valid generic type; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsValidGenericType(Type t)
        {
            return Utils.IsValidGenericTypeParam(t);
        }

        /// <summary>
        /// Determines whether [is valid generic type param] [the specified type].
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        /// 	<c>true</c> if [is valid generic type param] [the specified type]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsValidGenericTypeParam(Type type)
        {
            // Rejects null, non-public top-level types, nested types that are not nested-public,
            // and anything that is not a class. The && binds tighter than ||, so a non-class type
            // fails whether or not it is nested.
            if (type == null || ((!type.IsNested && !type.IsPublic) || (type.IsNested && !type.IsNestedPublic || !type.IsClass)))
                return false;

            // An accepted class must have a public parameterless constructor. An abstract class is
            // also accepted without one.
            return type.GetConstructor(Type.EmptyTypes) != null || type.IsAbstract;
        }

        /// <summary>
        /// Creates a valid identifier.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="project">The project.</param>
        /// <param name="appType">Type of the app.</param>
        /// <returns></returns>
        public static string CreateValidIdentifier(string id, EnvDTE.Project project, VisualStudioProjectSystem appType)
        {
            string projectLang;
            // If the project is a Web Site project, it is impossible to get the project language.
            // In this case, try working with the two DotNetCompilerPlatform code providers.
            if (appType == VisualStudioProjectSystem.WebSite ||
                project == null ||
                project.CodeModel == null ||
                Telerik.OpenAccess.Common.UI.Utils.IsMiscellaneousProject(project))
            {
                CodeDomProvider cSharpProvider = new CSharpCodeProvider();
                CodeDomProvider visualBasicProvider = new VBCodeProvider();

                // The C# pass runs first. The Visual Basic check below then only has to repair
                // what C# allows and VB rejects.
                string retId = cSharpProvider.CreateValidIdentifier(id);
                // We just try whether the Id is valid in both languages
                while (true)
                {
                    if (visualBasicProvider.IsValidIdentifier(retId))
                        break;
                    retId = visualBasicProvider.CreateValidIdentifier(retId);
                    if (cSharpProvider.IsValidIdentifier(retId))
                        break;
                    retId = cSharpProvider.CreateValidIdentifier(retId);
                }
                return retId;
            }
            else
            {
                projectLang = project.CodeModel.Language;
            }

            CodeDomProvider provider = null;

            // Only the Visual Basic code-model language GUID selects VB. Any other language,
            // including an unknown one, falls back to C#.
            if ("{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}" == projectLang)
            {
                provider = new VBCodeProvider();
            }
            else
            {
                provider = new CSharpCodeProvider();
            }

            return provider.CreateValidIdentifier(id);
        }

        /// <summary>
        /// Returns if the given web site is c sharp project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns>
        /// 	<c>true</c> if [is web site C sharp project] [the specified project]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsWebSiteCSharpProject(EnvDTE.Project project)
        {
            if (Utils.IsWebSiteProject(project))
            {
                // To get the project language for web site projects the CurrentWebsiteLanguage
                // property has to be used.

                Property websiteLanguage = project.Properties.Item("CurrentWebsiteLanguage");

                if (websiteLanguage != null)
                {
                    string value = websiteLanguage.Value as string;

                    if (value != null)
                    {
                        // The site language is compared case-insensitively against both its short
                        // and long display forms.
                        if (value.Equals("C#", StringComparison.OrdinalIgnoreCase) ||
                            value.Equals("Visual C#", StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether the given project is web site project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns>
        /// 	<c>true</c> if the specified project is web site project; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsWebSiteProject(EnvDTE.Project project)
        {
            return Utils.GetProjectKind(project) == ProjectKind.WebProject;
        }

        /// <summary>
        /// Determines whether the specified project is web site visual basic project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns>
        /// 	<c>true</c> if the specified project is web site visual basic project; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsWebSiteVBProject(EnvDTE.Project project)
        {
            if (Utils.IsWebSiteProject(project))
            {
                // To get the project language for web site projects the CurrentWebsiteLanguage
                // property has to be used.

                Property websiteLanguage = project.Properties.Item("CurrentWebsiteLanguage");

                if (websiteLanguage != null)
                {
                    string value = websiteLanguage.Value as string;

                    if (value != null)
                    {
                        if (value.Equals("VB", StringComparison.OrdinalIgnoreCase) ||
                            value.Equals("Visual Basic", StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Loads the web.config into a XmlDocument object.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="webConfigFilepath">The web config filepath.</param>
        /// <returns></returns>
        public static XmlDocument LoadWebConfig(EnvDTE.Project project, out string webConfigFilepath)
        {
            webConfigFilepath = null;

            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            ProjectItem webConfigItem = Telerik.OpenAccess.Common.UI.Utils.FindOrCreateWebConfig(project);

            if (webConfigItem == null)
            {
                return null;
            }

            // get_FileNames(1) is 1-based and gives the full path of the configuration item.
            webConfigFilepath = webConfigItem.get_FileNames(1);

            return LoadConfigFile(project, webConfigFilepath);
        }

        /// <summary>
        /// Locks a document in the RunningDocumentTable to the specific flags.
        /// </summary>
        /// <param name="site">The site.</param>
        /// <param name="docCookie">The doc cookie.</param>
        /// <param name="lockFlags">The lock flags.</param>
        public static void LockRunningDocument(System.IServiceProvider site, uint docCookie, _VSRDTFLAGS lockFlags)
        {
            // The running document table is opened from the given site. The lock flags are passed
            // through as given.
            RunningDocumentTable table = new RunningDocumentTable(site);
            table.LockDocument(lockFlags, docCookie);
        }

        /// <summary>
        /// Registers the assembly in the compilation section of the web.config file.
        /// </summary>
        /// <param name="project">The project being added to.</param>
        /// <param name="assemblyFullName">The full name of the assembly that is being added.</param>
        public static void RegisterAssembly(EnvDTE.Project project, string assemblyFullName)
        {
            string configPath;
            XmlDocument webConfigDoc = LoadWebConfig(project, out configPath);

            if (webConfigDoc == null)
                return;

            // get or create the compilation element
            XmlElement compilation = (XmlElement)Telerik.OpenAccess.Common.UI.Utils.FindOrCreateXmlElement(webConfigDoc, "configuration/system.web/compilation");

            // The assemblies element and its <add> entry are created only under an existing or
            // newly created compilation element. The file is rewritten only on this path.
            if (compilation != null)
            {
                // get or create assemblies element
                XmlElement assemblies = (XmlElement)Telerik.OpenAccess.Common.UI.Utils.FindOrCreateXmlElement(webConfigDoc, "configuration/system.web/compilation/assemblies");

                // add assembly
                FindOrCreateChildXmlElementWithAttribute(assemblies, "add", "assembly", assemblyFullName);

                Telerik.OpenAccess.Common.UI.Utils.UpdateConfigFile(webConfigDoc, configPath);
            }
        }

        /// <summary>
        /// Registers the build providers in the web.config file.
        /// </summary>
        /// <param name="project">The project that needs the registration update.</param>
        public static void RegisterBuildProviders(EnvDTE.Project project)
        {
            string configPath;
            XmlDocument webConfigDoc = LoadWebConfig(project, out configPath);

            if (webConfigDoc == null)
                return;

            // get or create the compilation element
            XmlElement compilation = (XmlElement)Telerik.OpenAccess.Common.UI.Utils.FindOrCreateXmlElement(webConfigDoc, "configuration/system.web/compilation");

            if (compilation != null)
            {
                Telerik.OpenAccess.Common.UI.Utils.UpdateConfigFile(webConfigDoc, configPath);
            }
        }

        /// <summary>
        /// Gets a ConnectionString object.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="containerName">Name of the container.</param>
        /// <param name="connectionManager">The connection manager.</param>
        /// <returns></returns>
        internal static ConnectionString GetConnectionStringObject(EnvDTE.Project project, string containerName, IConnectionManager connectionManager)
        {
            if (string.IsNullOrEmpty(containerName))
                return null;

            Dictionary<string, ConnectionString> nameToConnection = null;
            ConnectionString connection = null;

            if (project != null && connectionManager != null)
            {
                // A project that has no entry in the manager returns null. Returning null stops
                // the lookup from reading a null dictionary.
                if (!connectionManager.ConnStringsByProject.TryGetValue(project, out nameToConnection))
                    return null;

                nameToConnection.TryGetValue(containerName, out connection);
            }

            return connection;
        }

        /// <summary>
        /// Gets a list of all ConnectionStrings with the given connetionName for a solution.
        /// </summary>
        /// <param name="connectionName">Name of the connection.</param>
        /// <param name="connectionManager">The connection manager.</param>
        /// <returns></returns>
        internal static IList<ConnectionString> GetConnectionStringList(string connectionName, IConnectionManager connectionManager)
        {
            List<ConnectionString> connectionStringList = new List<ConnectionString>();

            ConnectionString connString;
            foreach (Dictionary<string, ConnectionString> curDictionary in connectionManager.ConnStringsByProject.Values)
            {
                curDictionary.TryGetValue(connectionName, out connString);
                if (connString != null)
                {
                    connectionStringList.Add(connString);
                }
            }

            return connectionStringList;
        }

        /// <summary>
        /// Gets a list of all unique ConnectionStrings with the given connection name for a solution.
        /// </summary>
        /// <param name="connectionName">Name of the connection.</param>
        /// <param name="connectionManager">The connection manager.</param>
        /// <returns></returns>
        internal static IEnumerable<ConnectionString> GetConnectionStringUniqueList(string connectionName, IConnectionManager connectionManager)
        {
            // Duplicates are removed by ConnectionStringComparer's equality, not by reference. The
            // first occurrence in dictionary order is kept.
            return GetConnectionStringList(connectionName, connectionManager).Distinct(new ConnectionStringComparer());
        }

        /// <summary>
        /// Loads a xml file.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="configFilePath">The config file path.</param>
        /// <returns></returns>
        internal static XmlDocument LoadConfigFile(EnvDTE.Project project, string configFilePath)
        {
            XmlDocument configDoc = null;
            // An open editor buffer wins over the file on disk, so unsaved edits are included.
            IVsTextLines buf = Telerik.OpenAccess.Common.UI.Utils.GetDocData(ServiceLocator.ServiceProvider, configFilePath) as IVsTextLines;
            if (buf != null)
            {
                // The file is open in the VS editor; we get the context from the editor.
                // This can be important if the file has unsaved changes.
                string fileContents = Telerik.OpenAccess.Common.UI.Utils.GetTextFromVsTextLines(buf);

                configDoc = new XmlDocument();
                // XmlResolver null stops external DTDs and entities from being resolved while the
                // configuration is parsed.
                configDoc.XmlResolver = null;
                // Whitespace is preserved only for buffer text. The disk path below does not set
                // PreserveWhitespace.
                configDoc.PreserveWhitespace = true;
                configDoc.LoadXml(fileContents);
                return configDoc;
            }

            configDoc = new XmlDocument();
            configDoc.XmlResolver = null;

            try
            {
                configDoc.Load(configFilePath);
            }
            catch (XmlException)
            {
                throw;
            }

            return configDoc;
        }

        /// <summary>
        /// Translates a vendor string to a enumeration.
        /// </summary>
        /// <param name="backendString">The backend string.</param>
        /// <returns></returns>
        internal static Backend TranslateBackendToBackendTypeEnumeration(string backendString)
        {
            if (string.IsNullOrEmpty(backendString))
                return Backend.MsSql;
	
            // Matching is lower-cased with the current culture. Empty, null and unknown vendor
            // strings all map to MsSql.
            switch(backendString.ToLower())
            {
                case "oracle":
                    return Backend.Oracle;
                case "mysql":
                    return Backend.MySql;
                case "ads":
                    return Backend.Ads;
                case "sqlanywhere":
                    return Backend.SqlAnywhere;
                case "firebird":
                    return Backend.FireBird;
                case "azure":
                    return Backend.Azure;
                case "sqlce":
                    return Backend.SqlCE;
                case "vistadb":
                    return Backend.VistaDB;
                case "sqlite":
                    return Backend.SQLite;
                case "postgresql":
                    return Backend.PgSql;
                default:
                    return Backend.MsSql;
            }
        }

        /// <summary>
        /// Translates a connection string to/from design time and run time.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="invariantName">Name of the invariant.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="isDesignTime">if set to <c>true</c> [is design time].</param>
        /// <returns></returns>
        public static string TranslateConnectionString(EnvDTE.Project project, string invariantName, string connectionString, bool isDesignTime)
        {
			IConnectionStringConverterService service = ServiceLocator.IConnectionStringConverterService;
			string connection = connectionString;

			// Without the converter service the connection string is returned unchanged.
			if (service == null)
				return connection;

			// Despite the flag's name, a design-time string is sent to ToRunTime. The non-design
			// path first maps the runtime invariant name back to a design invariant name.
			if (isDesignTime)
				return service.ToRunTime(project, connectionString, invariantName);
			return service.ToDesignTime(project, connectionString, Utils.TranslateInvariantName(invariantName, connectionString, false));
        }

        /// <summary>
        /// Translates a invariant name.
        /// </summary>
        /// <param name="invariantName">Name of the invariant.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="isDesignTime">if set to <c>true</c> [is design time].</param>
        /// <returns></returns>
        public static string TranslateInvariantName(string invariantName, string connectionString, bool isDesignTime)
        {
            if(connectionString == null)
            {
                throw new ArgumentNullException("connectionString");
            }

            if (invariantName == null)
            {
                throw new ArgumentNullException("invariantName");
            }

            IServiceProvider serviceProvider = ServiceLocator.ServiceProvider;

            if (serviceProvider != null)
            {
                string translatedInvariantName = invariantName;

                object service = serviceProvider.GetService(typeof(Microsoft.VisualStudio.DataTools.Interop.IDTAdoDotNetProviderMapper));

                Microsoft.VisualStudio.DataTools.Interop.IDTAdoDotNetProviderMapper invariantMapper = service as Microsoft.VisualStudio.DataTools.Interop.IDTAdoDotNetProviderMapper;

                var mapper2 = invariantMapper as Microsoft.VisualStudio.DataTools.Interop.IDTAdoDotNetProviderMapper2;
                if (mapper2 != null)
                {
                    if (isDesignTime)
                    {
                        translatedInvariantName = mapper2.MapInvariantToRuntimeInvariantName(invariantName, connectionString, false);
                    }
                    else
                    {
                        translatedInvariantName = mapper2.MapRuntimeInvariantToInvariantName(invariantName, connectionString, false);
                    }
                }

                // An empty or null mapping result, or a missing IDTAdoDotNetProviderMapper2, falls
                // back to the original invariant name.
                if (!string.IsNullOrEmpty(translatedInvariantName))
                {
                    return translatedInvariantName;
                }
            }

            return invariantName;
        }

        /// <summary>
        /// When passed in the full rlinq file path, returns the MappingDefinitionType enumeration.
        /// </summary>
        /// <param name="rlinqFileName"></param>
        /// <returns></returns>
        public static MappingDefinitionType GetMappingTypeFromRlinq(string rlinqFileName)
        {
            // the default mapping definition type
            MappingDefinitionType mappingDefinitionType = MappingDefinitionType.LogicalMapping;

            // A missing or empty path returns LogicalMapping without reading any file. A file that
            // exists but is malformed throws from XDocument.Load.
            if (!string.IsNullOrEmpty(rlinqFileName) && File.Exists(rlinqFileName))
            {
                XDocument rlinqDoc = XDocument.Load(rlinqFileName);
                XElement firstElement = rlinqDoc.Descendants("MappingDefinitionType").FirstOrDefault();

                if (firstElement != null)
                {
                    // parse to the mapping definition
                    if (!Enum.TryParse(firstElement.Value, out mappingDefinitionType))
                        mappingDefinitionType = MappingDefinitionType.LogicalMapping;
                }
            }

            return mappingDefinitionType;
        }

        /// <summary>
        /// Shows the error.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="errorText">The error text.</param>
        public static void ShowError(System.IServiceProvider serviceProvider, string errorText)
        {
            ShowMessageBox(serviceProvider, errorText,
                Microsoft.VisualStudio.Shell.Interop.OLEMSGBUTTON.OLEMSGBUTTON_OK,
                Microsoft.VisualStudio.Shell.Interop.OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST,
                Microsoft.VisualStudio.Shell.Interop.OLEMSGICON.OLEMSGICON_CRITICAL);
        }

        /// <summary>
        /// Shows an error dialog containing the specifed error message.
        /// </summary>
        /// <param name="message"></param>
        public static void ShowErrorDialog(string message)
        {
            Utils.ShowError(PackageManager.ServiceProvider, message); 

        } 

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="messageText">The message text.</param>
        /// <param name="messageButtons">The message buttons.</param>
        /// <param name="defaultButton">The default button.</param>
        /// <param name="messageIcon">The message icon.</param>
        /// <returns></returns>
        public static System.Windows.Forms.DialogResult ShowMessageBox(System.IServiceProvider serviceProvider, string messageText,
            Microsoft.VisualStudio.Shell.Interop.OLEMSGBUTTON messageButtons,
            Microsoft.VisualStudio.Shell.Interop.OLEMSGDEFBUTTON defaultButton,
            Microsoft.VisualStudio.Shell.Interop.OLEMSGICON messageIcon)
        {
            return ShowMessageBox(serviceProvider, messageText, null, messageButtons, defaultButton, messageIcon);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="messageText">The message text.</param>
        /// <param name="f1Keyword">The help keyword.</param>
        /// <param name="messageButtons">The message buttons.</param>
        /// <param name="defaultButton">The default button.</param>
        /// <param name="messageIcon">The message icon.</param>
        /// <returns></returns>
        public static System.Windows.Forms.DialogResult ShowMessageBox(System.IServiceProvider serviceProvider, string messageText, string f1Keyword, 
            Microsoft.VisualStudio.Shell.Interop.OLEMSGBUTTON messageButtons,
            Microsoft.VisualStudio.Shell.Interop.OLEMSGDEFBUTTON defaultButton,
            Microsoft.VisualStudio.Shell.Interop.OLEMSGICON messageIcon)
        {
            int result = 0;
            
            if (serviceProvider != null)
            {
                Microsoft.VisualStudio.Shell.Interop.IVsUIShell shell = (Microsoft.VisualStudio.Shell.Interop.IVsUIShell)serviceProvider.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsUIShell));
                if (shell != null)
                {
                    Guid empty = Guid.Empty;
                    // A null f1Keyword shows no help link. A failing HRESULT from the shell
                    // throws.
                    Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(shell.ShowMessageBox(0, ref empty, null, messageText, f1Keyword, 0, messageButtons, defaultButton, messageIcon, 0, out result));
                }
            }
            else // In this case we are in an initialization phase (creating VS hosted COM action) and there is no actually VS hosting present.
            {
                // Right-to-left UI cultures get mirrored text so the fallback box reads correctly.
                MessageBoxOptions options = (MessageBoxOptions)0;
                if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                {
                    options = MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
                }

                MessageBox.Show(null,
                    messageText,
                    "Configuration error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, options);
            }

            // Without a shell, the fallback box's choice is discarded and the result cast from 0
            // is returned.
            return (DialogResult)result;
        }

        /// <summary>
        /// Shows the confirmation dialog.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param> 
        /// <returns></returns>
        public static DialogResult ShowConfirmationDialog(string message, string title)
        {
            return MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        #endregion
    }
}
