/*
 * Reads and edits the openaccess section of a project's configuration XML. GetConfigManager opens
 * the project's config file using the project's ConnectionId extender property. GetMappingData
 * builds a list of MappingData: first the project itself, then every enabled referenced project
 * found recursively. When a ConnectionId is set it also checks that each mapping name listed by
 * the backend configuration exists in one of them. The remaining helpers find or create mappings
 * and mappingname elements and remove mapping or class nodes. Their removal loops that delete from
 * the node being iterated run from the last child to the first, so deleting an entry does not
 * shift the ones still to be visited.
 */
using System;
using System.Collections;
using Telerik.OpenAccess.Config;
using Telerik.OpenAccess.Config.Xml;
using Telerik.OpenAccess.Sdk.Addin.Model;
using static Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using System.Xml;
using Telerik.OpenAccess.Exceptions;
using VsWebSite;
using VSLangProj;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Config.Xml.Querying;
using Telerik.OpenAccess.Config.Core;
using TeldaTor.metadata;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
	class MappingXmlHelper
	{
		public MappingXmlHelper()
		{
		}

		/// <summary>
		/// ConfigurationException is wrapped in an AddinException carrying ErrorConfigFileNotFound
		/// and the file name. Other exceptions pass through unchanged.
		/// </summary>
		internal static ConfigManager GetConfigManager(VAProject project)
		{
			string configFile = "";
			string connectionId;

			try
			{
				configFile = project.GetFullyQualifiedConfigFileName();
				connectionId = project.GetProjectExtenderProperty("ConnectionId");
				return new ConfigManager(configFile, false, null, null, connectionId);
			}
			catch (ConfigurationException configEx)
			{
				AddinException addinEx = new AddinException(project, configEx);
				// If resolving the file name itself threw, configFile is still the empty initial
				// value here.
				addinEx.Add(AddinException.ErrorCode.ErrorConfigFileNotFound, configFile);
				throw addinEx;
			}
		}
		
		#region GetBackendConfigXmlNode
		[Obsolete("Use GetBackendConfigurationXmlNode instead", false)]
		public static XmlNode GetBackendConfigurationXmlNodeFromActiveProject()
		{
			XmlNode node = null;

			// Returns null when there is no active project; otherwise a config error surfaces as
			// the AddinException from GetConfigManager.
			VAProject project = OpenAccessAddin80.TheAddin.Solution.GetActiveProject();
			if (project != null)
			{
				node = GetBackendConfigurationXmlNode(project, GetConfigManager(project));
			}
			return node;			
		}

		public static XmlNode GetBackendConfigurationXmlNode(VAProject project, ConfigManager configManager)
		{
			XmlNode node = configManager.GetBackendConfigurationNode();
			return node;
		}

		public static XmlNode GetBackendConfigurationXmlNode(XmlDocument doc, string backendConfigurationName)
		{
			// The local-name() tests ignore XML namespaces. Starting from the document, openaccess
			// has to be a direct child of the root element, with backendconfiguration elements two
			// levels below it.
			string xpath = "*/*[local-name()='openaccess']/*[local-name()='backendconfigurations']/*[local-name()='backendconfiguration']";
			string wantedId = backendConfigurationName ?? "";
			XmlNode node = null;
			foreach (XmlNode candidate in doc.SelectNodes(xpath))
			{
				XmlElement element = candidate as XmlElement;
				// A null name is compared as an empty id. Elements without an id attribute never
				// match, and the first match wins.
				if (element != null && element.HasAttribute("id") && element.GetAttribute("id") == wantedId)
				{
					node = element;
					break;
				}
			}
			return node;
		}
		#endregion

		public static void GetMappingData(VAProject project, ArrayList mappingData)
		{
            
			// A non-empty ConnectionId selects the backend-configuration path. Otherwise the
			// mapping named by the mappings element's "current" attribute is used.
			string connectionId = project.GetProjectExtenderProperty("ConnectionId");

			ConfigManager configManager = GetConfigManager(project);
			XmlElement openAccessNode = configManager.GetOpenAccessRootElement();
			if (openAccessNode == null)
			{
				throw new ConfigurationException("No openaccess section exists in the application configuration file");
			}

            if (connectionId != null && connectionId.Length > 0)
            {
                XmlNode backendConfigurationNode = GetBackendConfigurationXmlNode(project, configManager);
                // If the ConfigManager finds no backend configuration node, the node is null and
                // this array is null too.
                XmlElement[] mappingNodes = GetMappingXmlElements(backendConfigurationNode, configManager);

                MappingData myMappingData = new MappingData(project, "", openAccessNode, mappingNodes);
                mappingData.Add(myMappingData);

                string[] myMappingnames = GetMappingNames(backendConfigurationNode);

                // Referenced projects are collected before the check below, so a mapping name may
                // be satisfied by a referenced project's config instead of this one.
                GetReferencedConfigs(project, mappingData, myMappingnames);

                // Every listed name must match the id of some mapping in any collected
                // MappingData, otherwise a ConfigurationException is thrown. For names A and B,
                // with A found here and B only in a referenced project, nothing is thrown; if B
                // appears nowhere, it is.
                foreach (string myName in myMappingnames)
                {
                    bool mappingFound = false;
                    foreach (MappingData data in mappingData)
                    {
                        foreach (XmlElement element in data.getMappings())
                        {
                            // Null entries in a mapping array are skipped.
                            if (element != null && myName == element.GetAttribute("id"))
                            {
                                mappingFound = true;
                                break;
                            }
                        }
                        if (mappingFound)
                        {
                            break;
                        }
                    }
                    if (!mappingFound)
                    {
                        throw new ConfigurationException("No mapping section with id " + myName + " exists in the application configuration file");
                    }
                }
            }
            else
            {
                    // Without BackendConfiguration node

                    MappingData myMappingData = new MappingData(project, "", openAccessNode,
                        GetMappingXmlElements(openAccessNode, (string[])null));

                    mappingData.Add(myMappingData);
                    
                    // Get Mapping Id from the first Mapping element.

                    XmlElement[] myMappings = myMappingData.getMappings();

                    // With no mappings found, no referenced projects are collected on this path.
                    if (myMappings.Length == 0)
                    {
                        return;
                    }

                    // The first element comes from the "current" mapping name, so referenced
                    // projects are searched for that same id.
                    String mappingName = myMappings[0].GetAttribute("id");

                    if (mappingName == null || mappingName.Length == 0)
                    {
                        return;
                    }

                    // Add Data for linked projects.

                    GetReferencedConfigs(project, mappingData, new string[] { mappingName });
                }
		}

		public static XmlElement CreateMappingnameXmlElement(XmlNode backendConfigurationNode, string id)
		{
			// The new element uses the backend node's namespace and is appended after its existing
			// children.
			XmlNode mappingname = backendConfigurationNode.OwnerDocument.CreateElement(
                "mappingname", backendConfigurationNode.NamespaceURI);
			mappingname.InnerText = id;
			backendConfigurationNode.AppendChild(mappingname);
			return (XmlElement)mappingname;
		}

		public static XmlElement GetMappingsXmlElement(XmlNode openAccessNode, bool create)
		{
            // The string indexer returns the first child element named "mappings". If there is
            // none and create is false, the method returns null.
            XmlNode mappings = openAccessNode["mappings"];
			if (mappings == null)
			{
				if (create)
				{
                    mappings = openAccessNode.OwnerDocument.CreateElement("mappings", openAccessNode.NamespaceURI);
					openAccessNode.AppendChild(mappings);
				}
			}
			return (XmlElement)mappings;
		}

		public static XmlElement[] GetMappingXmlElements(XmlNode backendConfigurationNode, ConfigManager configManager)
		{
			// A null backend node yields a null array rather than an empty one.
			if (backendConfigurationNode != null)
			{
				return configManager.GetMappingNodesFromBackendConfiguration(backendConfigurationNode, true);
			}
			return null;
		}

		internal static XmlElement[] GetMappingXmlElements(XmlNode openAccessNode, string[] mappingNames)
		{
			XmlElement mappings = MappingXmlHelper.GetMappingsXmlElement(openAccessNode, false);
			if (mappings == null)
			{
				// When the mappings element is absent, requested names cause a
				// ConfigurationException naming the first of them, while a null or empty request
				// gives an empty array.
				if (mappingNames != null && mappingNames.Length > 0)
				{
					throw new ConfigurationException("No mapping section with id " + mappingNames[0] + " exists in the application configuration file");
				}
				else
				{
					return new XmlElement[0];
				}

			}

			// Without explicit names, the "current" attribute supplies one. For example,
			// current="M1" looks up ["M1"], and a missing or empty attribute gives an empty array.
			if (mappingNames == null)
			{
				mappingNames = new string[] { mappings.GetAttribute("current") };
				if (string.IsNullOrEmpty(mappingNames[0]))
				{
					return new XmlElement[0];
				}
			}

			XmlElement[] mappingNodes = new XmlElement[mappingNames.Length];
			int i = 0;
            foreach (string mappingName in mappingNames)
            {
                // The result has one slot per name, in the same order, each filled by
                // XPathQueries.GetMapping on the openaccess node.
                mappingNodes[i++] = (XmlElement)XPathQueries.GetMapping(openAccessNode, mappingName);
            }

			return mappingNodes;
		}

        private static void GetReferencedConfigs(VAProject project, ArrayList mappingData, string[] mappingNames)
        {
            VASolution solution = project.Solution;
            // The cast needs a VSLangProj project object; only references backed by a source
            // project in the solution are followed.
            VSProject vsproject = (VSProject)project.DteProject.Object;
            References references = vsproject.References;
            foreach (Reference reference in references)
            {
                if (reference.SourceProject != null)
                {
                    VAProject refProject = solution.GetProject(reference.SourceProject);
                    // Disabled referenced projects and their own references are skipped.
                    if (refProject.IsEnabled())
                    {
                        MappingData data = new MappingData(refProject);

                        // Do not add project data twice.
                        // Handles circular reference
                        if (!mappingData.Contains(data))
                        {
                            // A project without an item named "App.config" is still added, just
                            // without Init being called.
                            ProjectItem item = refProject.GetProjectItemByName(null, "App.config");
                            if (item != null)
                            {
                                data.Init(item.get_FileNames(0), mappingNames);
                            }
                            mappingData.Add(data);
                            // The recursion is depth-first and passes the same mapping names down,
                            // reaching each enabled referenced project not already held in the
                            // list.
                            GetReferencedConfigs(refProject, mappingData, mappingNames);
                        }
                    }
                }
            }
        }   
    
		public static string DefaultMappingname(XmlElement element)
        {
            // The case-sensitive suffix "Configuration" is replaced by "Mapping":
            // "ShopConfiguration" becomes "ShopMapping", and "Shop" becomes "ShopMapping".
            string id = element.GetAttribute("id");
            if (id.EndsWith("Configuration", StringComparison.Ordinal))
            {
                id = id.Substring(0, id.Length - "Configuration".Length);
            }
            return id +"Mapping";
        }

		/// <summary>
		/// Inline mapping children are removed directly. Each mappingname child is removed, and the
		/// mapping it names is searched for under the grandparent (the openaccess node) and removed
		/// from its own parent when found.
		/// </summary>
		public static void RemoveMappingNodesIfExists(XmlNode backendConfigurationNode)
		{
			XmlNodeList childNodes = backendConfigurationNode.ChildNodes;
			for (int i = childNodes.Count - 1; i >= 0; --i)
			{
				XmlNode node = childNodes[i];
				if ("mapping" == node.LocalName)
				{
					backendConfigurationNode.RemoveChild(node);
				}
                else if ("mappingname" == node.LocalName)
				{
					string mappingname = node.InnerXml;
					XmlNode mapping = XPathQueries.GetMapping(backendConfigurationNode.ParentNode.ParentNode, mappingname);
					backendConfigurationNode.RemoveChild(node);
					if (mapping != null)
					{
						mapping.ParentNode.RemoveChild(mapping);
					}
				}
			}
		}

		/// <summary>
		/// Every mapping child with the given id is removed, including duplicates, and other
		/// children are left alone.
		/// </summary>
		public static void RemoveMappingNodesIfExists(XmlNode mappingsNode, string mappingname)
		{
			XmlNodeList childNodes = mappingsNode.ChildNodes;
			for (int i = childNodes.Count - 1; i >= 0; --i)
			{
				XmlNode node = childNodes[i];
                if ("mapping" == node.LocalName && mappingname == ((XmlElement)node).GetAttribute("id"))
                {
                    mappingsNode.RemoveChild(node);
                }
			}
		}

		public static void RemoveClassNodesFromBackendConfiguration(XmlNode backendConfigNode, ArrayList classesToBeRemoved)
		{
			XmlNodeList childNodes = backendConfigNode.ChildNodes;

			// A forward loop is used because the removals happen inside the mapping nodes, not
			// among these children.
			foreach (XmlNode node in childNodes)
			{
				if ("mapping" == node.LocalName)
				{
					RemoveClassNodesFromMapping(node, classesToBeRemoved);
				}
				else if ("mappingname" == node.LocalName)
				{
					string mappingname = node.InnerXml;
					XmlNode mapping = XPathQueries.GetMapping(backendConfigNode.ParentNode.ParentNode, mappingname);
					if (mapping != null)
					{
						RemoveClassNodesFromMapping(mapping, classesToBeRemoved);
					}
				}
			}
		}

		private static void RemoveClassNodesFromMapping(XmlNode mappingNode, ArrayList classesToBeRemoved)
		{
			if (mappingNode == null)
			{
				throw new ArgumentNullException("mappingNode");
			}
			if (classesToBeRemoved == null)
			{
				throw new ArgumentNullException("classesToBeRemoved");
			}

            // Every child of the mapping, including namespace elements, needs a name attribute;
            // otherwise an XmlException is thrown.
            for (int i = mappingNode.ChildNodes.Count - 1; i >= 0; --i)
            {
                XmlNode node = mappingNode.ChildNodes[i];
                XmlNode nameNode = node.Attributes.GetNamedItem(MDStatics.DOM_NAME);
                XmlAttribute nameAttr = nameNode as XmlAttribute;
                if (nameAttr == null)
                {
                    throw new XmlException("The name attribute is missing on '" + node.LocalName + "'.");
                }
                string name = nameAttr.Value;
                if (name == null)
                {
                    throw new XmlException("The name attribute is null.");
                }
                // A direct class node is matched by its plain name, while a class inside a
                // namespace node is matched as "namespace.class". For example, namespace "Shop"
                // holding class "Order" matches "Shop.Order".
                if (MDStatics.DOM_CLASS.Equals(node.LocalName))
                {
                    if (classesToBeRemoved.Contains(name))
                    {
                        mappingNode.RemoveChild(node);
                    }
                }
                else if ("namespace" == node.LocalName)
                {
                    int childCount = 0;
                    // childCount counts the children that are kept, including non-class ones. When
                    // both classes of a namespace are removed and nothing else is in it, the count
                    // stays 0 and the namespace node itself is removed.
                    for (int j = node.ChildNodes.Count - 1; j >= 0; --j)
                    {
                        XmlNode child = node.ChildNodes[j];
                        if (!MDStatics.DOM_CLASS.Equals(child.LocalName))
                        {
                            childCount++;
                            continue;

                        }

                        XmlNode classNameNode = child.Attributes.GetNamedItem(MDStatics.DOM_NAME);
                        XmlAttribute classNameAttr = classNameNode as XmlAttribute;
                        if (classNameAttr == null)
                        {
                            throw new XmlException("The class name attribute is missing on '" + child.LocalName + "'.");
                        }
                        string className = classNameAttr.Value;
                        if (className == null)
                        {
                            throw new XmlException("The name attribute is null on the class.");
                        }
                        if (classesToBeRemoved.Contains(name + "." + className))
                        {
                            node.RemoveChild(child);
                        }
                        else
                        {
                            childCount++;
                        }
                    }
                    if (childCount == 0)
                    {
                        mappingNode.RemoveChild(node);
                    }
                }
            }
        }

		/// <summary>
		/// Returns the InnerXml of each mappingname child in document order, or an empty array when
		/// there are none.
		/// </summary>
		public static string[] GetMappingNames(XmlNode backendConfigNode)
		{
			XmlNodeList childNodes = backendConfigNode.ChildNodes;
			ArrayList result = new ArrayList();
			foreach (XmlNode node in childNodes)
			{
                if ("mappingname" == node.LocalName)
                {
                    result.Add(node.InnerXml);
                }
			}
			return (string[])result.ToArray(typeof(string));
		}
	}
	
}
