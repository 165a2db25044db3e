using System;
using System.Collections.Generic;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Design.Core;
using Telerik.OpenAccess.Sdk.Design.Wizards.ConnectionSettingsDialog;
using Telerik.VS.Data.Design;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
	/// <summary>
	/// Everything the enable-project wizard and the expert form collect about a project and its
	/// database connection, and what the project enabler then writes: references, config file,
	/// connection, backend configuration and helper classes.
	/// </summary>
	public class Parameters
	{
		/// <summary>
		/// The connection name used when the database gives none.
		/// </summary>
		public const string DefaultModelName = "EntitiesModel";

		public Parameters(string name)
			: this(name, null)
		{
		}

		public Parameters(string name, string projectDir)
		{
			this.Name = name;
			this.ProjectDir = projectDir;
		}

		public string Name { get; private set; }
		public string ProjectDir { get; private set; }
		public Project Project { get; set; }
		public IServiceProvider ServiceProvider { get; set; }
		public VisualStudioProjectSystem VSApplicationType { get; set; }

		#region project kind
		public bool IsVs2005 { get; set; }
		public bool IsProjectEnabled { get; set; }
		public bool IsClassLibrary { get; set; }
		public bool IsWebProject { get; set; }
		public bool IsWebservice { get; set; }
		public bool IsWebsite { get; set; }
		public bool UsesWebservices { get; set; }

		/// <summary>
		/// Web service hosts are looked for in every project kind.
		/// </summary>
		public bool SupportsWebservices
		{
			get { return true; }
		}
		#endregion

		#region backend
		public string[] BackendStrings
		{
			get { return AddinDefs.BackendStrings; }
		}

		public string[] BackendKinds
		{
			get { return AddinDefs.BackendKinds; }
		}

		/// <summary>
		/// Position of the chosen backend in BackendStrings and BackendKinds.
		/// </summary>
		public int BackendIndex { get; set; }

		public string BackendString
		{
			get { return BackendStrings[BackendIndex]; }
		}

		public string BackendKind
		{
			get { return BackendKinds[BackendIndex]; }
		}

		public string Driver { get; set; }
		public string BackendConfiguration { get; set; }
		#endregion

		#region connection
		public string ConnectionName { get; set; }
		public string InitialConnectionName { get; set; }
		public string LogicalServerName { get; set; } = "";
		public string ServerName { get; set; }
		public string Basename { get; set; }
		public string PhysicalBasename { get; set; }
		public string Dictname { get; set; }
		public string PhysicalDictname { get; set; }
		public string DictPath { get; set; }
		public string DatabasePath { get; set; }
		public string InitialCatalog { get; set; }
		public string User { get; set; }
		public string Password { get; set; }
		public bool IntegratedSecurity { get; set; }
		public string ConnectionParams { get; set; }
		public bool UseConnectionString { get; set; }
		public string InitialConnectionString { get; set; }
		public string AppConfigConnectionString { get; set; }
		public string AppConfigConnectionPropertyName { get; set; }
		public string DesignTimeConnectionString { get; set; }
		public string DesignTimeProviderInvariantName { get; set; }
		public string RuntimeProviderInvariantName { get; set; }
		public Guid RuntimeProviderGuid { get; set; }
		public string ConnectionStringBackendKind { get; set; }
		public List<ComboBoxProjectConnectionItem> ConnectionStringItems { get; set; }
		public bool SaveToWebConfig { get; set; }

		/// <summary>
		/// The server name a new connection starts with.
		/// </summary>
		public void SetServerName2NewDefault(string serverName)
		{
			this.ServerName = serverName;
		}

		/// <summary>
		/// Takes the provider and connection string of a data connection: the design-time ones as
		/// given, the run-time ones translated by the host's converter for the project.
		/// </summary>
		public void SetInvariantNamesAndConnectionStrings(Project project, string designTimeProviderName, string designTimeConnectionString, string connectionString, bool isDesignTime)
		{
			SetInvariantNamesAndConnectionStrings(designTimeProviderName,
				ConnectionManager.TranslateInvariantName(designTimeProviderName, connectionString, isDesignTime),
				designTimeConnectionString,
				ConnectionManager.TranslateConnectionString(project, designTimeProviderName, connectionString, isDesignTime));
		}

		public void SetInvariantNamesAndConnectionStrings(string designTimeProviderName, string runtimeProviderName, string designTimeConnectionString, string connectionString)
		{
			this.DesignTimeProviderInvariantName = designTimeProviderName;
			this.RuntimeProviderInvariantName = runtimeProviderName;
			this.DesignTimeConnectionString = designTimeConnectionString;
			this.AppConfigConnectionString = connectionString;
		}
		#endregion

		#region what to generate
		/// <summary>
		/// The config file the enabler adds or updates: the one the project names, else the one its
		/// template makes, Web.config for a web project and App.config for any other.
		/// </summary>
		public string ConfigName
		{
			get { return this.configName ?? (this.IsWebProject ? "Web.config" : "App.config"); }
			set { this.configName = value; }
		}
		private string configName;

		public bool AddConfigFile { get; set; } = true;
		public bool GenerateConfigfile { get; set; }
		public bool UseEnhancer { get; set; }
		public int EnhancementOutputLevel { get; set; }
		public bool UpdateDB { get; set; }
		public bool GenerateOCP { get; set; }
		public bool UseContainer { get; set; }
		public bool GenerateProxy { get; set; }
		public string ProxyClassName { get; set; }
		public bool GenerateWebservice { get; set; }
		public string ProjectItemExtension { get; set; }
		#endregion
	}
}
