/*
 * Reads connection settings and the OpenAccess config XML for an add-in project. Each project
 * getter fetches fresh ConnectionData through ConnectionDataManager, which throws an
 * AddinException when the project is null, not enabled or has no ConnectionId property, and
 * rethrows OpenAccess errors as a WrapperAddinException. The XML helpers work as a chain:
 * LoadConfigFile checks the path and parses the file, GetRootNode picks out the single openaccess
 * element, and getConfigFileNode loads a file and looks up a named element in it.
 */
using System;
using System.IO;
using System.Xml;
using EnvDTE;

using Telerik.OpenAccess.Config.Xml;
using Telerik.OpenAccess.Config.Connection;
using Telerik.OpenAccess.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Xml;

namespace Telerik.OpenAccess.Sdk.Addin.Config
{
	class ConfigHelper
	{
		public ConfigHelper()
		{
		}

		/// <summary>
		/// A new ConfigManager reads the config file on every call and nothing is cached, so a
		/// caller that reads several fields loads the file once per getter.
		/// </summary>
		public static ConnectionData GetConnectionData(VAProject project)
		{
            return ConnectionDataManager.GetConnectionData(project, true);
		}

        public static string GetPassword(VAProject project)
        {
            ConnectionData connData = ConnectionDataManager.GetConnectionData(project, true);
            return connData.Password;
        }


        public static string GetUser(VAProject project)
        {
            return ConnectionDataManager.GetConnectionData(project, true).User;
        }

        public static bool GetIntegratedSecurity(VAProject project)
        {
            return ConnectionDataManager.GetConnectionData(project, true).IntegratedSecurity;
        }
        
        public static string GetConnectionParams(VAProject project)
        {
            return ConnectionDataManager.GetConnectionData(project, true).ConnectionParams;
        }

        internal static bool GetIsConnectionString(VAProject project)
        {
            return ConnectionDataManager.GetConnectionData(project, true).ConnectionString;
        }

        public static string GetServerName(VAProject project)
        {
            return ConnectionDataManager.GetConnectionData(project, true).ServerName;
        }

        public static string GetBackendConfigurationName(VAProject project)
        {
            return ConnectionDataManager.GetConnectionData(project, true).BackendConfigurationName;
        }

        /// <summary>
        /// Returns true for every project without reading connection data, so it never throws for a
        /// missing or disabled project.
        /// </summary>
        public static bool IsVOABackend(VAProject project)
        {
            //backend is not required now
            return true;
        }

        public static bool IsMssqlBackend(VAProject project)
        {
            ConnectionData connData = ConnectionDataManager.GetConnectionData(project, true);
            // The string getters fall back to an empty string when no data comes back, but here a
            // null result is an error.
            if (connData == null)
                throw new ConfigurationException("No Connection Data found for Project");
            
            // The comparison is exact and case-sensitive, so a backend value of "MSSQL" gives
            // false.
            return connData.Backend == "mssql";
        }

        public static string GetBackend(VAProject project)
        {
            string backend = "";
            ConnectionData connData = ConnectionDataManager.GetConnectionData(project, true);
            if (connData != null) backend = connData.Backend;
            return backend;
        }

        public static string GetDriver(VAProject project)
        {
            string driver = "";
            ConnectionData connData = ConnectionDataManager.GetConnectionData(project, true);
            if (connData != null) driver = connData.Driver;
            return driver;
        }

        public static string GetDatabaseName(VAProject project)
        {
            string databaseName = "";
            ConnectionData connData = ConnectionDataManager.GetConnectionData(project, true);
            if (connData != null) databaseName = connData.DatabaseName;
            return databaseName;
        }

        public static XmlNode GetRootNode(XmlDocument xmlDoc)
        {
            XmlNode rootNode = null;
            XmlNodeList rootNodes = xmlDoc.GetElementsByTagName("openaccess");
            // GetElementsByTagName searches the whole tree, so either no match or more than one
            // match, such as a nested second openaccess element, gives null.
            if (rootNodes != null && rootNodes.Count == 1)
            {
                rootNode = rootNodes.Item(0);
            }
            return rootNode; ;
        }

        public static XmlDocument LoadConfigFile(string configFileName)
        {
            // A null name and a missing file raise different error codes, and both are raised
            // before any parsing starts.
            if (configFileName == null || !File.Exists(configFileName))
            {
                AddinException ae = new AddinException(null);
                ae.Add(configFileName == null ? AddinException.ErrorCode.ErrorProjectConfigFileIsNotSet : AddinException.ErrorCode.ErrorMappingFileNotFound, configFileName);
                throw ae;
            }

            XmlDocument xmlDoc = new XmlDocument();
            XmlTextReader reader = null;

            try
            {
                // Any failure while opening or parsing, not only an XML syntax error, is reported
                // as ErrorParsingConfigFile, and the original exception is passed to the new
                // AddinException.
                reader = new XmlTextReader(configFileName);
                xmlDoc.Load(reader);
            }
            catch (Exception ex)
            {
                AddinException ae = new AddinException(ex);
                ae.AddWithDesc(AddinException.ErrorCode.ErrorParsingConfigFile, ex.Message);
                throw ae;
            }
            finally
            {
                // Closing the reader in finally releases the file even when Load throws.
                if (reader != null) reader.Close();
            }

            return xmlDoc;
        }

        public static XmlNode getConfigFileNode(string configFileName, string elementName)
        {
            XmlNode element = null;
            XmlDocument xmlDoc = LoadConfigFile(configFileName);
            // The file is read from disk again on each call, and both flags are false, so the
            // lookup is asked neither to create nor to update the element.
            element = ProjectEnabler.GetXmlElement(xmlDoc, elementName, /*create =*/ false, /*update =*/ false);
            return element;
        }
    }
}
