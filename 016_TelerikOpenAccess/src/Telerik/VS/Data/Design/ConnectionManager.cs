using System;
using System.Windows.Forms;
using System.Xml;
using EnvDTE;
using Telerik.OpenAccess.Common.UI;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Config;
using System.Collections;
using System.Globalization;
using VSLangProj;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VSDesigner;
using IServiceProvider = System.IServiceProvider;
using DteConstants = EnvDTE.Constants;
using ConnectionString = Telerik.OpenAccess.Sdk.Design.Wizards.ConnectionString;

namespace Telerik.VS.Data.Design
{
	/// <summary>
	/// Helper class which allows querying and modifying connection strings for the given project.
	/// The connection strings are extracted from the project config file and cached with this
	/// instance for future invocations. The cached connection strings are saved only when
	/// invoking a method which changes the list.
	/// </summary>
	public class ConnectionManager : IConnectionManager, IDisposable
	{
		#region Private Fields

		internal static readonly string xmlAttrNameConnectionString = "connectionString";
		internal static readonly string xmlAttrNameContainerName = "name";
		internal static readonly string xmlAttrNameMultipleActiveResultSets = "MultipleActiveResultSets";
		internal static readonly string xmlAttrNameProviderName = "providerName";

		/// <summary>
		/// Both XPath expressions are relative to the document node and only find connection string
		/// sections directly under the root configuration element.
		/// </summary>
		private static readonly string xpathConnectionStrings = "configuration/connectionStrings";

		private static readonly string xpathConnectionStringsAddModelConnection = "configuration/connectionStrings/add";
		private static readonly object syncRoot = new object();

        /// <summary>
        /// This is static and is overwritten by each new instance, so all instances use the last
        /// provider passed in.
        /// </summary>
        public static IServiceProvider ServiceProvider;

		#endregion Private Fields

		#region Constructors

		/// <summary>
		/// Creates a connection manager instance and parses the conection nstrings for all 
		/// projects of the current solution.
		/// </summary>
       public ConnectionManager(IServiceProvider serviceProvider)
       {
           ServiceProvider = serviceProvider;
			// All instances share this static lock, so constructing, adding and renaming are
			// serialized across every ConnectionManager, not just within one.
			lock (syncRoot)
			{
				try
				{
					this.connStringsByProject = new Dictionary<Project, Dictionary<string, ConnectionString>>();

                    // An exception from any project ends this loop, so the projects after it stay
                    // out of the cache.
                    foreach (Project project in OpenAccess.Common.UI.Utils.GetAllProjectsInSolution(ServiceProvider))
                        ExtractConnStringsIntoHash(project, false);
				}
				catch (Exception ex)
				{
					// The problem happens because the connection strings cannot be parsed.
					// Since the OnProjectOpened handler is called for each project, the useful information
					// that can be provided is only related to the project that raised the initial event.
					// For related loading projects, this exception is eaten by the VS designers, so this
					// workaround is required
					string format = "Could not parse the configuration file. The error message is: '{0}'. " +
						"Try editing the file manually and then saving it.";
					string message = string.Format(CultureInfo.CurrentCulture, format, ex.Message);

					// select the first project and display the error into its output window pane
					Project selectedProject = null;
                    // Only the first project is used, because the error is reported to a single
                    // output window pane.
                    foreach (Project project in OpenAccess.Common.UI.Utils.GetAllProjectsInSolution(ServiceProvider))
					{
						selectedProject = project;
						break;
					}

					if (null != selectedProject)
						OpenAccess.Common.UI.Utils.LogOutputWindowPaneMessage(selectedProject, message);
				}
			}
		}

		/// <summary>
		/// Destructor which releases this instance.
		/// </summary>
		~ConnectionManager()
		{
			// The finalizer passes false, so the cache is not touched during finalization.
			this.Dispose(false);
		}

		#endregion Constructors

		#region Public Properties


