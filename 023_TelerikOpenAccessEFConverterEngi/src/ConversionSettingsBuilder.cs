/*
 * Fills a ConversionSettings object from an Entity Framework project. It loads a temporary copy of
 * the project's output assembly and reads the model's embedded csdl, ssdl and msl resources into a
 * MetadataWorkspace and a CSMappingCatalog. From those it derives the provider connection string,
 * the provider name, both connection string names, the initial catalog and the project language.
 * BuildConversionSettings runs these steps in a fixed order because later steps read what earlier
 * ones stored: the workspace gates both connection string steps, and the connection string gates
 * the initial catalog. The config file and project file paths are kept in fields so the private
 * steps can read them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping;
using Telerik.OpenAccess.EFConverter.Engine.Engine;

namespace Telerik.OpenAccess.EFConverter.Engine
{
	public class ConversionSettingsBuilder : ConversionSettingsBuilderBase<ConversionSettings>
	{
		private const string EmbededResourceFormat = "res://*/{0}";
		/// <summary>
		/// For an entity container named NorthwindEntities this yields "NorthwindEntities_Telerik
		/// Data Access"; the bare container name is kept separately as
		/// OriginalConnectionStringName.
		/// </summary>
		private const string DefaultConnectionStringFormat = "{0}_Telerik Data Access";

        private string configFile;
        private string projectFileFullName;

		public ConversionSettingsBuilder()
		{
			this.ConversionSettings = new ConversionSettings();
		}

        /// <summary>
        /// Namespace is set first and language last, so an empty language throws only after the
        /// assembly has been loaded and the other settings have been filled.
        /// </summary>
        public void BuildConversionSettings(string namespaceName, string projectOutputFile, string projectFileFullName, string fileForConversion, string configFile, string projectLanguage)
		{
            this.configFile = configFile;
            this.projectFileFullName = projectFileFullName;
			BuildNamespace(namespaceName);
            BuildSourceModel(projectOutputFile, fileForConversion);
			BuildConnectionString();
            BuildConnectionStringName();
			BuildInitialCatalog();
            BuildProjectLanguage(projectLanguage);
		}

        private void BuildSourceModel(string projectOutputFile, string edmxFileForConversion)
        {
            if (string.IsNullOrEmpty(edmxFileForConversion))
            {
                throw new ArgumentNullException("edmxFileForConversion", "Value cannot be null or empty.");
            }
            if (File.Exists(edmxFileForConversion) == false)
            {
                throw new Telerik.OpenAccess.Converters.Common.ConversionException(string.Format("Cannot find '{0}'.", edmxFileForConversion));
            }
            DoCreateTempDal(projectOutputFile);
            // CreateTempDal should have written the copy named by TempAssemblyFullName; without
            // that file nothing can be loaded, so conversion stops here.
            if (File.Exists(TempAssemblyFullName) == false)
            {
                throw new Telerik.OpenAccess.Converters.Common.ConversionException(string.Format("Cannot create a temporary copy of '{0}'.", projectOutputFile));
            }
            Assembly projectAssembly = Assembly.LoadFile(TempAssemblyFullName);
            string fileName = Path.GetFileName(edmxFileForConversion);
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(edmxFileForConversion);
            string relativeSsdlPath = PathHelper.GetRelativePath(projectFileFullName, edmxFileForConversion);
            string ssdlResourceName = fileNameWithoutExtension + ".ssdl";
            string csdlResourceName = fileNameWithoutExtension + ".csdl";
            string mslResourceName = fileNameWithoutExtension + ".msl";
            // Resource names follow the edmx location relative to the project. Example:
            // Models\Db.edmx becomes Models.Db.edmx, so the resources are Models.Db.ssdl,
            // Models.Db.csdl and Models.Db.msl; an edmx beside the project file keeps Db.ssdl,
            // Db.csdl and Db.msl.
            if (relativeSsdlPath != fileName)
            {
                relativeSsdlPath = relativeSsdlPath.Replace("\\", ".");
                ssdlResourceName = relativeSsdlPath.Replace(fileName, ssdlResourceName);
                csdlResourceName = relativeSsdlPath.Replace(fileName, csdlResourceName);
                mslResourceName = relativeSsdlPath.Replace(fileName, mslResourceName);
            }

            // The msl resource is parsed here into the catalog and is also passed to the workspace
            // below. If the resource is missing, GetManifestResourceStream returns null and
            // XmlReader.Create throws.
            CSMappingCatalog csMappingCatalog = new CSMappingCatalog(XDocument.Load(XmlReader.Create(projectAssembly.GetManifestResourceStream(mslResourceName))));
            this.ConversionSettings.CSMappingCatalog = csMappingCatalog;

            string csdlPath = string.Format(EmbededResourceFormat, csdlResourceName);
            string ssdlPath = string.Format(EmbededResourceFormat, ssdlResourceName);
            string csPath = string.Format(EmbededResourceFormat, mslResourceName);
            BuildMetadataWorkspace(ssdlPath, csdlPath, csPath, projectAssembly);
        }

        private void BuildMetadataWorkspace(string ssdlPath, string csdlPath, string csPath, Assembly projectAssembly)
        {
            System.Data.Metadata.Edm.MetadataWorkspace workspace = null;
            // If the three-part load fails with a MappingException, the workspace is rebuilt from
            // ssdl and csdl alone; a failure in that second attempt is not caught.
            try
            {
                workspace = new System.Data.Metadata.Edm.MetadataWorkspace(new string[] { ssdlPath, csdlPath, csPath }, new Assembly[] { projectAssembly });
            }
            catch (System.Data.MappingException)
            {
                // Try without msl file
                workspace = new System.Data.Metadata.Edm.MetadataWorkspace(new string[] { ssdlPath, csdlPath }, new Assembly[] { projectAssembly });
            }
            this.ConversionSettings.MetadataWorkspace = workspace;            
        }

		private void BuildConnectionString()
		{
			// Without a config file ConnectionString stays unset, which in turn makes
			// BuildInitialCatalog skip.
			if(this.ConversionSettings.MetadataWorkspace == null || string.IsNullOrEmpty(this.configFile) == true)
			{
				return;
			}
			if(File.Exists(this.configFile) == false)
			{
                throw new ArgumentException(string.Format("Cannot find configuration file '{0}'.", this.configFile), "configFile");
			}

			// The entity connection string is looked up under the csdl entity container name, then
			// split so that the inner store connection string and the provider name are stored
			// separately.
			string connectionString = UpdateConfigFileService.ConnectionStringByName(this.configFile, EFMetadataService.Instance.TryGetCsdlEntityContainerName(this.ConversionSettings.MetadataWorkspace));
 
			System.Data.EntityClient.EntityConnectionStringBuilder entityConnectionStringBuilder = new System.Data.EntityClient.EntityConnectionStringBuilder(connectionString);
			this.ConversionSettings.ConnectionString = entityConnectionStringBuilder.ProviderConnectionString;
			this.ConversionSettings.Provider = entityConnectionStringBuilder.Provider;
		}

		private void BuildConnectionStringName()
		{
			if(this.ConversionSettings.MetadataWorkspace == null)
			{
				return;
			}
			string entityContainerName = EFMetadataService.Instance.TryGetCsdlEntityContainerName(this.ConversionSettings.MetadataWorkspace);
			this.ConversionSettings.ConnectionStringName = string.Format(DefaultConnectionStringFormat, entityContainerName);
            this.ConversionSettings.OriginalConnectionStringName = entityContainerName;
		}

		private void BuildInitialCatalog()
		{
			if(string.IsNullOrEmpty(this.ConversionSettings.ConnectionString) == true)
			{
				return;
			}
			// SqlConnectionStringBuilder accepts only SQL Server keywords, so a provider string
			// with keywords it does not know throws ArgumentException here.
			System.Data.SqlClient.SqlConnectionStringBuilder sqlConnectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(this.ConversionSettings.ConnectionString);
			this.ConversionSettings.InitialCatalog =  sqlConnectionStringBuilder.InitialCatalog;
		}

		private void BuildProjectLanguage(string projectLanguage)
		{
			if (string.IsNullOrEmpty(projectLanguage) == true)
			{
				throw new ArgumentNullException("projectLanguage");
			}

			this.ConversionSettings.ProjectLanguage = projectLanguage;
		}

		private void DoCreateTempDal(string dalPath)
		{
			this.CreateTempDal(dalPath);
		}
	}
}
