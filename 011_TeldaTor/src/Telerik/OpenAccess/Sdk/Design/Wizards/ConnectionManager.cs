/*
 * Keeps an in-memory cache of named connection strings for each loaded project and reads it from,
 * and writes it back to, the project's App.Config or Web.Config. The constructor lists the
 * solution's loaded projects through IVsSolution and reads every connectionStrings/add entry of
 * each existing config file into the cache. Adding a connection string re-reads that project's
 * config, creating the file from an item template if needed, replaces the entry by name, and then
 * rewrites the whole set of add elements from the cache. Reading prefers the text of a config that
 * is open in the editor over the file on disk. Writing pushes the XML into the open editor buffer
 * under an edit lock and marks it dirty, or checks the file out of source control, and then saves
 * it. The static ServiceProvider is set by each constructor and used by every static helper, and
 * the static syncRoot serializes the cache loads and updates.
 */
namespace Telerik.OpenAccess.Sdk.Design.Wizards
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Windows.Forms;
    using System.Xml;
    using EnvDTE;
    using EnvDTE80;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Data.Core;
    using Microsoft.VisualStudio.Data.Services;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.TextManager.Interop;
    using Microsoft.VSDesigner.Data.Local;
    using OpenAccessFramework;
    using Telerik.OpenAccess.Config;
    using Telerik.OpenAccess.MSBuild.Tasks;
    using Telerik.OpenAccess.Sdk.Design.Interface;
    using Telerik.OpenAccess.Tools;
    using Telerik.OpenAccess.Tools.Utilities;
    using VisualStudioProjectSystem = Telerik.VS.Data.Design.VisualStudioProjectSystem;

    /// <devdoc>
    /// The ConnectionManager class provides various utility routines
    /// for storing and retrieving connection strings in App.Config and Web.Config files.
    /// It also implements caching to work around the problem where even the IStructuredStreams
    /// implmented by projects are not guaranteed to support locking and share access.
    /// </devdoc>
    public class ConnectionManager : IDisposable
    {
        private static readonly string appConfigItemTemplateCS = "AppConfigInternal.zip";
        private static readonly string appConfigItemTemplateVB = "AppConfigurationInternal.zip";
        /// <summary>
        /// Project kind GUIDs passed to GetProjectItemTemplate when the config template for a web
        /// application project is looked up, one for each language.
        /// </summary>
        private static readonly string csWebApplicationKind = "{349C5853-65DF-11DA-9384-00065B846F21}";
        private static readonly string vbWebApplicationKind = "{349C5854-65DF-11DA-9384-00065B846F21}";
        /// <summary>
        /// Shared by all instances, so the constructor's initial load and each read-modify-write in
        /// AddConnectionString run one at a time across managers.
        /// </summary>
        private static readonly object syncRoot = new object();
        private static readonly string webConfigItemTemplate = "WebConfig.zip";
        internal static readonly string xmlAttrNameConnectionString = "connectionString";
        internal static readonly string xmlAttrNameContainerName = "name";
        internal static readonly string xmlAttrNameMultipleActiveResultSets = "MultipleActiveResultSets";
        internal static readonly string xmlAttrNameProviderName = "providerName";
        /// <summary>
        /// Both XPath strings are relative and start at the XmlDocument itself; the second selects
        /// every add element under connectionStrings, whatever its attributes.
        /// </summary>
        private static readonly string xpathConnectionStrings = "configuration/connectionStrings";
        private static readonly string xpathConnectionStringsAddModelConnection = "configuration/connectionStrings/add";
        private static Dictionary<string, List<string>> providerNameForBackend = ConfigDefs.ProviderNamesForBackendMap;
        /// <summary>
        /// Map from provider name to backend name, read only by GetBackendForProviderName.
        /// </summary>
        private static Dictionary<string, string> backendNameForProvider = ConfigDefs.BackendNameForProviderMap;

        /// <summary>
        /// Compared with CodeModel.Language to choose the C# or VB item template; a project in any
        /// other language is rejected with NotSupportedException.
        /// </summary>
        private const string CSharpLanguageGuid = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
        private const string VBLanguageGuid = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
        /// <summary>
        /// UniqueName of the solution's miscellaneous-files project; reading, adding and writing
        /// all return early for it, so it never gets a config file.
        /// </summary>
        private const string MiscFilesProjectName = "<MiscFiles>";
        /// <summary>
        /// Fallback returned by GetProviderNameForBackend whenever no backend-specific provider can
        /// be chosen.
        /// </summary>
        private const string DefaultProviderName = "Telerik.OpenAccess.Client";

        /// <summary>
        /// Cache keyed by the automation Project object, mapping connection-string name to its
        /// parsed value; Dispose sets it to null.
        /// </summary>
        private Dictionary<Project, Dictionary<string, ConnectionString>> connStringsByProject;

        /// <summary>
        /// Static, so it is overwritten by each new instance and read by all static helpers;
        /// TranslateConnectionString fills it from the project's DTE when it is still null.
        /// </summary>
        public static IServiceProvider ServiceProvider;

        public ConnectionManager(IServiceProvider serviceProvider)
        {
            // Set before loading, because GetConfigFilePath, LoadConfigFile and GetDocData reach
            // the service provider only through this static field.
            ServiceProvider = serviceProvider;
            lock (syncRoot)
            {
                // Any exception while loading is swallowed, so the manager can start with a cache
                // that covers only the projects read before the failure, or none.
                try
                {
                    connStringsByProject = new Dictionary<Project, Dictionary<string, ConnectionString>>();
                    foreach (Project project in GetAllProjectsInSolution(ServiceProvider))
                    {
                        // createConfig is false here, so opening a manager only reads configs that
                        // already exist and never adds a file to a project.
                        ExtractConnStringsIntoManager(project, false);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Dispose(false) changes nothing, because the cache is cleared only on the disposing path.
        /// </summary>
        ~ConnectionManager()
        {
            Dispose(false);
        }

        public static string AppConfigFileName
        {
            get { return "App.Config"; }
        }

        public static string WebConfigFileName
        {
            get { return "Web.Config"; }
        }

        /// <summary>
        /// Resolved from ServiceProvider on every read; GetProjectRoot uses it to find the solution
        /// directory for the miscellaneous-files project.
        /// </summary>
        public static IVsSolution IVsSolution
        {
            get
            {
                return (IVsSolution)ServiceProvider.GetService(typeof(IVsSolution));
            }
        }

        /// <summary>
        /// Core of every add: it refreshes the cache from the config, sets one entry, and writes
        /// the full set back, all under syncRoot.
        /// </summary>
        private void AddConnectionString(Project project, string containerName, ConnectionString connStringObj)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            lock (syncRoot)
            {
                // Re-reads with createConfig true so edits made to the file since the last load
                // are kept, and so a config exists before the write below.
                ExtractConnStringsIntoManager(project, true);
                if (!connStringsByProject.ContainsKey(project))
                {
                    connStringsByProject[project] = new Dictionary<string, ConnectionString>();
                }
                // The old entry is removed first because Dictionary.Add throws on a duplicate key;
                // a new value for an existing name therefore replaces it.
                if (connStringsByProject[project].ContainsKey(containerName))
                {
                    connStringsByProject[project].Remove(containerName);
                }
                connStringsByProject[project].Add(containerName, connStringObj);
                // Rewrites every add element in the config from the cache, not just the one
                // changed here.
                InsertConnStringsFromManager(project);
            }
        }

        /// <summary>
        /// Both branches make the same AddConnectionString call; which file is written is decided
        /// later by GetConfigFilePath from the project's application type, not by SaveToWebConfig.
        /// </summary>
        internal void UpdateConfig(EnableProject.Parameters settings, Project containingProject)
        {
            if (!settings.SaveToWebConfig)
            {
                UpdateAppConfig(containingProject, settings);
                return;
            }
            UpdateWebConfig(containingProject, settings);
        }

        internal void UpdateAppConfig(Project project, EnableProject.Parameters settings)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            // A failure is passed on to the caller, which shows it instead of going on as if the
            // entry was written.
            try
            {
                AddConnectionString(project, settings.ConnectionName, settings.AppConfigConnectionString, settings.DesignTimeConnectionString, settings.RuntimeProviderInvariantName, settings.VSApplicationType);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same call as UpdateAppConfig, with an exception passed on to the caller the same way.
        /// </summary>
        internal void UpdateWebConfig(Project project, EnableProject.Parameters settings)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            try
            {
                AddConnectionString(project, settings.ConnectionName, settings.AppConfigConnectionString, settings.DesignTimeConnectionString, settings.RuntimeProviderInvariantName, settings.VSApplicationType);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Any exception from the registration is swallowed, so the caller gets no sign whether the
        /// assembly entry was written.
        /// </summary>
        internal static void RegisterAssemblyInWebConfig(Project project, string assemblyFullName)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            try
            {
                RegisterAssembly(project, assemblyFullName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds an assembly reference under system.web/compilation/assemblies in Web.Config; an add
        /// element whose assembly attribute already equals assemblyFullName is reused, so the entry
        /// is not duplicated.
        /// </summary>
        internal static void RegisterAssembly(Project project, string assemblyFullName)
        {
            string webConfigFilePath;
            XmlDocument webConfig = LoadWebConfig(project, out webConfigFilePath);
            // FindOrCreateXmlElement adds any element missing on this path, so a Web.Config with a
            // configuration root but no compilation element gets one here.
            if (webConfig != null && FindOrCreateXmlElement(webConfig, "configuration/system.web/compilation", false) != null)
            {
                XmlNode assembliesNode = FindOrCreateXmlElement(webConfig, "configuration/system.web/compilation/assemblies", false);
                FindOrCreateChildXmlElementWithAttribute(assembliesNode, "add", "assembly", assemblyFullName);
                // The file is saved even when the assembly entry already existed and nothing
                // changed.
                UpdateConfigFile(webConfig, webConfigFilePath);
            }
        }

        /// <summary>
        /// Returns null, with a null path, when no Web.Config item can be found or created.
        /// </summary>
        private static XmlDocument LoadWebConfig(Project project, out string webConfigFilepath)
        {
            webConfigFilepath = null;
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            ProjectItem webConfigItem = FindOrCreateWebConfig(project);
            if (webConfigItem == null)
            {
                return null;
            }
            // The automation FileNames collection is 1-based, so index 1 is the item's first full
            // path.
            webConfigFilepath = webConfigItem.FileNames[1];
            return LoadConfigFile(project, webConfigFilepath);
        }

        /// <summary>
        /// Walks the slash-separated path one segment at a time, each looked up relative to the
        /// previous node, and creates any missing segment. For example
        /// "configuration/connectionStrings" on a document that has configuration but no
        /// connectionStrings finds configuration, appends a new connectionStrings under it and
        /// returns that. An empty path returns null.
        /// </summary>
        private static XmlNode FindOrCreateXmlElement(XmlNode parentNode, string elementPath, bool prependChild)
        {
            XmlNode node = null;
            foreach (string elementName in elementPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                node = parentNode.SelectSingleNode(elementName);
                if (node == null)
                {
                    node = parentNode.OwnerDocument.CreateElement(elementName);
                    // With prependChild the new element becomes the first child of its parent
                    // instead of the last.
                    if (prependChild)
                    {
                        parentNode.PrependChild(node);
                    }
                    else
                    {
                        parentNode.AppendChild(node);
                    }
                }
                parentNode = node;
            }
            return node;
        }

        /// <summary>
        /// Returns the first child named elementName that carries attributeName with a matching
        /// value; a null attributeValue matches any child that has the attribute at all. Children
        /// without the attribute are skipped. If nothing matches, a new element with that attribute
        /// is appended, so asking for assembly "B" under assemblies that hold only "A" adds a
        /// second add element.
        /// </summary>
        private static XmlElement FindOrCreateChildXmlElementWithAttribute(XmlNode parentNode, string elementName, string attributeName, string attributeValue)
        {
            XmlNodeList children = parentNode.SelectNodes(elementName);
            if (children != null)
            {
                foreach (XmlNode child in children)
                {
                    XmlAttribute attribute = child.Attributes[attributeName];
                    if (attribute != null)
                    {
                        XmlElement element = child as XmlElement;
                        if (attributeValue == null || attributeValue == attribute.Value)
                        {
                            return element;
                        }
                    }
                }
            }
            XmlElement newElement = parentNode.OwnerDocument.CreateElement(elementName);
            newElement.SetAttribute(attributeName, attributeValue);
            parentNode.AppendChild(newElement);
            return newElement;
        }

        /// <summary>
        /// Public entry point: validates the arguments, parses the config value into a
        /// ConnectionString, and hands it to the private overload that updates the cache and the
        /// file.
        /// </summary>
        public void AddConnectionString(Project project, string connectionStringName, string configFileConnectionStringValue, string designTimeConnectionStringValue, string providerInvariantName, VisualStudioProjectSystem applicationType)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            // A miscellaneous-files project is ignored silently, before any argument check, so bad
            // arguments for it do not throw.
            if (project.UniqueName.Equals(MiscFilesProjectName, StringComparison.Ordinal))
            {
                return;
            }
            // An empty name or value is rejected with ArgumentNullException as well as a null one.
            if (string.IsNullOrEmpty(connectionStringName))
            {
                throw new ArgumentNullException("connectionStringName");
            }
            if (string.IsNullOrEmpty(configFileConnectionStringValue))
            {
                throw new ArgumentNullException("connectionStringValue");
            }
            // Only web application projects read the active configuration's OutputPath; every
            // other project type passes an empty string.
            string outputPath = applicationType == VisualStudioProjectSystem.WebApplication
                ? project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value as string
                : string.Empty;
            ConnectionString connStringObj = ConstructConnectionStringObject(configFileConnectionStringValue, providerInvariantName, project, outputPath);
            AddConnectionString(project, connectionStringName, connStringObj);
        }

        /// <summary>
        /// An iterator, so the solution is queried only when the caller enumerates, which in the
        /// constructor happens inside the syncRoot lock. Only projects loaded in the solution are
        /// listed, one hierarchy per Next call, and enumeration stops at the first call that does
        /// not return S_OK with one item. A hierarchy with no automation Project yields null.
        /// </summary>
        internal static IEnumerable<Project> GetAllProjectsInSolution(IServiceProvider serviceProvider)
        {
            IVsSolution solution = serviceProvider.GetService(typeof(SVsSolution)) as IVsSolution;
            IEnumHierarchies enumerator = null;
            Guid guid = Guid.Empty;
            solution.GetProjectEnum((uint)__VSENUMPROJFLAGS.EPF_LOADEDINSOLUTION, ref guid, out enumerator);
            IVsHierarchy[] hierarchy = new IVsHierarchy[1];
            uint fetched = 0u;
            enumerator.Reset();
            while (enumerator.Next(1u, hierarchy, out fetched) == VSConstants.S_OK && fetched == 1u)
            {
                yield return GetProject(hierarchy[0]);
            }
        }

        /// <summary>
        /// Reads the ExtObject property of the hierarchy's root item; returns null when the
        /// hierarchy is null, the call fails, or the object is not an automation Project.
        /// </summary>
        internal static Project GetProject(IVsHierarchy hierarchy)
        {
            Project project = null;
            object extObject;
            if (hierarchy != null
                && Succeeded(hierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ExtObject, out extObject))
                && extObject != null)
            {
                project = extObject as Project;
            }
            return project;
        }

        /// <summary>
        /// HRESULT rule: zero and positive codes such as S_OK (0) and S_FALSE (1) count as success,
        /// and negative codes such as E_FAIL count as failure.
        /// </summary>
        public static bool Succeeded(int hr)
        {
            return hr >= 0;
        }

        /// <summary>
        /// Parses the text with DbConnectionStringBuilder, which throws ArgumentException for
        /// malformed key/value syntax, then records the provider name as the design-time invariant
        /// name. An empty string is accepted; a null one is not.
        /// </summary>
        public static ConnectionString ConstructConnectionStringObject(string sqlConnectionString, string providerInvariantName, Project project, string outputPath)
        {
            if (sqlConnectionString == null)
            {
                throw new ArgumentNullException("sqlConnectionString");
            }
            if (string.IsNullOrEmpty(providerInvariantName))
            {
                throw new ArgumentNullException("providerInvariantName");
            }
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = sqlConnectionString;
            ConnectionString connStringObj = new ConnectionString(builder);
            connStringObj.DesignTimeProviderInvariantName = providerInvariantName;
            return connStringObj;
        }

        /// <summary>
        /// Clears the cache and suppresses the finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                connStringsByProject = null;
            }
        }

        /// <summary>
        /// Replaces this project's cached entries with those now in the config file. Every add
        /// element must carry name and connectionString attributes, or the attribute lookup
        /// throws. A missing providerName is kept as null. A later entry with the same name
        /// replaces an earlier one.
        /// </summary>
        internal void ExtractConnStringsIntoManager(Project project, bool createConfig)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            if (project.UniqueName.Equals(MiscFilesProjectName, StringComparison.Ordinal))
            {
                return;
            }
            // Returns null, and the cache is left unchanged, when the project has no config item
            // and createConfig is false or the language is unsupported.
            string configFilePath = GetConfigFilePath(project, createConfig);
            if (configFilePath == null)
            {
                return;
            }
            // Reads the editor's buffer if the file is open, so unsaved edits in the editor are
            // picked up.
            XmlDocument configXmlDoc = LoadConfigFile(project, configFilePath);
            if (configXmlDoc == null)
            {
                return;
            }
            XmlNodeList nodes = configXmlDoc.SelectNodes(xpathConnectionStringsAddModelConnection);
            // A fresh dictionary replaces the project's whole cache entry below, so names deleted
            // from the file also disappear from the cache.
            Dictionary<string, ConnectionString> connStrings = new Dictionary<string, ConnectionString>();
            foreach (XmlNode node in nodes)
            {
                ConnectionString connStringObj = new ConnectionString(node.Attributes.GetNamedItem(xmlAttrNameConnectionString).Value);
                XmlNode providerNameAttr = node.Attributes.GetNamedItem(xmlAttrNameProviderName);
                connStringObj.DesignTimeProviderInvariantName = providerNameAttr != null ? providerNameAttr.Value : null;
                connStrings[node.Attributes.GetNamedItem(xmlAttrNameContainerName).Value] = connStringObj;
            }
            connStringsByProject[project] = connStrings;
        }

        /// <summary>
        /// This public overload always creates App.Config when the project lacks one.
        /// </summary>
        internal static ProjectItem FindOrCreateAppConfig(Project project)
        {
            return FindOrCreateAppConfig(project, true);
        }

        /// <summary>
        /// A project with no code model, or one whose CodeModel getter throws
        /// NotImplementedException, is reported as NotSupportedException, which GetConfigFilePath
        /// turns into a null path.
        /// </summary>
        private static ProjectItem FindOrCreateAppConfig(Project project, bool createConfig)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            string configItemTemplate = string.Empty;
            try
            {
                if (project.CodeModel == null)
                {
                    throw new NotSupportedException("UnsupportedProjectLanguage");
                }
            }
            catch (NotImplementedException)
            {
                throw new NotSupportedException("UnsupportedProjectLanguage");
            }
            if (project.CodeModel.Language == CSharpLanguageGuid)
            {
                configItemTemplate = appConfigItemTemplateCS;
            }
            else
            {
                if (project.CodeModel.Language != VBLanguageGuid)
                {
                    throw new NotSupportedException("UnsupportedProjectLanguage");
                }
                configItemTemplate = appConfigItemTemplateVB;
            }
            return FindOrCreateConfig(project, AppConfigFileName, configItemTemplate, createConfig);
        }

        /// <summary>
        /// Case-insensitive match by upper-casing both names with the invariant culture; only the
        /// items directly in the given collection are searched, not nested ones. Returns null when
        /// none matches.
        /// </summary>
        public static ProjectItem FindFirstProjectItemWithName(ProjectItems projectItems, string nameToMatch)
        {
            if (projectItems == null)
            {
                throw new ArgumentNullException("projectItems");
            }
            foreach (ProjectItem item in projectItems)
            {
                if (string.Compare(item.Name.ToUpperInvariant(), nameToMatch.ToUpperInvariant(), StringComparison.Ordinal) == 0)
                {
                    return item;
                }
            }
            return null;
        }

        public static bool IsMiscellaneousProject(Project project)
        {
            return project.UniqueName.Equals(MiscFilesProjectName, StringComparison.Ordinal);
        }

        /// <summary>
        /// The miscellaneous-files project uses the solution directory; other projects use their
        /// FullPath property. If neither gives a path, the relative current directory ".\\" is
        /// used.
        /// </summary>
        public static DirectoryInfo GetProjectRoot(Project project)
        {
            DirectoryInfo root = null;
            if (IsMiscellaneousProject(project))
            {
                IVsSolution solution = IVsSolution;
                if (solution != null)
                {
                    string solutionDirectory = null;
                    string solutionFile = null;
                    string userOptsFile = null;
                    solution.GetSolutionInfo(out solutionDirectory, out solutionFile, out userOptsFile);
                    if (!string.IsNullOrEmpty(solutionDirectory))
                    {
                        root = new DirectoryInfo(solutionDirectory);
                    }
                }
            }
            else
            {
                string fullPath = project.Properties.Item("FullPath").Value as string;
                if (!string.IsNullOrEmpty(fullPath))
                {
                    root = new DirectoryInfo(fullPath);
                }
            }
            if (root == null)
            {
                root = new DirectoryInfo(".\\");
            }
            return root;
        }

        /// <summary>
        /// Returns the existing item at once only when it is in the project and the file also
        /// exists in the project root. Without createConfig it returns whatever item was found,
        /// possibly null, even if the file is missing on disk.
        /// </summary>
        private static ProjectItem FindOrCreateConfig(Project project, string configFileName, string configItemTemplate, bool createConfig)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            ProjectItem configItem = FindFirstProjectItemWithName(project.ProjectItems, configFileName);
            DirectoryInfo projectRoot = GetProjectRoot(project);
            FileInfo configFile = new FileInfo(projectRoot.FullName + "\\" + configFileName);
            if (configItem != null && configFile.Exists)
            {
                return configItem;
            }
            if (!createConfig)
            {
                return configItem;
            }
            // A config file already on disk but not in the project is added as it is rather than
            // recreated from a template.
            if (configFile.Exists)
            {
                project.ProjectItems.AddFromFile(configFile.FullName);
            }
            else
            {
                Solution2 solution = project.DTE.Solution as Solution2;
                if (solution != null)
                {
                    string templatePath = null;
                    // Web applications look up the template with the language-specific web kind
                    // GUID; other projects use their own project Kind.
                    if (ReferenceUpgradeManager.GetApplicationType(ServiceProvider, project) == VisualStudioProjectSystem.WebApplication)
                    {
                        if (project.CodeModel == null)
                        {
                            throw new NotSupportedException("Unsupported project language.");
                        }
                        if (project.CodeModel.Language == CSharpLanguageGuid)
                        {
                            templatePath = solution.GetProjectItemTemplate(configItemTemplate, csWebApplicationKind);
                        }
                        else
                        {
                            if (project.CodeModel.Language != VBLanguageGuid)
                            {
                                throw new NotSupportedException("Unsupported project language.");
                            }
                            templatePath = solution.GetProjectItemTemplate(configItemTemplate, vbWebApplicationKind);
                        }
                    }
                    else
                    {
                        templatePath = solution.GetProjectItemTemplate(configItemTemplate, project.Kind);
                    }
                    project.ProjectItems.AddFromTemplate(templatePath, configFileName);
                    // A project without an OutputFileName property throws ArgumentException here,
                    // which is ignored.
                    try
                    {
                        string outputFileName = (string)project.Properties.Item("OutputFileName").Value;
                        new FileInfo(projectRoot.FullName + "\\" + outputFileName + ".config");
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
            // Searched again so the caller gets the newly added item, or null if nothing was
            // added.
            return FindFirstProjectItemWithName(project.ProjectItems, configFileName);
        }

        /// <summary>
        /// Always creates Web.Config when the project lacks one; the private overload lets reads
        /// skip the creation.
        /// </summary>
        internal static ProjectItem FindOrCreateWebConfig(Project project)
        {
            return FindOrCreateConfig(project, WebConfigFileName, webConfigItemTemplate, true);
        }

        private static ProjectItem FindOrCreateWebConfig(Project project, bool createConfig)
        {
            return FindOrCreateConfig(project, WebConfigFileName, webConfigItemTemplate, createConfig);
        }

        /// <summary>
        /// Web applications and web sites use Web.Config; every other application type uses
        /// App.Config. An unsupported language or a missing item gives null instead of an
        /// exception.
        /// </summary>
        internal static string GetConfigFilePath(Project project, bool createConfig)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            ProjectItem configItem = null;
            VisualStudioProjectSystem applicationType = ReferenceUpgradeManager.GetApplicationType(ServiceProvider, project);
            try
            {
                if (applicationType == VisualStudioProjectSystem.WebApplication || applicationType == VisualStudioProjectSystem.WebSite)
                {
                    configItem = FindOrCreateWebConfig(project, createConfig);
                }
                else
                {
                    configItem = FindOrCreateAppConfig(project, createConfig);
                }
            }
            catch (NotSupportedException)
            {
                return null;
            }
            if (configItem == null)
            {
                return null;
            }
            // FileNames is 1-based, so index 1 is the config's first full path.
            return configItem.FileNames[1];
        }

        /// <summary>
        /// Returns null when an argument is null, the project is not cached, or the name is
        /// absent.
        /// </summary>
        internal static ConnectionString GetConnectionStringObject(Project project, string containerName, ConnectionManager connectionManager)
        {
            Dictionary<string, ConnectionString> connStrings = null;
            ConnectionString connStringObj = null;
            if (project != null && containerName != null && connectionManager != null)
            {
                if (!connectionManager.connStringsByProject.TryGetValue(project, out connStrings))
                {
                    return null;
                }
                connStrings.TryGetValue(containerName, out connStringObj);
            }
            return connStringObj;
        }

        /// <summary>
        /// Returns a copy of the cached names, or an empty list for a project that is not cached; a
        /// null project makes the dictionary lookup throw.
        /// </summary>
        public List<string> GetExistingConnectionStringNames(Project project)
        {
            if (!connStringsByProject.ContainsKey(project))
            {
                return new List<string>();
            }
            return new List<string>(connStringsByProject[project].Keys);
        }

        /// <summary>
        /// Checks the cache only, by name; the config file is not re-read.
        /// </summary>
        internal bool HasConnectionString(Project project, string containerName)
        {
            if (project == null || string.IsNullOrEmpty(containerName))
            {
                return false;
            }
            if (!connStringsByProject.ContainsKey(project))
            {
                return false;
            }
            return connStringsByProject[project].ContainsKey(containerName);
        }

        /// <summary>
        /// True only when the node has both name and connectionString attributes and the cached
        /// entry under that name Equals a ConnectionString parsed from the node's value; the
        /// providerName attribute plays no part.
        /// </summary>
        internal bool HasConnectionString(Project project, XmlNode node)
        {
            if (project == null || node == null)
            {
                return false;
            }
            if (!connStringsByProject.ContainsKey(project))
            {
                return false;
            }
            XmlNode connectionStringAttr = node.Attributes.GetNamedItem(xmlAttrNameConnectionString);
            XmlNode containerNameAttr = node.Attributes.GetNamedItem(xmlAttrNameContainerName);
            if (connectionStringAttr == null || containerNameAttr == null)
            {
                return false;
            }
            ConnectionString connStringObj = new ConnectionString(connectionStringAttr.Value);
            return connStringsByProject[project].ContainsKey(containerNameAttr.Value)
                && connStringsByProject[project][containerNameAttr.Value].Equals(connStringObj);
        }

        /// <summary>
        /// Rewrites the config's connectionStrings so that its add elements are exactly the cached
        /// entries for the project.
        /// </summary>
        private void InsertConnStringsFromManager(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            if (project.UniqueName.Equals(MiscFilesProjectName, StringComparison.Ordinal))
            {
                return;
            }
            string configFilePath = GetConfigFilePath(project, true);
            XmlDocument configXmlDoc = LoadConfigFile(project, configFilePath);
            if (configXmlDoc == null)
            {
                return;
            }
            // Ensures connectionStrings exists, creating it under configuration if needed, before
            // anything is removed or added.
            XmlNode connectionStringsNode = FindOrCreateXmlElement(configXmlDoc, xpathConnectionStrings, false);
            if (connectionStringsNode == null)
            {
                throw new XmlException("Node not found.");
            }
            // Each existing add element is removed along with the whitespace node on either side
            // of it; those nodes exist because a buffer-loaded document keeps whitespace. Without
            // this, blank lines would pile up on each rewrite. Child elements of any other kind
            // are left in place.
            foreach (XmlNode node in configXmlDoc.SelectNodes(xpathConnectionStringsAddModelConnection))
            {
                XmlNode previous = node.PreviousSibling;
                XmlNode next = node.NextSibling;
                node.ParentNode.RemoveChild(node);
                if (previous != null && previous.NodeType == XmlNodeType.Whitespace)
                {
                    previous.ParentNode.RemoveChild(previous);
                }
                if (next != null && next.NodeType == XmlNodeType.Whitespace)
                {
                    next.ParentNode.RemoveChild(next);
                }
            }
            Dictionary<string, ConnectionString> connStrings = null;
            connStringsByProject.TryGetValue(project, out connStrings);
            bool added = false;
            // Entries are appended in the dictionary's enumeration order, and providerName is
            // written only when it is non-empty.
            foreach (KeyValuePair<string, ConnectionString> entry in connStrings)
            {
                XmlElement addElement = configXmlDoc.CreateElement("add");
                addElement.SetAttribute(xmlAttrNameContainerName, entry.Key);
                addElement.SetAttribute(xmlAttrNameConnectionString, entry.Value.Text);
                if (!string.IsNullOrEmpty(entry.Value.DesignTimeProviderInvariantName))
                {
                    addElement.SetAttribute(xmlAttrNameProviderName, entry.Value.DesignTimeProviderInvariantName);
                }
                connectionStringsNode.AppendChild(addElement);
                added = true;
            }
            // With an empty cache nothing is saved, so the removals above stay only in the
            // in-memory document.
            if (added)
            {
                UpdateConfigFile(configXmlDoc, configFilePath);
            }
        }

        /// <summary>
        /// When the file is open in the editor, its buffer text is parsed with whitespace kept, so
        /// unsaved editor changes are seen; otherwise the file is loaded from disk with default
        /// whitespace handling. Malformed XML throws XmlException either way.
        /// </summary>
        internal static XmlDocument LoadConfigFile(Project project, string configFilePath)
        {
            XmlDocument configXmlDoc = null;
            IVsTextLines textLines = GetDocData(ServiceProvider, configFilePath) as IVsTextLines;
            if (textLines != null)
            {
                string text = GetTextFromVsTextLines(textLines);
                configXmlDoc = new XmlDocument();
                configXmlDoc.PreserveWhitespace = true;
                configXmlDoc.LoadXml(text);
                return configXmlDoc;
            }
            configXmlDoc = new XmlDocument();
            configXmlDoc.Load(configFilePath);
            return configXmlDoc;
        }

        internal static string GetTextFromVsTextLines(IVsTextLines vsTextLines)
        {
            int lineCount;
            ErrorHandler.ThrowOnFailure(vsTextLines.GetLineCount(out lineCount));
            int lastLineLength;
            ErrorHandler.ThrowOnFailure(vsTextLines.GetLengthOfLine(lineCount - 1, out lastLineLength));
            string text;
            ErrorHandler.ThrowOnFailure(vsTextLines.GetLineText(0, 0, lineCount - 1, lastLineLength, out text));
            return text;
        }

        /// <summary>
        /// Uses the Visual Studio connection-string converter service and returns the input
        /// unchanged when that service is unavailable. When isDesignTime is true the string goes
        /// through ToRunTime; otherwise it goes through ToDesignTime.
        /// </summary>
        public static string TranslateConnectionString(Project project, string invariantName, string connectionString, bool isDesignTime)
        {
            if (ServiceProvider == null)
            {
                ServiceProvider = new Microsoft.VisualStudio.Shell.ServiceProvider(project.DTE as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
            }
            IServiceProvider serviceProvider = ServiceProvider;
            IConnectionStringConverterService converter = serviceProvider.GetService(typeof(IConnectionStringConverterService)) as IConnectionStringConverterService;
            if (converter == null)
            {
                return connectionString;
            }
            // Two specific invariant names are replaced with other provider names before
            // conversion; every other name passes through as given.
            string providerName = invariantName == "System.Data.SqlServerCe.3.5"
                ? "Microsoft.SqlServerCe.Client.3.5"
                : invariantName == "System.Data.SqlServerCe.4.0"
                    ? "Microsoft.SqlServerCe.Client.4.0"
                    : invariantName;
            if (isDesignTime)
            {
                return converter.ToRunTime(project, connectionString, providerName);
            }
            return converter.ToDesignTime(project, connectionString, TranslateInvariantName(providerName, connectionString, false));
        }

        /// <summary>
        /// Returns invariantName as given; the other two arguments are not read.
        /// </summary>
        public static string TranslateInvariantName(string invariantName, string connectionString, bool isDesignTime)
        {
            return invariantName;
        }

        /// <summary>
        /// When the file is open in the editor, the document is edit-locked, its buffer text is
        /// replaced with the XML and the buffer is marked dirty. When it is not open, the file is
        /// checked out if it is under source control and not yet checked out. In both cases the XML
        /// is then saved to disk.
        /// </summary>
        internal static void UpdateConfigFile(XmlDocument configXmlDoc, string configFilePath)
        {
            uint docCookie = 0u;
            try
            {
                object docData = GetDocData(ServiceProvider, configFilePath, _VSRDTFLAGS.RDT_EditLock, out docCookie);
                if (docData != null)
                {
                    IVsTextLines textLines = docData as IVsTextLines;
                    SetTextForVsTextLines(textLines, configXmlDoc.InnerXml);
                    IVsPersistDocData2 persistDocData = textLines as IVsPersistDocData2;
                    if (persistDocData != null)
                    {
                        persistDocData.SetDocDataDirty(1);
                    }
                }
                else
                {
                    DTE dte = ServiceProvider.GetService(typeof(DTE)) as DTE;
                    if (dte != null
                        && dte.SourceControl != null
                        && dte.SourceControl.IsItemUnderSCC(configFilePath)
                        && !dte.SourceControl.IsItemCheckedOut(configFilePath))
                    {
                        dte.SourceControl.CheckOutItem(configFilePath);
                    }
                }
                configXmlDoc.Save(configFilePath);
            }
            finally
            {
                // A cookie is set only if the edit lock was taken, and the lock is released even
                // when writing fails.
                if (docCookie != 0u)
                {
                    UnlockRunningDocument(ServiceProvider, docCookie, _VSRDTFLAGS.RDT_EditLock);
                }
            }
        }

        public static void UnlockRunningDocument(IServiceProvider site, uint docCookie, _VSRDTFLAGS unlockFlags)
        {
            new RunningDocumentTable(site).UnlockDocument(unlockFlags, docCookie);
        }

        /// <summary>
        /// Replaces everything from (0,0) to the buffer's last position with the text; the string
        /// is copied into COM task memory for the call, and that memory is freed in finally even if
        /// the replace fails.
        /// </summary>
        internal static void SetTextForVsTextLines(IVsTextLines vsTextLines, string text)
        {
            int lastLine;
            int lastIndex;
            ErrorHandler.ThrowOnFailure(vsTextLines.GetLastLineIndex(out lastLine, out lastIndex));
            int length = text == null ? 0 : text.Length;
            IntPtr textPtr = IntPtr.Zero;
            try
            {
                textPtr = Marshal.StringToCoTaskMemAuto(text);
                ErrorHandler.ThrowOnFailure(vsTextLines.ReplaceLines(0, 0, lastLine, lastIndex, textPtr, length, null));
            }
            finally
            {
                if (textPtr != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(textPtr);
                }
            }
        }

        /// <summary>
        /// Looks the document up without taking a lock, so the caller has nothing to release.
        /// </summary>
        public static object GetDocData(IServiceProvider site, string documentPath)
        {
            uint docCookie;
            return GetDocData(site, documentPath, _VSRDTFLAGS.RDT_NoLock, out docCookie);
        }

        /// <summary>
        /// Returns the editor's document data for a path in the running document table, or null
        /// when it is not open. A null site throws through ThrowOnFailure(E_UNEXPECTED). A caller
        /// that asks for a lock must unlock the returned cookie, as UpdateConfigFile does.
        /// </summary>
        public static object GetDocData(IServiceProvider site, string documentPath, _VSRDTFLAGS lockFlags, out uint docCookie)
        {
            docCookie = 0u;
            if (site == null)
            {
                ErrorHandler.ThrowOnFailure(VSConstants.E_UNEXPECTED);
            }
            IVsHierarchy hierarchy;
            uint itemId;
            IntPtr docDataPtr;
            IVsRunningDocumentTable runningDocumentTable = site.GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
            if (ErrorHandler.Succeeded(runningDocumentTable.FindAndLockDocument((uint)lockFlags, documentPath, out hierarchy, out itemId, out docDataPtr, out docCookie))
                && docDataPtr != IntPtr.Zero)
            {
                return Marshal.GetObjectForIUnknown(docDataPtr);
            }
            return null;
        }

        /// <summary>
        /// The backend is matched in lower case. The original provider is kept if it is listed for
        /// that backend; otherwise the first listed provider is returned. For example, a backend
        /// whose list is [P1, P2] with original P3 gives P1. An empty backend, an unknown backend
        /// or an empty list gives DefaultProviderName.
        /// </summary>
        public static string GetProviderNameForBackend(string backend, string originalProviderName)
        {
            if (string.IsNullOrEmpty(backend))
            {
                return DefaultProviderName;
            }
            string backendKey = backend.ToLower();
            if (ConfigDefs.ProviderNamesForBackendMap.ContainsKey(backendKey))
            {
                List<string> providerNames = ConfigDefs.ProviderNamesForBackendMap[backendKey];
                if (providerNames.Contains(originalProviderName))
                {
                    return originalProviderName;
                }
                if (providerNames.Count > 0)
                {
                    return providerNames[0];
                }
                return DefaultProviderName;
            }
            return DefaultProviderName;
        }

        /// <summary>
        /// Returns null for a provider not in the map; a null provider makes the dictionary lookup
        /// throw.
        /// </summary>
        public static string GetBackendForProviderName(string provider)
        {
            if (backendNameForProvider.ContainsKey(provider))
            {
                return backendNameForProvider[provider];
            }
            return null;
        }
    }
}