        public Dictionary<Project, Dictionary<string, ConnectionString>> ConnStringsByProject
        {
            get { return connStringsByProject; }
        }

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Releases all managed resources used by this instance.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			// Finalization is suppressed once the cache has been released explicitly.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Iterates through each project in the solution to extract the connection strings
		/// and insert them into the global connection strings hash. Existing entries in
		/// the hash will be replaced.
		/// </summary>
		public void ExtractConnStringsIntoHash(Solution solution)
		{
			// Unlike the constructor, this walks solution.Projects directly rather than using
			// Utils.GetAllProjectsInSolution.
			foreach(Project project in solution.Projects)
				this.ExtractConnStringsIntoHash(project, false);
		}

		/// <summary>
		/// Iterates through the project configuration file to extract the connection strings
		/// and insert them into the global connection strings hash. Existing entries in
		/// the hash will be replaced. If the parameter createConfig is true the
		/// configuration file is created when it is missing.
		/// </summary>
		public void ExtractConnStringsIntoHash(Project project, bool createConfig)
		{
			if (project == null)
				throw new ArgumentNullException("project");

			// Miscellaneous-files projects have no project file and so no config file.
			if (project.UniqueName.Equals("<MiscFiles>", StringComparison.Ordinal))
				// ignore projects not associated with a physical *.csproj or *.vbproj file
				return;

			// Passing false here never creates a file. A null path leaves the project's cached set
			// unchanged.
			string configFilePath = OpenAccess.Common.UI.Utils.GetConfigFilePath(project, createConfig);

			if (configFilePath == null)
				return;

			XmlDocument configDocument = OpenAccess.Common.UI.Utils.LoadConfigFile(project, configFilePath);

			if (configDocument == null)
				return;

			// parse the connection string xml elements from the project configuration file
			XmlNodeList connStringAddNodesList = configDocument.SelectNodes(xpathConnectionStringsAddModelConnection);

			// fill a hash table with the <connection name, connection settings> pairs obtained from the current xml
			// all elements of the ConnStrings list will be eventually replaced with the connection strings parsed below
			Dictionary<string, ConnectionString> newConnStringsByName = new Dictionary<string, ConnectionString>();

			foreach (XmlNode node in connStringAddNodesList)
			{
                XmlNode connStringNameAttr = node.Attributes.GetNamedItem(xmlAttrNameConnectionString);
                
                // if this attribute can't be found, then this isn't a correct node
                if (null == connStringNameAttr)
                    continue;

                XmlNode providerNameAttr = node.Attributes.GetNamedItem(xmlAttrNameProviderName);
                
                if(null == providerNameAttr)
                    continue;

                XmlNode containerAttr = node.Attributes.GetNamedItem(xmlAttrNameContainerName);
                
                if (null == containerAttr)
                    continue;

                ConnectionString connString = new ConnectionString(connStringNameAttr.Value);

                connString.DesignTimeProviderInvariantName = providerNameAttr.Value;

                string containerName = containerAttr.Value;

                // When the same name appears twice in the file, the later entry wins.
                if(false == newConnStringsByName.ContainsKey(containerName))
                    newConnStringsByName.Add(containerName, connString);
                else
                    newConnStringsByName[containerName] = connString;                
			}

			// update the global hash with the new set of connection strings
			this.connStringsByProject[project] = newConnStringsByName;
		}
		/// <summary>
		/// The names are copied into a new list; null or uncached projects give an empty list.
		/// </summary>
		public List<string> GetExistingConnectionStringNames(Project project)
		{
			List<string> cnStringNames = new List<string>();

			if (null != project && this.connStringsByProject.ContainsKey(project))
				cnStringNames.AddRange(this.connStringsByProject[project].Keys);

			return cnStringNames;
		}

