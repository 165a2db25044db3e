/*
 * Turns the connection elements of an openaccess section into child ConnectionItem updates and
 * writes their results into a standard connectionStrings section. Each connection with an id is
 * resolved through its backendconfigurationname to the backendconfiguration of matching id, whose
 * backend attribute decides whether the connection is supported. WriteConnectionStringsToConfig
 * reads each child's ConnectionString, so the children's Update must have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Helpers;

using Telerik.VS.Data.Design;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
    internal class ConnectionsItem : UpdateItem
    {
        // constants
        private const string connectionXPath = "oa:connections/oa:connection[@id]";
        private const string backendConfigXPath = "oa:backendconfigurationname";
        private const string backendConfigByNameXPath = "oa:backendconfigurations/oa:backendconfiguration[@id='{0}']";

        // fields
        private XmlNode openaccessSection;

        public ConnectionsItem(UpdateContext context, XmlNode configuration)
            : base(context)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");

            this.openaccessSection = configuration;
        }

        protected override IList<UpdateItem> GetItemsForUpdate()
        {
            // Connections are appended after whatever items the base class supplies.
            IList<UpdateItem> list = base.GetItemsForUpdate();
            foreach (XmlElement connNode in openaccessSection.SelectNodes(connectionXPath, this.UpdateContext.ConfigFileManager))
            {
                XmlNode backendNode = connNode.SelectSingleNode(backendConfigXPath, this.UpdateContext.ConfigFileManager);
                // A connection is skipped silently when it has no backendconfigurationname, when
                // no backendconfiguration has that id, or when its backend is not one of the
                // supported kinds.
                if (backendNode != null)
                {
                    string xpath = string.Format(backendConfigByNameXPath, backendNode.InnerText);
                    XmlElement backendCfgElement = openaccessSection.SelectSingleNode(xpath, this.UpdateContext.ConfigFileManager) as XmlElement;
                    if (backendCfgElement != null)
                    {
                        string backend = backendCfgElement.GetAttribute("backend");
                        // An unrecognized backend string maps to Backend.UNDEFINED, which the
                        // BackendKinds check then excludes.
                        Backend backendKind = EnumerationHelper.GetEnumValue<Backend>(backend, Backend.UNDEFINED);

                        if (BackendDefs.BackendKinds.Contains(backendKind))
                        {
                            // The original backend string is passed on, not the parsed enum, so
                            // provider lookups see the attribute text as written.
                            ConnectionItem connItem = new ConnectionItem(this.UpdateContext, connNode, backend, backendCfgElement.GetAttribute("driver"));
                            list.Add(connItem);
                        }
                    }
                }
            }
            return list;
        }

        public void WriteConnectionStringsToConfig(XmlDocument document)
        {
            if (document == null)
            {
                return;
            }

            // Matches the first connectionStrings element anywhere in the document; when none
            // exists, one is created under the root element.
            XmlNode connectionStringsNode = document.SelectSingleNode("//connectionStrings");
            if (connectionStringsNode == null)
            {
                connectionStringsNode = document.CreateElement("connectionStrings");
                document.DocumentElement.AppendChild(connectionStringsNode);
            }

            foreach (UpdateItem child in this.ChildItems)
            {
                ConnectionItem conItem = child as ConnectionItem;
                if (conItem != null)
                {
                    XmlNode existingConnStr = connectionStringsNode.SelectSingleNode("add[@name='" + conItem.ConnectionStringName + "']");
                    // An existing entry with the same name is kept unchanged, so only new names
                    // are added and the first entry for a name wins.
                    if (existingConnStr == null)
                    {
                        XmlElement addElement = document.CreateElement("add");
                        addElement.SetAttribute("name", conItem.ConnectionStringName);
                        addElement.SetAttribute("connectionString", conItem.ConnectionString.Text);
                        addElement.SetAttribute("providerName", conItem.ConnectionString.DesignTimeProviderInvariantName);
                        connectionStringsNode.AppendChild(addElement);
                    }
                }
            }
        }
    }
}
