/*
 * Creates the .rlinq model file from the shared metadata and registers it in the project. The
 * constructor captures the context's metamodel, model settings and the same XmlDocument that
 * ProjectItem edits, so the ItemGroup added in Update is written when the project item saves that
 * document. Update builds a DomainModel in a store transaction, saves it to FullPath, then adds an
 * OpenAccessDeploy entry.
 */
using System;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

using Telerik.Data.Dsl;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Tools.MappingMigration;
using ModelSettings = Telerik.Data.Dsl.ModelSettings;
using DomainModel = Telerik.Data.Dsl.DomainModel;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
	internal class RlinqItem : UpdateItem
	{
		private MetadataContainer container;
		private Store store;
		private ModelSettings modelSettings;

		public XmlDocument projectFile;
		public RlinqItem(UpdateContext context, string fullPath)
			: base(context, fullPath)
		{
			// Reading MetaModel here loads the metadata if no earlier item has.
			this.container = context.MetaModel;
			this.store = Utils.CreateStore();
			this.projectFile = context.UpdatedProject.ProjectFile;
			this.modelSettings = context.ModelSettings;
		}

		public override void Update()
		{
			DomainModel domainModel = null;
			try
			{
				// The model is built inside one store transaction, which is committed before saving.
				using (Transaction transaction = store.TransactionManager.BeginTransaction())
				{
					domainModel = new DomainModel(store);
					domainModel.OpenAccessMetadata = container;
					domainModel.Settings = modelSettings;
					domainModel.Name = container.Name;

					string rootNamespace = container.DefaultNamespace;
					if (String.IsNullOrEmpty(rootNamespace))
					{
						rootNamespace = Telerik.VS.Data.Design.CommonHelpers.DteHelper2.GetProjectNamespace(this.UpdateContext.UpdatedProject.Project);
					}
					domainModel.Namespace = rootNamespace;
					// Associations are refreshed on the container before its types are imported
					// into the domain model.
					MetadataWorker.UpdateAssociationsCollection(container);
					domainModel.Bridge.ImportPersistentTypesToDomainModel(container);
					domainModel.EnsureDomainContext();
					domainModel.UpdateDomainContext();
					transaction.Commit();
					EntityDiagramsSerializationHelper.Instance.SaveModel(domainModel, FullPath);
				}

				LogEvent(EventType.Info, FullPath, "Creating rlinq model");
			}
			catch (Exception ex)
			{
				LogEvent(EventType.Error, FullPath, ex.Message);
			}
			XmlNode rlinqItemGroup = projectFile.CreateElement("ItemGroup", projectFile.DocumentElement.NamespaceURI);

			XmlNode openAccessDeployNode = projectFile.CreateElement("OpenAccessDeploy", projectFile.DocumentElement.NamespaceURI);

			XmlAttribute includeAttribute = projectFile.CreateAttribute("Include");
			// The Include is only the file name, relative to the project folder, which is where
			// the reverse-mapped project places the file.
			includeAttribute.Value = FileName;
			openAccessDeployNode.Attributes.Append(includeAttribute);

			XmlNode generatorNode = projectFile.CreateElement("Generator", projectFile.DocumentElement.NamespaceURI);
			generatorNode.InnerText = "MetaModelCodeGenerator";

			openAccessDeployNode.AppendChild(generatorNode);
			rlinqItemGroup.AppendChild(openAccessDeployNode);
			projectFile.DocumentElement.AppendChild(rlinqItemGroup);

			// The item logs twice: once through the logger with a Project source, and once through
			// LogEvent.
			this.UpdateContext.LoggerService.LogEvent(EventType.Info, SourceType.Project, this.FullPath, String.Format("Added the {0} file to the project.", System.IO.Path.GetFileName(this.FullPath)));
			
			LogEvent(EventType.Info, FullPath, "Adding .rlinq model to project");
		}

		protected override string GetDescription()
		{
			StringBuilder description = new StringBuilder(base.GetDescription());
			string text = "The {0} file will be created and added to the {1} project.\n";
			description.AppendFormat(text, FileName, UpdateContext.UpdatedProject.FileName);

			return description.ToString();
		}
	}
}