		/// <summary>
		/// For a known project this returns the live cached dictionary, so changes to it alter the
		/// cache. For any other project it returns a fresh empty dictionary that is not stored.
		/// </summary>
		public Dictionary<string, ConnectionString> GetExistingConnectionStrings(Project project)
		{
            if (null != project && this.connStringsByProject.ContainsKey(project))
                return connStringsByProject[project];
            else
                return new Dictionary<string, ConnectionString>();
		}


        public IList<ConnectionString> GetUniqueConnectionStringsFromHash()
        {
            IList<ConnectionString> uniqueConnStrings = new List<ConnectionString>();
            ConnectionString defaultConnString;

            foreach (Dictionary<string, ConnectionString> projectConnStr in this.connStringsByProject.Values)
            {
                foreach (string connName in projectConnStr.Keys)
                {
                    defaultConnString = projectConnStr[connName];
                    // The container name is written into the cached object itself, so it persists
                    // after this call.
                    defaultConnString.ConnectionStringName = connName;

                    // add each connection string only once
                    if (false == uniqueConnStrings.Contains<ConnectionString>(defaultConnString, new ConnectionStringComparer()))
                        uniqueConnStrings.Add(defaultConnString);
                }
            }

            return uniqueConnStrings;

        }

        public IList<ConnectionString> GetUniqueConnectionStringsFromHash(string connectionNameFilter)
        {
            if (String.IsNullOrEmpty(connectionNameFilter))
                return GetUniqueConnectionStringsFromHash();

            IList<ConnectionString> uniqueConnStrings = new List<ConnectionString>();
            ConnectionString filteredConnString;

            foreach (Dictionary<string, ConnectionString> projectConnStr in this.connStringsByProject.Values)
            {                
                filteredConnString = null;
                // The lookup uses the dictionary's default comparer, so the filter must match the
                // name exactly, including case.
                projectConnStr.TryGetValue(connectionNameFilter, out filteredConnString);
                
                // filter by connection name
                if (null != filteredConnString)
                {
                    // add each connection string only once
                    if (false == uniqueConnStrings.Contains<ConnectionString>(filteredConnString, new ConnectionStringComparer()))
                        uniqueConnStrings.Add(filteredConnString);
                }
            }

            return uniqueConnStrings;

        }

		/// <summary>
		/// Checks whether a connection string with the given container name is already defined
		/// in the config file of the given project.
		/// </summary>
		/// <param name="entityContainerName">The container name to check</param>
		/// <returns>True if the container is already defined in the project config file</returns>
		internal bool HasConnectionString(Project project, string entityContainerName)
		{
			if ((null == project) || String.IsNullOrEmpty(entityContainerName))
				return false;

			if (!this.connStringsByProject.ContainsKey(project))
				return false;

			return this.connStringsByProject[project].ContainsKey(entityContainerName);
		}

		/// <summary>
		/// Checks whether a node representing an OpenAccess container is already defined in the
		/// config file of the current project.
		/// The comparison is based on the container name attribute.
		/// </summary>
		/// <param name="node">The container node to check</param>
		/// <returns>True if the container is already defined in the project config file</returns>
		internal bool HasConnectionString(Project project, XmlNode node)
		{
			if ((null == project) || (null == node))
				return false;

			if (!this.connStringsByProject.ContainsKey(project))
				return false;

			XmlNode connStringNameAttr = node.Attributes.GetNamedItem(xmlAttrNameConnectionString);
			XmlNode containerNameAttr = node.Attributes.GetNamedItem(xmlAttrNameContainerName);

            // this isn't a correct node? should never happen, as we've already checked it
            if (null == connStringNameAttr || null == containerNameAttr)
                return false;

			ConnectionString cs = new ConnectionString(connStringNameAttr.Value);

			// Both the name and the connection string value must match for the node to count as
			// defined.
			return this.connStringsByProject[project].ContainsKey(containerNameAttr.Value) &&
				this.connStringsByProject[project][containerNameAttr.Value].Equals(cs);
		}

