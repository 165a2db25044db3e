/*
 * Shared state for one migration, passed to every update item. ProjectItem's constructor sets
 * UpdatedProject. The other members are created on first read and then reused, so all items see
 * the same metamodel, settings, namespace manager and logger.
 */
using System.Xml;

using Telerik.Data.Dsl;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Tools.MappingMigration.Framework;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
	internal class UpdateContext
	{
		public const string LogFileName = "Log_OpenAccessUpdate.xml";

		private XmlNamespaceManager manager;
		private ProjectItem updatedProject;
		private MetadataContainer metaModel;
		private ModelSettings modelSettings;
		private UpgradeModelLoggerService loggerService;

		internal ProjectItem UpdatedProject
		{
			get { return updatedProject; }
			set { updatedProject = value; }
		}

		internal ModelSettings ModelSettings
		{
			get
			{
				// The first read also loads MetaModel, which needs UpdatedProject with an assembly
				// path and a connection id.
				if (modelSettings == null)
				{
					modelSettings = Utils.GetDefaultModelSettings(MetaModel);
				}
				return modelSettings;
			}
		}

		internal MetadataContainer MetaModel
		{
			get
			{
				if (metaModel == null)
				{
					metaModel = this.UpdatedProject.GetMetaData();
				}
				return metaModel;
			}
		}

		public System.Xml.XmlNamespaceManager ConfigFileManager
		{
			get
			{
				if (manager == null)
				{
					manager = Utils.CreateXmlNamespaceManager(UpdatedProject.ProjectFile);
				}

				return manager;
			}
		}

		public UpgradeModelLoggerService LoggerService
		{
			get
			{
				if (loggerService == null)
				{
					loggerService = new UpgradeModelLoggerService();
				}

				return loggerService;
			}
		}
	}
}
