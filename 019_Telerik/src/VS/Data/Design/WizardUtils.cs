using System.Xml;
using EnvDTE;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// Writes the model's connection string into the project's app.config or web.config.
    /// </summary>
    public static class WizardUtils
    {
        /// <summary>
        /// Writes the connection only when the wizard was asked to save it in the config file.
        /// </summary>
        public static void UpdateConfig(string providerName, string backend, string connectionStringName, string connectionString, bool saveInConfig, Project project)
        {
            if (saveInConfig)
            {
                UpdateConfig(connectionStringName, connectionString, providerName, project);
            }
        }

        /// <summary>
        /// Adds the named entry to the connectionStrings section, or replaces its values; the
        /// config file is created when the project has none.
        /// </summary>
        public static void UpdateConfig(string connectionStringName, string connectionString, string providerName, Project project)
        {
            string configFilePath = Telerik.OpenAccess.Common.UI.Utils.GetConfigFilePath(project, true);
            if (string.IsNullOrEmpty(configFilePath))
            {
                return;
            }
            XmlDocument config = Utils.LoadConfigFile(project, configFilePath);
            XmlElement root = config.DocumentElement ?? (XmlElement)config.AppendChild(config.CreateElement("configuration"));
            XmlElement section = root["connectionStrings"] ?? (XmlElement)root.AppendChild(config.CreateElement("connectionStrings"));
            XmlElement entry = null;
            foreach (XmlElement add in section.GetElementsByTagName("add"))
            {
                if (add.GetAttribute("name") == connectionStringName)
                {
                    entry = add;
                }
            }
            if (entry == null)
            {
                entry = (XmlElement)section.AppendChild(config.CreateElement("add"));
                entry.SetAttribute("name", connectionStringName);
            }
            entry.SetAttribute("connectionString", connectionString);
            entry.SetAttribute("providerName", providerName);
            Telerik.OpenAccess.Common.UI.Utils.UpdateConfigFile(config, configFilePath);
        }
    }
}