		/// <summary>
		/// Generates a unique name based on the provided string by appending a numeric
		/// suffix to the original name if needed.
		/// </summary>
		/// <param name="proposedEntityContainerName">Name used to seed the function.</param>
		/// <param name="project">The project object to solve entity container name context conflicts</param>
		/// <returns>Unique namespace name in string format.</returns>
		public string ConstructUniqueEntityContainerName(string proposedEntityContainerName, Project project)
		{
			Dictionary<string, ConnectionString> existingConnectionStrings;
			String baseName = proposedEntityContainerName;
			int index = 1;
			
            // With a null project, null name or uncached project, the proposed name is returned
            // unchanged. Suffixes start at 1; with "Model" and "Model1" cached, the result is
            // "Model2".
            if(project != null && proposedEntityContainerName != null && connStringsByProject != null )
                if(connStringsByProject.TryGetValue(project, out existingConnectionStrings))
                    while (existingConnectionStrings.ContainsKey(baseName))
                        baseName = proposedEntityContainerName + (index++);

                return baseName;
		}

		public static string GetProviderNameForBackend(string backend, string originalProviderName)
		{
            if (String.IsNullOrEmpty(backend))
            {
                // Empty backends, unknown backends and backends with no listed providers all fall
                // back to this default client provider name.
                return "Telerik.OpenAccess.Client";
            }

            // Backend keys are looked up lower-cased with the current culture.
            String backendName = backend.ToLower();
            
            if(ConfigDefs.ProviderNamesForBackendMap.ContainsKey(backendName))
            {
                List<String> providerNamesList = ConfigDefs.ProviderNamesForBackendMap[backendName];

                // A provider name that already fits the backend is kept; otherwise the first
                // listed one is suggested.
                if (providerNamesList.Contains(originalProviderName))
                    return originalProviderName;
                
                String suggestedProviderName = providerNamesList.FirstOrDefault();

                if(false == string.IsNullOrEmpty(suggestedProviderName))
                    return suggestedProviderName;

                return "Telerik.OpenAccess.Client";

            }

            return "Telerik.OpenAccess.Client";
		}

        public static string GetBackendForProviderName(string provider)
        {
            // The lookup uses the provider name exactly as given. Null is returned for empty or
            // unmapped names.
            if (string.IsNullOrEmpty(provider) ||
                false == ConfigDefs.BackendNameForProviderMap.ContainsKey(provider))
            {
                return null;
            }
            return ConfigDefs.BackendNameForProviderMap[provider];
        }


