/*
 * Base for migrating one Visual Studio project, working on an XmlDocument of its project file
 * alongside the DTE Project. The constructor registers the item as the context's updated project
 * and reads the output assembly path and the OpenAccess_ConnectionId user property; the metadata,
 * model settings and namespace manager used later are derived lazily from these. GetItemsForUpdate
 * collects app.config and object scope provider children and fills model settings from app.config.
 * Update updates references, swaps the old enhancer setup for an OpenAccess.targets import, runs
 * the base update, copies references back from disk and saves the XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using EnvDTE;
using EnvDTE80;

using Telerik.Data.Dsl;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Tools.MappingMigration.Framework;
using Telerik.VS.Data.Design.CommonHelpers;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
	internal abstract class ProjectItem : UpdateItem
	{
		/// <summary>
		/// The translate call lowercases the letters of "APCONFIG", so Include values such as
		/// App.Config or APP.CONFIG match; only the first such item is used.
		/// </summary>
		const string appConfigItemXPath = "//descendant::msbuild:ItemGroup/msbuild:*[translate(@Include,'APCONFIG','apconfig') = 'app.config' or translate(@Include,'APCONFIG','apconfig') = 'app.config']";
		public const string xPathGetProjectExtensions = "//descendant::msbuild:ProjectExtensions/msbuild:VisualStudio/msbuild:UserProperties[@OpenAccess_UpdateDatabase]";
		/// <summary>
		/// Exec tasks inside targets whose Command contains venhance.exe; the test is
		/// case-sensitive.
		/// </summary>
		const string xPathCustomEnhancerTargets = "//descendant::msbuild:Target/msbuild:Exec[@Command[contains(.,'venhance.exe')]]";
		const string xPathGetConnectionID = "//descendant::msbuild:ProjectExtensions/msbuild:VisualStudio/msbuild:UserProperties[@OpenAccess_ConnectionId]";

		#region Fields

		/// <summary>
		/// Loaded from the project file on the first read of ProjectFile, which the constructor
		/// triggers through GetConnectionID. Members below use the field directly on that basis.
		/// </summary>
		protected XmlDocument projectFile;
		protected Project project;
		protected string projectDirectory;

		private string projectLanguage;
		private string projectNamespace;
		protected string assemblyPath;
		protected string connectionID;

		#endregion

		#region Constructors

		public ProjectItem(UpdateContext context, Project project)
			: base(context, project != null ? project.FullName : String.Empty)
		{
			if (project == null)
				throw new ArgumentNullException("project");

			this.project = project;
			// Must come before GetConnectionID, which uses ConfigFileManager, and that builds its
			// namespace manager from UpdatedProject.ProjectFile.
			this.UpdateContext.UpdatedProject = this;

			assemblyPath = GetAssemblyPath();
			connectionID = GetConnectionID();
		}

		internal void SubscribeAssemblyResolver()
		{
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
		}

		internal void UnSubscribeAssemblyResolver()
		{
			// Removal works with a new delegate because delegates to the same method on the same
			// instance compare equal.
			AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
		}

		public System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			System.Reflection.Assembly newAsm = null;
			try
			{
				string path = Path.GetDirectoryName(assemblyPath);
				System.Reflection.AssemblyName asmName = new System.Reflection.AssemblyName(args.Name);
				string shortAsmName = asmName.Name;
				string assemblyFilePath = Path.Combine(path, shortAsmName);
				assemblyFilePath += ".dll";
				newAsm = System.Reflection.Assembly.LoadFrom(assemblyFilePath);
			}
			catch
			{
				return null;
			}
			return newAsm;
		}
		#endregion

		#region Properties
		public Project Project
		{
			get { return project; }
		}

		/// <summary>
		/// Cached; an empty result is fetched again on the next read.
		/// </summary>
		public string ProjectLanguage
		{
			get
			{
				if (String.IsNullOrEmpty(projectLanguage))
				{
					projectLanguage = DteHelper2.GetProjectLanguage(project);
				}
				return projectLanguage;
			}
		}

		internal string ProjectDirectory
		{
			get
			{
				if (String.IsNullOrEmpty(projectDirectory))
				{
					// Everything before the last directory separator. A path with none makes
					// LastIndexOf return -1, and Substring then throws.
					projectDirectory = FullPath.Substring(0, FullPath.LastIndexOf(Path.DirectorySeparatorChar));
				}
				return projectDirectory;
			}
		}
		public XmlDocument ProjectFile
		{
			get
			{
				if (projectFile == null)
				{
					projectFile = new XmlDocument();
					projectFile.Load(project.FullName);
				}
				return projectFile;
			}
		}

		public string ProjectNamespace
		{
			get
			{
				if (String.IsNullOrEmpty(projectNamespace))
				{
					projectNamespace = Common.UI.Utils.GetProjectNamespace(project);
				}
				return projectNamespace;
			}
		}

		#endregion Properties

		protected override IList<UpdateItem> GetItemsForUpdate()
		{
			List<UpdateItem> items = new List<UpdateItem>();

			XmlNode appConfigNode = projectFile.SelectSingleNode(appConfigItemXPath, UpdateContext.ConfigFileManager);

			if (appConfigNode != null)
			{
                string relativePath = appConfigNode.Attributes["Include"].Value;
                string appConfigPath = GetFullPath(relativePath);

				AppConfigItem appConfigItem = new AppConfigItem(UpdateContext, appConfigPath);
				items.Add(appConfigItem);
				// Fills model settings and the model name from app.config. This must run before
				// GetObjectScopeProviderItem, which reads the connection name it sets.
				SetModelSettingsFromAppConfig(appConfigPath);
			}

			ObjectScopeProviderItem osProviderItem = GetObjectScopeProviderItem();
			if (osProviderItem != null)
			{
				items.Add(osProviderItem);
			}		

			SetUpdateItems(items);

			return items;
		}

		/// <summary>
		/// References and targets are edited before the child updates. References are then copied
		/// back from the file on disk before the final save.
		/// </summary>
		public override void Update()
		{
			this.UpdateContext.LoggerService.LogProperty("Project", this.Project.Name);
			this.UpdateContext.LoggerService.LogProperty("Time", DateTime.Now.ToShortTimeString());

			Utils.UpdateAssemblyReferences(Project);

			ReplaceOldEnhancerTargetsWithOpenAccessTargets();

			base.Update();
			SynchronizeProjectReferences();

			projectFile.Save(FullPath);
		}

		protected void ReplaceOldEnhancerTargetsWithOpenAccessTargets()
		{
			CheckForCustomEnhancerTargets();
			XmlNode customProjectTargetsNode = projectFile.SelectSingleNode(xPathGetProjectExtensions, UpdateContext.ConfigFileManager);
			if (customProjectTargetsNode != null)
			{
				// When the UserProperties element is the only child of VisualStudio, and that is
				// the only child of ProjectExtensions, the whole ProjectExtensions element is
				// removed rather than left empty.
				if (IsOpenAccessOnlyProjectExtension(customProjectTargetsNode))
				{
					customProjectTargetsNode = customProjectTargetsNode.ParentNode.ParentNode;
				}
				customProjectTargetsNode.ParentNode.RemoveChild(customProjectTargetsNode);
				LogEvent(EventType.Info, FullPath, @"Removing project extensions from ""Enable Project Wizard""");
			}

			// The Condition lets the project still load when OpenAccess.targets is absent from the
			// MSBuild extensions folder.
			XmlNode importItemTargetFile = projectFile.CreateElement("Import", projectFile.DocumentElement.NamespaceURI);

			XmlAttribute conditionAttribute = projectFile.CreateAttribute("Condition");
			conditionAttribute.Value = @"Exists('$(MSBuildExtensionsPath)\OpenAccess.targets')";

			XmlAttribute importAttribute = projectFile.CreateAttribute("Project");
			importAttribute.Value = @"$(MSBuildExtensionsPath)\OpenAccess.targets";

			importItemTargetFile.Attributes.Append(conditionAttribute);
			importItemTargetFile.Attributes.Append(importAttribute);

			projectFile.DocumentElement.AppendChild(importItemTargetFile);
			LogEvent(EventType.Info, FullPath, @"Importing OpenAccess.targets file");
		}

		/// <summary>
		/// Reports each venhance.exe target as a manual action and leaves it in the project file.
		/// </summary>
		protected void CheckForCustomEnhancerTargets()
		{
			XmlNodeList enhancerNodes = projectFile.SelectNodes(xPathCustomEnhancerTargets, UpdateContext.ConfigFileManager);
			if (enhancerNodes.Count > 0)
			{
				string targetName;
				string message;
				foreach (XmlNode enhancerNode in enhancerNodes)
				{
					targetName = enhancerNode.ParentNode.Attributes["Name"].Value;
					message = string.Format(@"The MsBuild Target ""{0}"" calls the ""venhance.exe"" tool which is obsolete in this version of Telerik OpenAccess ORM." +
						"\r\nPlease call \"enhancer.exe\" in order to correctly enhance your .rlinq projects. " +
						"\r\nRead more about OpenAccess and MsBuild integration in the documentation of Telerik OpenAccess ORM.", targetName);
					this.UpdateContext.LoggerService.LogManualAction(message);
				}
			}
		}

		/// <summary>
		/// Replaces the in-memory references with those in the project file on disk. References
		/// from every matching ItemGroup on disk go into the ItemGroup holding the first in-memory
		/// reference. RemoveAll also clears that group's attributes and any other children, and at
		/// least one Reference element must exist in the in-memory document.
		/// </summary>
		protected void SynchronizeProjectReferences()
		{
			string xpathGetReferenceNodes = @"msbuild:Project/msbuild:ItemGroup/msbuild:Reference";
			XmlDocument documentCopy = new XmlDocument();
			documentCopy.Load(FullPath);

			XmlNodeList backupList = documentCopy.SelectNodes(xpathGetReferenceNodes, UpdateContext.ConfigFileManager);

			XmlNode currentReferenceNode = projectFile.SelectSingleNode(xpathGetReferenceNodes, UpdateContext.ConfigFileManager);
			XmlNode parentNode = currentReferenceNode.ParentNode;
			parentNode.RemoveAll();

			foreach (XmlNode node in backupList)
			{
				// Nodes from documentCopy cannot be appended to projectFile directly, so each one
				// goes through Utils.CloneXmlNode with projectFile as the target.
				XmlNode currentNode = Utils.CloneXmlNode(node, projectFile);
				parentNode.AppendChild(currentNode);
			}
		}

		/// <summary>
		/// Appends one line per child that removes or adds a project item; other child types get no
		/// line here.
		/// </summary>
		protected override string GetDescription()
		{
			string metadataAssemblyVersion = typeof(MetadataContainer).Assembly.GetName().Version.ToString();
			string text = String.Format("\n\n- The custom project properties inserted by the Telerik Data Access Enable Project Wizard, will be removed.\n" +
				"\n- The references to all Telerik Data Access assemblies will be updated to version {0}. \n\n",
				metadataAssemblyVersion);

			StringBuilder description = new StringBuilder(base.GetDescription());
			description.Append(text);

			foreach (var item in ChildItems)
			{
				if (item is OpenAccessClassItem || item is ReversemappingConfigItem)
				{
					text = String.Format("- The {0} project item will be removed from the {1} project.\n\n", item.FileName, project.Name);
					description.Append(text);
				}
				else if (item is RlinqItem)
				{
					text = string.Format("- The {0} project item will be added to the {1} project.\n\n", item.FileName, project.Name);
					description.Append(text);
				}
			}
			return description.ToString();
		}

		private void SetModelSettingsFromAppConfig(string fullPath)
		{
			XmlDocument document = new XmlDocument();
			document.Load(fullPath);

			// The backend configuration that the first connection names, as the AppConfigItem migrates it.
			XmlNode node = document.SelectSingleNode(AppConfigItem.namedBackendNodeXPath, UpdateContext.ConfigFileManager) ?? document.SelectSingleNode("//oa:openaccess/oa:backendconfigurations/oa:backendconfiguration", UpdateContext.ConfigFileManager);

            if (node != null)
			{
                // Without a backend attribute, mssql is assumed, and the provider name is derived
                // from that backend.
                string backend = node.Attributes["backend"] == null ? "mssql" : node.Attributes["backend"].Value;
				UpdateContext.ModelSettings.BackendConfigurationSettings.BackendConfiguration.Backend = backend;
				UpdateContext.ModelSettings.BackendConfigurationSettings.BackendConfiguration.ProviderName = Telerik.VS.Data.Design.ConnectionManager.GetProviderNameForBackend(backend, String.Empty);
			}

			XmlNode connectionNode = document.SelectSingleNode("//oa:openaccess/oa:connections/oa:connection", UpdateContext.ConfigFileManager);
			if (connectionNode != null)
			{
				string connectionPropertyName = connectionNode.Attributes["id"] == null ? String.Empty : connectionNode.Attributes["id"].Value;
				UpdateContext.ModelSettings.AppConfigConnectionPropertyName = connectionPropertyName;
				// The first connection's id becomes both the connection property name and the
				// model name. For example, id Sales names the model Sales, and in a reverse-mapped
				// project it also names the Sales.rlinq file. No id gives EntitiesModel.
				UpdateContext.MetaModel.Name = String.IsNullOrEmpty(connectionPropertyName) ? "EntitiesModel" : connectionPropertyName;

				XmlNode connectionStringNode = connectionNode.SelectSingleNode("child::oa:connectionString", UpdateContext.ConfigFileManager);
				string connectionString = String.Empty;
				if (connectionStringNode != null)
				{
					connectionString = connectionStringNode.InnerText;
				}

				UpdateContext.ModelSettings.AppConfigConnectionString = connectionString;
			}
		}

		private ObjectScopeProviderItem GetObjectScopeProviderItem()
		{
			string fullNameOfClass = null;
			EnvDTE.ProjectItem osProjectItem = Utils.GetObjectScopeProviderProjectItem(this.project, out fullNameOfClass);

			if (osProjectItem != null)
			{
				string contextName = UpdateContext.ModelSettings.ModelContextName;
				string rootNamespace = UpdateContext.MetaModel.DefaultNamespace;

				if (String.IsNullOrEmpty(rootNamespace))
				{
					rootNamespace = Common.UI.Utils.GetProjectNamespace(project);
				}

				// With default namespace Shop.Data and context name EntitiesModel this gives
				// Shop.Data.EntitiesModel, which ObjectScopeProviderItem may shorten for VB.
				string fullContextName = rootNamespace + '.' + contextName;

				string osFullPath = osProjectItem.get_FileNames(0);
				string connectionPropertyName = UpdateContext.ModelSettings.AppConfigConnectionPropertyName;

				return new ObjectScopeProviderItem(fullNameOfClass, osFullPath,  connectionPropertyName, fullContextName, this.UpdateContext);
			}

			return null;
		}

		/// <summary>
		/// True when the node's parent has one child and the grandparent has one child, so the
		/// OpenAccess properties are all the project extensions hold. Null input gives false.
		/// </summary>
		protected bool IsOpenAccessOnlyProjectExtension(XmlNode enhancedNode)
		{
			if (enhancedNode == null)
			{
				return false;
			}

			XmlNode node = enhancedNode.ParentNode;

			if (node.ChildNodes.Count == 1)
			{
				node = node.ParentNode;
				return node.ChildNodes.Count == 1;
			}

			return false;
		}

		protected string GetFullPath(string relativePath)
		{
			return Path.Combine(this.ProjectDirectory, relativePath);
		}
		#region MetaModel

		/// <summary>
		/// Maps .csproj to .cs and .vbproj to .vb with a case-sensitive comparison; any other
		/// extension throws.
		/// </summary>
		public string GetClassFileExtension()
		{
			string extension = Path.GetExtension(project.FullName);
			if (extension == ".csproj")
			{
				return ".cs";
			}
			else if (extension == ".vbproj")
			{
				return ".vb";
			}
			else
			{
				throw new InvalidOperationException("Invalid project type");
			}
		}

		/// <summary>
		/// Needs the output assembly path and a connection id. The id is null when the project has
		/// no OpenAccess_ConnectionId property, and then this throws. Connection id Sales names the
		/// container SalesEntitiesModel until app.config settings rename it.
		/// </summary>
		internal MetadataContainer GetMetaData()
		{
			if (assemblyPath == null)
			{
				throw new ArgumentNullException("AssemblyPath");
			}

			if (String.IsNullOrEmpty(connectionID))
			{
				throw new ArgumentNullException("ConnectionId");
			}

			Database database = Utils.GetDatabaseInstance(assemblyPath, connectionID);
			MetadataContainer container = database.MetaData;
			container.Name = connectionID + "EntitiesModel";

			return database.MetaData;
		}

		private string GetConnectionID()
		{
			XmlNode connectionIdNode = this.ProjectFile.SelectSingleNode(xPathGetConnectionID, UpdateContext.ConfigFileManager);
			if (connectionIdNode != null)
			{
				return connectionIdNode.Attributes["OpenAccess_ConnectionId"].Value;
			}
			return null;
		}

		private string GetAssemblyPath()
		{
			return VisualStudioHelper.Instance.GetProjectOutputFilePath(this.Project);
		}

		#endregion
	}
}
