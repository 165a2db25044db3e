/*
 * Keeps one metadata project per project name in a static table, building it on first request by
 * reading the project's mapping data and its config file for the connection named by the
 * ConnectionId extender property. Loading, reloading and compiling switch ClassHelper to
 * design-time mode and restore the previous mode in a finally block. SaveMdProject serializes the
 * cached project back into the config XML, prunes empty mapping nodes with RemoveEmptyNodes, and
 * marks the written mapping as current. CompileProjectMetadata sends compile warnings and errors
 * to the IDE build output. MappingData carries one project's mapping file path, root element and
 * mapping elements.
 */
using System;
using System.Collections;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Data.Services;
using TeldaTor.DataObjects.tools.workbench.model;
using TeldaTor.util.classhelper;
using Telerik.OpenAccess.Config;
using Telerik.OpenAccess.Config.Connection;
using Telerik.OpenAccess.Data.Common.VisualStudio;
using Telerik.OpenAccess.Metadata.Flattening;
using Telerik.OpenAccess.Sdk.Addin.Config;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Xml;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Util;
using Telerik.OpenAccess.Util.BackendConsts;
using System.Xml;
using TeldaTor.ExceptionHandling;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
	/// <summary>
	/// Methods for getting, saving, and compiling the appropriate IMdProject for a given VAProject
	/// </summary>
    static class MdProjectHelper
    {
        /// <summary>
        /// Keyed by project name, so two projects with the same Name share one entry; entries stay
        /// until Reset replaces the table.
        /// </summary>
        private static Hashtable mdProjects = new Hashtable();

		//Resets the mdProject hashtable
		public static void Reset()
		{
			// A new table forces the next GetMdProject call to rebuild every project through
			// CreateMdProject.
			mdProjects = new Hashtable();
            CMWClass.clearCache(null);
		}

		//Gets the appropriate IMdProject for the given VAProject
		public static IMdProject GetMdProject(VAProject project)
		{
			IMdProject result;

			// A miss creates and caches the project; if CreateMdProject throws, nothing is added,
			// so the next call tries again.
			if (mdProjects.Contains(project.Name))
			{
				result = (IMdProject) mdProjects[project.Name];
			}
			else
			{
				result = CreateMdProject(project);
	            mdProjects.Add(project.Name, result);
			}
			return result;
		}

        /// <summary>
        /// Acts only on projects already cached, but the CMWClass cache is cleared in every case.
        /// </summary>
        public static void ReloadMdProject(VAProject project)
        {
            CMWClass.clearCache(null);
            // The current mode is captured before the switch so the finally block can put it back
            // even when reloadProjectClasses throws.
            ClassHelper.Mode curMode = ClassHelper.GetHelperMode();
            try
            {
				if (mdProjects.Contains(project.Name)){
                    ClassHelper.SetMode(ClassHelper.Mode.Designtime);
                    IMdProject result = (IMdProject)mdProjects[project.Name];
                    result.reloadProjectClasses();
                }
            } finally 
            {
                ClassHelper.SetMode(curMode);
            }
        }

		//Creates the appropriate IMdProject for the given VAProject
		public static IMdProject CreateMdProject(VAProject project)
		{

			IMdProject result=null;

			//The designtime flag has to be set to be able to get class info from the CodeModel by using reflection
            ClassHelper.Mode curMode = ClassHelper.SetMode(ClassHelper.Mode.Designtime);
			try
			{               
				// fill result
				result = new MdProject(new LoggerImpl(project.DteProject), null);
				// GetMappingData fills this list, and it is converted to IMappingData[] for load;
				// ArrayList.ToArray throws InvalidCastException if any element is not an
				// IMappingData.
				ArrayList list = new ArrayList();
				MappingXmlHelper.GetMappingData(project, list);

				//generate code and argumentlist for MetaData
				string fqConfigFile = project.GetFullyQualifiedConfigFileName();
	            string connectionId = project.GetProjectExtenderProperty("ConnectionId");
	            // A missing or empty ConnectionId aborts with ErrorConnectionIdPropertyNotSet
	            // before any config is read; the finally block still restores the mode.
	            if(string.IsNullOrEmpty(connectionId))
	            {
                   var exception = new AddinException(project, null);
                   exception.Add(
                       AddinException.ErrorCode.ErrorConnectionIdPropertyNotSet, "");
                   throw exception;
                }
				ConfigManager conf = new ConfigManager(fqConfigFile, false, null, null, connectionId);

				ArrayList mappingExceptions = new ArrayList();
				ArrayList mappingWarnings = new ArrayList();
				// Mapping errors and warnings found while reading the config are collected into
				// these two lists.
				PropertySet props = conf.GetGenieConfigProps(null, null, mappingExceptions, mappingWarnings);
				result.load((IMappingData[]) list.ToArray(typeof(IMappingData)), props);
			}
			finally
			{
				ClassHelper.SetMode(curMode);
			}
            return result;
		}

		//Saves the mdProject from the given VSMetadata to the project's mapping file
		public static void SaveMdProject(VSMetadata metadata)
		{

			// Does nothing when no metadata project has been loaded for this metadata.
			if (metadata.MdProject!=null)
			{
				ConnectionData connectionData = ConnectionDataManager.GetConnectionData(metadata.Project);
				String connectionId = connectionData.ConnectionId;

				ConfigManager configManager = MappingXmlHelper.GetConfigManager(metadata.Project);

				XmlDocument xmlDoc;
                XmlElement backendConfiguration = null;
				// With a connection id, the project config is loaded and the backend configuration
				// named by the connection data becomes the target; without one, the document
				// owning the OpenAccess root element is written instead.
				if (!string.IsNullOrEmpty(connectionId))
				{
					xmlDoc = metadata.Project.Config.Load();
					backendConfiguration = (XmlElement)MappingXmlHelper.GetBackendConfigurationXmlNode(xmlDoc, connectionData.BackendConfigurationName);
				}
				else
				{
					xmlDoc = configManager.GetOpenAccessRootElement().OwnerDocument;
				}

				// A null result means there is nothing to write, and the config is left untouched.
				XmlElement mdProjectXml = metadata.MdProject.save(xmlDoc, "http://www.telerik.com/OpenAccess");

				if (mdProjectXml != null)
				{
					RemoveEmptyNodes(mdProjectXml);
					string mappingId;
					XmlElement mappingsXmlNode;
					if (backendConfiguration != null)
					{
                        // The id of the first existing mapping element is reused, or the default
                        // name is used when there is none; old mapping nodes are removed and a
                        // mapping-name element is written before the new mapping is attached.
                        var mappings = MappingXmlHelper.GetMappingXmlElements(backendConfiguration, configManager);
                        var mappingNode = mappings == null || mappings.Length == 0? null: mappings[0];
					    mappingId = mappingNode == null ? MappingXmlHelper.DefaultMappingname(backendConfiguration) : mappingNode.GetAttribute("id");
						MappingXmlHelper.RemoveMappingNodesIfExists(backendConfiguration);
						MappingXmlHelper.CreateMappingnameXmlElement(backendConfiguration, mappingId);
						// The mappings element is looked up two levels above the backend
						// configuration node.
						mappingsXmlNode = MappingXmlHelper.GetMappingsXmlElement(backendConfiguration.ParentNode.ParentNode, true);
					}
					else
					{
						mappingsXmlNode = MappingXmlHelper.GetMappingsXmlElement(configManager.GetOpenAccessRootElement(), true);
						// The id comes from the current attribute, falling back to "mssqlMapping";
						// any node with that id is removed so that the appended element replaces
						// it rather than duplicating it.
						mappingId = mappingsXmlNode.GetAttribute("current");
						if (string.IsNullOrEmpty(mappingId))
						{
						    mappingId = "mssqlMapping";
						}

						MappingXmlHelper.RemoveMappingNodesIfExists(mappingsXmlNode, mappingId);
					}
				    // For example, with current="myMapping", the new element gets id="myMapping",
				    // is appended, and current is set to "myMapping" again.
				    mdProjectXml.SetAttribute("id", mappingId);
					mappingsXmlNode.AppendChild(mdProjectXml);
				    mappingsXmlNode.SetAttribute("current", mappingId);

                    string fqConfigFile = metadata.Project.GetFullyQualifiedConfigFileName();

					metadata.Project.Config.Update(xmlDoc);
				}
			}
		}

		//Removes empty namespace, class, field, collection and map nodes from the mapping
		private static void RemoveEmptyNodes(XmlElement mappingNode)
		{
			int namespaceCnt = mappingNode.ChildNodes.Count;
			// Every level walks its children backwards because RemoveChild shifts later indexes,
			// so a forward loop would skip the sibling after each removal.
			for (int i = namespaceCnt - 1; i >= 0; i--)
			{
				XmlNode namespaceNode = mappingNode.ChildNodes[i];
				if (namespaceNode.Name.Equals("namespace"))
				{
					int classCnt = namespaceNode.ChildNodes.Count;
					for (int j = classCnt - 1; j >= 0; j--)
					{
						XmlNode classNode = namespaceNode.ChildNodes[j];
						if (classNode.Name.Equals("extension"))
						{
							//<extension key="interface" value="ITestInterface"/> to be removed from <namespace
							XmlAttribute keyAttr = classNode.Attributes["key"];
							// An interface extension is dropped only if it has no children and at
							// most two attributes, such as just key and value.
							if (keyAttr != null && keyAttr.Value != null && keyAttr.Value.Equals("interface") && classNode.ChildNodes.Count == 0 && classNode.Attributes.Count <= 2)
							{
								namespaceNode.RemoveChild(classNode);
							}
						}
						else if (classNode.Name.Equals("class"))
						{
							int fieldCnt = classNode.ChildNodes.Count;
							for (int k = fieldCnt - 1; k >= 0; k--)
							{
								XmlNode fieldNode = classNode.ChildNodes[k];
								if (fieldNode.Name.Equals("field"))
								{
									int childCount = fieldNode.ChildNodes.Count;
									for (int l = childCount - 1; l >= 0; l--)
									{
										XmlNode childNode = fieldNode.ChildNodes[l];
										if (childNode.Name.Equals("collection"))
										{
											// Collection and map nodes are removed only when they
											// have neither children nor attributes.
											if (childNode.ChildNodes.Count == 0 && childNode.Attributes.Count == 0)
											{
												fieldNode.RemoveChild(childNode);
											}
										}
										else if (childNode.Name.Equals("map") && childNode.ChildNodes.Count == 0 && childNode.Attributes.Count == 0)
										{
											fieldNode.RemoveChild(childNode);
										}
									}
									// This check runs after the collection and map pruning, so a
									// field left empty by that pruning is also removed when it has
									// at most one attribute; classes are checked the same way
									// below.
									if (fieldNode.ChildNodes.Count == 0 && fieldNode.Attributes.Count <= 1)
									{
										classNode.RemoveChild(fieldNode);
									}
								}
							}
							if (classNode.ChildNodes.Count == 0 && classNode.Attributes.Count <= 1)
							{
								namespaceNode.RemoveChild(classNode);
							}
						}
					}
					// A namespace is removed once none of its children remain, whatever attributes
					// it has.
					if (namespaceNode.ChildNodes.Count == 0)
					{
						mappingNode.RemoveChild(namespaceNode);
					}
				}
			}
		}

		//Saves the mdProject's properties to an existing mapping file
		public static void SaveMdProjectProps(VSMetadata metadata, XmlNode backendConfigNode)
		{
			// Existing typeMapping and typeMap children are cleared before saveProps writes into
			// the same node.
			XmlHelper.RemoveXmlNode(backendConfigNode, "typeMapping");
			XmlHelper.RemoveXmlNode(backendConfigNode, "typeMap");
			metadata.MdProject.saveProps(backendConfigNode);
		}

		//Initiates the compilation of the project's meta-data
		public static void CompileProjectMetadata(VSMetadata metadata, bool quiet, bool force)
		{
            // The error list is cleared first, so it shows only this compile's results.
            BuildOutput output = new BuildOutput((_DTE)metadata.Project.DteProject.DTE);
            output.ClearErrorList();
			ClassHelper.Mode curMode = ClassHelper.SetMode(ClassHelper.Mode.Designtime);
			try
			{
                bool ret = metadata.MdProject.compileMetaData(quiet, force);
                // A successful compile that still produced warnings is turned into an
                // OpenAccessException, so warnings are reported by the same catch block as errors.
                if (ret && metadata.MdProject.getCompileMetaDataWarnings().Count > 0)
                {
                    throw new OpenAccessException("There are problems from meta data compilation.", false);
				}
			}
			catch (OpenAccessException e)
			{
                // Only OpenAccess exceptions are reported here. Other exceptions are passed on to
                // the caller by the catch below.
                output.WriteMessageList(metadata.MdProject.getCompileMetaDataWarnings(), false);

                System.Collections.ArrayList aExceptionList = new System.Collections.ArrayList();
                // Wrapped exceptions are unwrapped, and only OpenAccessExceptions are listed;
                // those whose message contains "No persistent class could be found." are skipped.
                // Warnings are written with false and errors with true.
                foreach (object o in metadata.MdProject.getCompileMetaDataErrors(true))
                {
                    object e2 = o;
                    if (e2 is TeldaTor.ExceptionWrapper) e2 = ((TeldaTor.ExceptionWrapper)e2).get();
                    OpenAccessException ooae = e2 as OpenAccessException;
                    if (ooae != null)
                    {
                        String message = ooae.Message;
                        if(message.IndexOf("No persistent class could be found.")>-1) continue;
                        aExceptionList.Add(ooae);
                    }
                }
                output.WriteMessageList(aExceptionList, true);
            }
			catch (Exception e)
			{
				GC.KeepAlive(e);
				// Any other exception is rethrown with its original stack; an OpenAccessException
				// is reported and not passed to the caller.
				throw;
			}
			finally
			{
				ClassHelper.SetMode(curMode);
			}
		}
	}

	/// <summary>
	/// Helps book-keep the project's mapping files
	/// </summary>
	class MappingData : IMappingData
	{
		//The mapping file's path
		private string path = null;

		//The mapping file's root XmlElement
		private XmlElement root = null;

		//The VAProject that this mapping data belongs to
		private readonly VAProject project;

		//Array of all the mapping XmlElements
		private XmlElement[] mappings = null;

		//Returns the mapping file's path
		public String getPath()
		{
			return path;
		}

		//Returns the mapping file's root XmlElement
		public XmlElement getRoot()
		{
			return root;
		}

		public CodeModel getCodeModel()
		{
			return project.DteProject.CodeModel;
		}

		public VAProject getProject()
		{
			return project;
		}


		//Returns the mapping file's array of XmlElements
		public XmlElement[] getMappings()
		{
			return mappings;
		}

		/// <summary>
		/// Path, root and mappings stay null until Init is called.
		/// </summary>
		internal MappingData(VAProject _project)
		{
			project = _project;
		}
		internal MappingData(VAProject _project, string _path, XmlElement _root, XmlElement[] _mappings)
		{
			project = _project;
			root = _root;
			path = _path;
			mappings = _mappings;
		}

		//Initializes the path and root XmlElement
		internal void Init(string _path, string[] mappingNames)
		{
			path = _path;
			// If the config has no OpenAccess root element, mappings stays null.
			ConfigManager cm = new ConfigManager(path, false, null, null, null);
			this.root = cm.GetOpenAccessRootElement();

            if (root != null)
            {
                mappings = MappingXmlHelper.GetMappingXmlElements(this.root, mappingNames);
            }
		}

		//Equals method
		public override bool Equals(object other)
		{
			// Equality and the hash code both depend only on the project, so two instances for the
			// same project compare equal even when their paths differ.
			if (other == null)
			{
				return false;
			}
			return other is MappingData && ((MappingData)other).project.Equals(project);
		}

		//The hash code
		public override int GetHashCode()
		{
			return project.GetHashCode();
		}
	}
}