		/// <summary>
		/// Updates the internal name of a connection string entry
		/// This method doesn't taka an indexer parameter since connection names must be unique, so there will always be exactly one entry with oldName
		/// </summary>
		/// <param name="oldName">The old name.</param>
		/// <param name="newName">The new name.</param>
		internal void UpdateEntityContainerName(Project project, string oldName, string newName)
		{
			if (null == project)
				throw new ArgumentNullException("project");

			// Miscellaneous-files projects return before the names are validated, so empty names
			// are accepted silently for them.
			if (false == project.UniqueName.Equals("<MiscFiles>", StringComparison.Ordinal))
			{
				if (String.IsNullOrEmpty(oldName))
					throw new ArgumentNullException("oldName");

				if (String.IsNullOrEmpty(newName))
					throw new ArgumentNullException("newName");
			

				lock (syncRoot)
				{
					// The file is re-read first, with createConfig true, so edits made on disk
					// since the last parse are not overwritten by stale cached values.
					ExtractConnStringsIntoHash(project, true);                  

                    ConnectionString connectionString;

					// When oldName is not cached, nothing is renamed and the file is not
					// rewritten.
					if (this.connStringsByProject.ContainsKey(project) && this.connStringsByProject[project].TryGetValue(oldName, out connectionString))
					{
						this.connStringsByProject[project].Remove(oldName);

                        // An existing entry named newName is replaced by the renamed one rather
                        // than causing a duplicate-key error.
                        if (this.connStringsByProject[project].ContainsKey(newName))
                            this.connStringsByProject[project].Remove(newName);

                        this.connStringsByProject[project].Add(newName, connectionString);

						InsertConnStringsFromHash(project);
					}
				}
			}
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Adds a connection string to the context specific hash
		/// </summary>
		/// <param name="entityContainerName">The container name that the connection string is associated with</param>
		/// <param name="connStringObj">The ConnectionString object</param>
		private void AddConnectionString(Project project, string entityContainerName, ConnectionString connStringObj)
		{
			if (project == null)
				throw new ArgumentNullException("project");

			lock (syncRoot)
			{
				// The file is re-read first, with createConfig true, so the comparison below runs
				// against the current file contents.
				ExtractConnStringsIntoHash(project, true);

				// create a new hash if neccessary
				if (!this.connStringsByProject.ContainsKey(project))
					this.connStringsByProject[project] = new Dictionary<string, ConnectionString>();


                // if we don't have a connection string with this name yet
                if (false == connStringsByProject[project].ContainsKey(entityContainerName))                    
                    connStringsByProject[project].Add(entityContainerName, connStringObj);
                else
                {
                    // remove the old connection string object from the hash
                    // if it is different from the one we want to add as is added new later (by name)
                    if (this.connStringsByProject[project][entityContainerName].Text.Equals(
                        connStringObj.Text, StringComparison.OrdinalIgnoreCase))
                        return;

                    connStringsByProject[project].Remove(entityContainerName);
                    connStringsByProject[project].Add(entityContainerName, connStringObj);
                }

				InsertConnStringsFromHash(project);
			}
		}

		/// <summary>
		/// Adds a new connection string with OpenAccess specific values to the current project config file,
		/// replacing an existing one with the same name but a different value.
		/// Factory entry for callers requiring a connection string object to be passed in.
		/// </summary>
		/// <param name="project">Context project that we are dealing with.</param>
		/// <param name="connectionStringName">Connection string name to use in the configuration file</param>
        /// <param name="configFileConnectionStringValue">The value to be used for the connection string</param>
		/// <param name="providerInvariantName">The provider name to be used for the connection string</param>
		public void AddConnectionString(Project project, string connectionStringName, string configFileConnectionStringValue, string providerInvariantName, VisualStudioProjectSystem applicationType)
		{
            if (null == project)
                throw new ArgumentNullException("project");

            if (project.UniqueName.Equals("<MiscFiles>", StringComparison.Ordinal))
                return;

            if (String.IsNullOrEmpty(connectionStringName))
                throw new ArgumentNullException("connectionStringName");

            if (String.IsNullOrEmpty(configFileConnectionStringValue))
                throw new ArgumentNullException("connectionStringValue");

            string configOutputPath = string.Empty;

            // For web applications the active configuration's OutputPath is read here.
            if (applicationType == VisualStudioProjectSystem.WebApplication)
                configOutputPath = project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value as string;

            ConnectionString connStringObject = OpenAccess.Common.UI.Utils.ConstructConnectionStringObject(configFileConnectionStringValue, providerInvariantName);

			AddConnectionString(project, connectionStringName, connStringObject);
		}

		/// <summary>
		/// Adds all the connection strings from the hash into the current project
		/// config file replacing any definitions already existing there.
		/// The connection strings hash should be filled when calling this method.
		/// </summary>
        private  void InsertConnStringsFromHash(Project project)
		{
			if (null == project)
				throw new ArgumentNullException("project");

			if (project.UniqueName.Equals("<MiscFiles>", StringComparison.Ordinal))
				// ignore projects not associated with a physical *.csproj or *.vbproj file
				return;

			// True creates the config file when it is missing, so there is always a file to write
			// into.
			string configFilePath = OpenAccess.Common.UI.Utils.GetConfigFilePath(project, true); // always make sure the config file exists
			XmlDocument configDocument = OpenAccess.Common.UI.Utils.LoadConfigFile(project, configFilePath);

			if (null != configDocument)
			{
				XmlNode connStringsNode = OpenAccess.Common.UI.Utils.FindOrCreateXmlElement(configDocument, xpathConnectionStrings, false);

				// A missing connectionStrings section is treated as a corrupt config file.
				if (null == connStringsNode)
					throw new XmlException(Telerik.OpenAccess.Common.UI.Properties.Resources.ConnectionManager_CorruptConfig);

				// remove all existing entries from the config file
				XmlNodeList modelConnectionNodes = configDocument.SelectNodes(xpathConnectionStringsAddModelConnection);

				// Every add entry is removed, including any the cache never parsed. The cache is
				// the only source for what is written back.
				foreach (XmlNode nodeEntry in modelConnectionNodes)
				{
					XmlNode nodePrevSibling = nodeEntry.PreviousSibling;
					XmlNode nodeNextSibling = nodeEntry.NextSibling;

					nodeEntry.ParentNode.RemoveChild(nodeEntry);

					// cleanup whitespace
					if ((null != nodePrevSibling) && (XmlNodeType.Whitespace == nodePrevSibling.NodeType))
						nodePrevSibling.ParentNode.RemoveChild(nodePrevSibling);

					if ((null != nodeNextSibling) && (XmlNodeType.Whitespace == nodeNextSibling.NodeType))
						nodeNextSibling.ParentNode.RemoveChild(nodeNextSibling);
				}

                // fill the config file with the connections stored in our helper
#pragma warning disable 219
                Dictionary<string, ConnectionString> connectionStrings = null;
#pragma warning restore 219
                // Callers put an entry for this project into the cache before calling;
                // AddConnectionString and UpdateEntityContainerName both ensure it.
                connStringsByProject.TryGetValue(project, out connectionStrings);

                bool dirty = false;

				foreach (var cs in connectionStrings)
				{
                    CreateConnectionStringElement(connStringsNode, cs.Key, cs.Value.Text, cs.Value.DesignTimeProviderInvariantName);
					dirty = true;
				}


				// save the DOM to disk
				if (dirty)
				{
                    try
                    {
                        OpenAccess.Common.UI.Utils.UpdateConfigFile(configDocument, configFilePath);
                    }
                    catch(Exception)
                    {
                        throw;
                    }
				}
			}
		}

		/// <summary>
		/// Disposes this connection manager by releasing the connection strings hash.
		/// </summary>
		/// <param name="disposing">True if called from the Dispose() method, false if called from the destructor</param>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				// After disposal the cache is null, and methods that read it fail.
				this.connStringsByProject = null;
			}
		}

		#endregion //Private Methods
		#region Other Methods

		/// <summary>
		/// Updates a config XmlDocument with a connection string element wrapper.
		/// </summary>
		/// <param name="parentNode">The parent node we are adding this element to</param>
		/// <param name="name">Name of container.</param>
		/// <param name="value">Connection string to wrap.</param>
		/// <param name="providerName">Provider name to use.</param>
        public static void CreateConnectionStringElement(XmlNode parentNode, string name, string value, string providerName)
		{
            // The new element is appended at the end of the parent, with attributes in name,
            // connectionString, providerName order.
            XmlElement connectionStringNode = parentNode.OwnerDocument.CreateElement("add");
            connectionStringNode.SetAttribute(xmlAttrNameContainerName, name);
            connectionStringNode.SetAttribute(xmlAttrNameConnectionString, value);
            connectionStringNode.SetAttribute(xmlAttrNameProviderName, providerName);
            parentNode.AppendChild(connectionStringNode);
		}


		#endregion //Public Methods
		#region Private Members

		private Dictionary<Project, Dictionary<string, ConnectionString>> connStringsByProject;

		#endregion //Private Members
	}
}
