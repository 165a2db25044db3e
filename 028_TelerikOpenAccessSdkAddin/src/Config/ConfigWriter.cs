/*
 * Finds or creates nodes of the OpenAccess config XML: the openaccess root, connection entries
 * under connections, backend configurations under backendconfigurations, and the text items inside
 * them. Lookups by id go through XPathQueries first. Container and child elements are made only
 * when nothing is found and create is true.
 */
using System.Xml;

using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Xml;
using Telerik.OpenAccess.Config.Xml;

namespace Telerik.OpenAccess.Sdk.Addin.Config
{
    class ConfigWriter
    {
        public static XmlNode GetRootNode(XmlNode parentNode, bool create)
		{
            return XmlHelper.GetXmlElement(parentNode, "openaccess", create, false);
        }

        public static XmlNode GetConnectionNode(XmlNode rootNode, string connectionId, bool create)
        {
            // An existing connection is returned as found even when create is true, and nothing
            // under it is changed.
            XmlElement element = XPathQueries.GetConnection(rootNode, connectionId);
            if (element == null)
            {
                if (create)
                {
                    XmlNode connectionsNode = XmlHelper.GetXmlElement(rootNode, "connections", create, false);
                    if (connectionsNode != null)
                    {
                        // The last argument before the flags is connectionId, so the new
                        // entry is keyed by the requested id.
                        element = (XmlElement)XmlHelper.GetXmlElementById(connectionsNode, "connection", connectionId, create, false);
                    }
                }
            }
            return element;
        }

        public static XmlNode GetConnectionItemNode(
            XmlNode rootNode, string connectionId, string connectionItemName, string connectionItemValue, bool create, bool update)
        {
            XmlNode pNode = GetConnectionNode(rootNode, connectionId, create);
            // With create false and no matching connection, the item lookup is skipped and null is
            // returned.
            if (pNode != null)
            {
                return (XmlHelper.GetXmlTextElement(pNode, connectionItemName, connectionItemValue, create, update));
            }
            return null;
        }

        public static XmlNode GetBackendConfigurationNode(XmlNode rootNode, string backendConfigName, string backend, bool create)
        {
            XmlElement element = XPathQueries.GetBackendConfiguration(rootNode, backendConfigName);
            if (element == null)
            {
                if (create)
                {
                    XmlNode bcNode = XmlHelper.GetXmlElement(rootNode, "backendconfigurations", create, false);
                    if (bcNode != null) 
                    {
                        // The backend attribute is set only on a newly created element, so an
                        // existing backendconfiguration keeps the backend it already has.
                        element = (XmlElement)XmlHelper.GetXmlElementById(bcNode, "backendconfiguration", backendConfigName, create, false);
                        element.SetAttribute("backend", backend);
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Unlike GetConnectionItemNode, this takes the parent node directly and does no connection
        /// lookup.
        /// </summary>
        public static XmlNode GetBackendConfigItemNode( 
            XmlNode parentNode, string backendConfigItemName, string backendConfigItemValue, bool create, bool update)
        {
            return XmlHelper.GetXmlTextElement(parentNode, backendConfigItemName, backendConfigItemValue, create, update);
        }
    }
}
