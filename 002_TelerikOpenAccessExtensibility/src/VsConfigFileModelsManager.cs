/*
 * Maps a configuration XML file to and from a ConfigFileModel using XPath queries whose element
 * names all carry the cfg prefix. DoLoadModels parses the file, fills the model's lists one
 * section at a time and hands the model to the file. DoSaveModels re-reads the same file, merges
 * the model back into it and saves it over the original. Every Write method except
 * WriteWebServerValidation works the same way: copy the model list, keep existing XML children
 * that match an entry and consume that entry, delete the children that match nothing, then append
 * elements for the entries left over. CreateChildNode builds a missing section path so that a
 * write can start from nothing.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Xml.XPath;
using Telerik.OpenAccess.Extensibility.Contracts;


namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Provides instruments for loading and saving models from <see cref="VsConfigFile"/>
	/// </summary>
	public class VsConfigFileModelsManager : VsProjectFileModelsManager
	{
		/// <summary>
		/// Prefix used in every XPath below. The load and save methods register it against the root
		/// element's namespace, so prefixed queries match elements in that namespace.
		/// </summary>
		private static readonly string AliasNamespace = "cfg";

		/// <summary>
		/// XPath union that selects both add and remove children in document order. The LocalName
		/// of each hit becomes the entry's Action.
		/// </summary>
		private static readonly string AddRemoveNodes = string.Format("{0}:add|{0}:remove", AliasNamespace);

		private static readonly string AddNodes = string.Format("{0}:add", AliasNamespace);


		/// <summary>
		/// Absolute path evaluated from the document. The write side also passes it to
		/// CreateChildNode, so each segment must be a plain prefix:name step.
		/// </summary>
		private static readonly string ConfigReferenceNodes = string.Format("{0}:configuration/{0}:system.web/{0}:compilation/{0}:assemblies", AliasNamespace);


		private static readonly string HttpHandlerNodes = string.Format("{0}:configuration/{0}:system.web/{0}:httpHandlers", AliasNamespace);

		private static readonly string ServerHandlerNodes = string.Format("{0}:configuration/{0}:system.webServer/{0}:handlers", AliasNamespace);

		private static readonly string ConfigSectionNodes = string.Format("{0}:configuration/{0}:configSections", AliasNamespace);

		private static readonly string ConfigSectionSectionNodes = string.Format("{0}:section", AliasNamespace);

		/// <summary>
		/// Composed absolute path that reaches every section element under configSections in one
		/// query. The write side instead queries ConfigSectionSectionNodes relative to the
		/// configSections node.
		/// </summary>
		private static readonly string ConfigSectionSectionsNodes = string.Format("{0}/{1}", ConfigSectionNodes, ConfigSectionSectionNodes);


		private static readonly string RenderNodes = string.Format("{0}:configuration/{0}:Telerik.Reporting/{0}:Extensions/{0}:Render", AliasNamespace);

		private static readonly string RenderExtensionNodes = string.Format("{0}:Extension", AliasNamespace);

		/// <summary>
		/// Composed the same way as ConfigSectionSectionsNodes: RenderNodes locates or creates the
		/// parent, and RenderExtensionNodes selects the children under it.
		/// </summary>
		private static readonly string RenderExtensionsNodes = string.Format("{0}/{1}", RenderNodes, RenderExtensionNodes);

		/// <summary>
		/// Relative path evaluated from one Extension element, reaching its Parameter grandchildren
		/// through the Parameters wrapper.
		/// </summary>
		private static readonly string ParameterNodes = string.Format("{0}:Parameters/{0}:Parameter", AliasNamespace);

		private static readonly string ConnectionStringNodes = string.Format("{0}:configuration/{0}:connectionStrings", AliasNamespace);

		private static readonly string ServicesSectionNodes = string.Format("{0}:configuration/{0}:system.serviceModel/{0}:services", AliasNamespace);

		private static readonly string ServiceSectionNodes = string.Format("{0}:service", AliasNamespace);

		private static readonly string EndPointNodes = string.Format("{0}:endpoint", AliasNamespace);

		private static readonly string EndPointIdentityNodes = string.Format("{0}:identity", AliasNamespace);

		private static readonly string IdentityDnsNodes = string.Format("{0}:dns", AliasNamespace);


		private static readonly string ServicesBehaviorsSectionNodes = string.Format("{0}:configuration/{0}:system.serviceModel/{0}:behaviors/{0}:serviceBehaviors", AliasNamespace);

		private static readonly string BehaviorSectionNodes = string.Format("{0}:behavior", AliasNamespace);

		private static readonly string ServiceMetadataNodes = string.Format("{0}:serviceMetadata", AliasNamespace);

		private static readonly string ServiceDebugNodes = string.Format("{0}:serviceDebug", AliasNamespace);


		private static readonly string WebServerNode = string.Format("{0}:configuration/{0}:system.webServer", AliasNamespace);

		/// <summary>
		/// Relative to the system.webServer node. WriteWebServerValidation removes the match and
		/// then recreates it from the model.
		/// </summary>
		private static readonly string ValidationNode = string.Format("{0}:validation", AliasNamespace);


		/// <inheritdoc />
		public override void DoLoadModels(VsProjectFile projectFile)
		{
			// Only VsConfigFile instances carry a config model, so any other project file type is
			// rejected before the file is touched.
			VsConfigFile file = projectFile as VsConfigFile;
			if (file == null)
			{
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to initialize project item of type '{1}", GetType().ToString(), projectFile.GetType().ToString()));
			}

			// Loads a fresh copy from disk on every call. The model reflects the file's current
			// content and not any document held elsewhere.
			XmlDocument document = new XmlDocument();
			document.Load(file.FullPath);

			XmlNamespaceManager nsmgr = new XmlNamespaceManager(document.NameTable);

			if (document.DocumentElement != null)
			{
				// The prefix is bound to whatever namespace the root element uses. A root element
				// with no namespace therefore leaves cfg bound to that same namespace-less name
				// set.
				nsmgr.AddNamespace(AliasNamespace, document.DocumentElement.NamespaceURI);
			}

			// The eight initializers each read an independent section and only append to the
			// model's lists, so their order does not affect the result. WebServerValidation is
			// written on save but is not filled here.
			ConfigFileModel model = new ConfigFileModel();
			this.InitializeConfigReferences(model, document, nsmgr);
			this.InitializeHttpHandlers(model, document, nsmgr);
			this.InitializeServerHandlers(model, document, nsmgr);
			this.InitializeConfigSections(model, document, nsmgr);
			this.InitializeRenderExtensions(model, document, nsmgr);
			this.InitializeConnectionStrings(model, document, nsmgr);
			this.InitializeServicesSections(model, document, nsmgr);
			this.InitializeServiceBehaviorSections(model, document, nsmgr);

			file.InternalSetModel(model);
		}

		/// <inheritdoc />
		public override void DoSaveModels(VsProjectFile projectFile)
		{
			VsConfigFile file = projectFile as VsConfigFile;
			if (file == null)
			{
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to initialize models on project item of type '{1}", GetType().ToString(), projectFile.GetType().ToString()));
			}

			// Saving happens only for files whose content source is Custom. For any other source
			// the method returns without reading or writing the file.
			if (file.DefaultContentSource == DefaultContentSource.Custom)
			{
				// A file whose model was never set is left untouched rather than stripped of its
				// sections.
				if (file.Model == null)
					return;

				XmlDocument document = new XmlDocument();
				document.Load(file.FullPath);

				XmlNamespaceManager nsmgr = new XmlNamespaceManager(document.NameTable);

				// Always assumes that not default namespace is used so, there shouldn't be any constraint on the configuration node.
				if (document.DocumentElement != null)
				{
					nsmgr.AddNamespace(AliasNamespace, document.DocumentElement.NamespaceURI);
				}

				// Order matters only for sections that do not yet exist. CreateChildNode appends
				// each new parent at the end of its ancestor, so new sections appear in this call
				// order. If WriteServerHandlers creates system.webServer, WriteWebServerValidation
				// reuses it.
				this.WriteConfigReferences(file.Model, document, nsmgr);
				this.WriteHttpHandlers(file.Model, document, nsmgr);
				this.WriteServerHandlers(file.Model, document, nsmgr);
				this.WriteWebServerValidation(file.Model, document, nsmgr);
				this.WriteConfigSections(file.Model, document, nsmgr);
				this.WriteRenderExtensions(file.Model, document, nsmgr);
				this.WriteConnectionStrings(file.Model, document, nsmgr);
				this.WriteServicesSections(file.Model, document, nsmgr);
				this.WriteServiceBehaviorSections(file.Model, document, nsmgr);

				// Overwrites the file with the merged document. Any content outside the handled
				// sections is kept as loaded.
				document.Save(file.FullPath);
			}
		}

		private void InitializeConfigReferences(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			// A missing assemblies section leaves ConfigReferences as it was, adding nothing.
			XmlNode addNode = document.SelectSingleNode(ConfigReferenceNodes, manager);
			if (addNode != null)
			{
				XmlNodeList nodeList = addNode.SelectNodes(AddRemoveNodes, manager);
				if (nodeList != null)
				{
					foreach (XmlElement element in nodeList)
					{
						ConfigReference configReference = new ConfigReference();

						// LocalName is "add" or "remove" because of the union query.
						// XmlElement.GetAttribute returns an empty string for a missing attribute,
						// so absent attributes become "" and are skipped on write by the
						// IsNullOrEmpty checks.
						configReference.Action = element.LocalName;
						configReference.Assembly = element.GetAttribute("assembly");

						model.ConfigReferences.Add(configReference);
					}
				}
			}
		}

		private void InitializeHttpHandlers(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode httpHandlersNode = document.SelectSingleNode(HttpHandlerNodes, manager);
			if (httpHandlersNode != null)
			{
				XmlNodeList nodeList = httpHandlersNode.SelectNodes(AddRemoveNodes, manager);
				if (nodeList != null)
				{
					foreach (XmlElement element in nodeList)
					{
						// Only name, type, path, verb and validate are read. PreCondition,
						// ResourceType and AllowPathInfo, which WriteServerHandlers can emit, stay
						// unset after a load.
						HttpHandler hadler = new HttpHandler();
						hadler.Action = element.LocalName;
						hadler.Name = element.GetAttribute("name");
						hadler.Type = element.GetAttribute("type");
						hadler.Path = element.GetAttribute("path");
						hadler.Verb = element.GetAttribute("verb");
						hadler.Validate = element.GetAttribute("validate");

						model.HttpHandlers.Add(hadler);
					}
				}
			}
		}

		/// <summary>
		/// Reads the IIS handlers section into the same HttpHandler type as httpHandlers but stores
		/// the entries in ServerHandlers. The two lists are merged independently on save.
		/// </summary>
		private void InitializeServerHandlers(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode serverHandlersNode = document.SelectSingleNode(ServerHandlerNodes, manager);
			if (serverHandlersNode != null)
			{
				XmlNodeList nodeList = serverHandlersNode.SelectNodes(AddRemoveNodes, manager);
				if (nodeList != null)
				{
					foreach (XmlElement element in nodeList)
					{
						HttpHandler serverHadler = new HttpHandler();
						serverHadler.Action = element.LocalName;
						serverHadler.Name = element.GetAttribute("name");
						serverHadler.Type = element.GetAttribute("type");
						serverHadler.Path = element.GetAttribute("path");
						serverHadler.Verb = element.GetAttribute("verb");
						serverHadler.Validate = element.GetAttribute("validate");

						model.ServerHandlers.Add(serverHadler);
					}
				}
			}
		}

		private void InitializeConfigSections(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			// If configSections is absent the query finds nothing and ConfigSections gains no
			// entries. Entries are added in document order.
			XmlNodeList sectionsNodes = document.SelectNodes(ConfigSectionSectionsNodes, manager);
			if (sectionsNodes != null)
			{
				foreach (XmlElement element in sectionsNodes)
				{
					ConfigSection configSection = new ConfigSection();
					configSection.Name = element.GetAttribute("name");
					configSection.Type = element.GetAttribute("type");
					configSection.AllowLocation = element.GetAttribute("allowLocation");
					configSection.AllowDefinition = element.GetAttribute("allowDefinition");

					model.ConfigSections.Add(configSection);
				}
			}
		}

		private void InitializeRenderExtensions(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNodeList renderExtensionsNodes = document.SelectNodes(RenderExtensionsNodes, manager);
			if (renderExtensionsNodes != null)
			{
				foreach (XmlElement element in renderExtensionsNodes)
				{
					RenderExtension renderExtension = new RenderExtension();
					renderExtension.Name = element.GetAttribute("name");
					renderExtension.Type = element.GetAttribute("type");
					renderExtension.Description = element.GetAttribute("description");
					renderExtension.Visible = element.GetAttribute("visible");

					// Queried relative to the current Extension, so each extension gets only its
					// own parameters. An extension without Parameters keeps an empty
					// ExtensionParameters collection.
					XmlNodeList extensionParametersNodes = element.SelectNodes(ParameterNodes, manager);
					if (extensionParametersNodes != null)
					{
						foreach (XmlElement parameterElement in extensionParametersNodes)
						{
							ExtensionParameter extensionParameter = new ExtensionParameter();
							extensionParameter.Name = parameterElement.GetAttribute("name");
							extensionParameter.Value = parameterElement.GetAttribute("value");

							renderExtension.ExtensionParameters.Add(extensionParameter);
						}
					}

					model.RenderExtensions.Add(renderExtension);
				}
			}
		}

		private void InitializeConnectionStrings(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode addNode = document.SelectSingleNode(ConnectionStringNodes, manager);
			if (addNode != null)
			{
				// Only add children are read. Any other child of connectionStrings is neither
				// loaded nor, by WriteConnectionStrings, removed.
				XmlNodeList nodeList = addNode.SelectNodes(AddNodes, manager);
				if (nodeList != null)
				{
					foreach (XmlElement element in nodeList)
					{
						ConnectionString connectionString = new ConnectionString();

						connectionString.Id = element.GetAttribute("name");
						connectionString.Content = element.GetAttribute("connectionString");
						connectionString.ProviderName = element.GetAttribute("providerName");

						model.ConnectionStrings.Add(connectionString);
					}
				}
			}
		}

		private void InitializeServicesSections(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode serviceNode = document.SelectSingleNode(ServicesSectionNodes, manager);
			if (serviceNode != null)
			{
				XmlNodeList servicesNodeList = serviceNode.SelectNodes(ServiceSectionNodes, manager);
				if (servicesNodeList != null)
				{
					foreach (XmlElement serviceElement in servicesNodeList)
					{
						ServiceSection serviceSection = new ServiceSection();
						serviceSection.Name = serviceElement.GetAttribute("name");
						serviceSection.BehaviorConfiguration = serviceElement.GetAttribute("behaviorConfiguration");

						// Endpoints are read from direct children of each service element only.
						XmlNodeList endPointNodeList = serviceElement.SelectNodes(EndPointNodes, manager);
						if (endPointNodeList != null)
						{
							foreach (XmlElement endPointElement in endPointNodeList)
							{
								EndPointSection endPointSection = new EndPointSection();
								endPointSection.Name = endPointElement.GetAttribute("name");
								endPointSection.Address = endPointElement.GetAttribute("address");
								endPointSection.Binding = endPointElement.GetAttribute("binding");
								endPointSection.Contract = endPointElement.GetAttribute("contract");

								XmlElement endPointIdentityElement = endPointElement.SelectSingleNode(EndPointIdentityNodes, manager) as XmlElement;
								if (endPointIdentityElement != null)
								{
									// An IdentitySection is attached whenever an identity element
									// exists, even if it has no dns child. In that case its Dns
									// stays unset.
									IdentitySection endPointIdentitySection = new IdentitySection();

									XmlElement identityDnsElement = endPointIdentityElement.SelectSingleNode(IdentityDnsNodes, manager) as XmlElement;
									if (identityDnsElement != null)
									{
										DnsSection dnsSection = new DnsSection();
										dnsSection.Value = identityDnsElement.GetAttribute("value");
										endPointIdentitySection.Dns = dnsSection;
									}

									endPointSection.Identity = endPointIdentitySection;
								}

								serviceSection.EndPoints.Add(endPointSection);
							}
						}

						model.Services.Add(serviceSection);
					}
				}
			}
		}

		private void InitializeServiceBehaviorSections(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode behaviorNode = document.SelectSingleNode(ServicesBehaviorsSectionNodes, manager);
			if (behaviorNode != null)
			{
				XmlNodeList behaviorNodeList = behaviorNode.SelectNodes(BehaviorSectionNodes, manager);
				if (behaviorNodeList != null)
				{
					foreach (XmlElement behaviorElement in behaviorNodeList)
					{
						BehaviorSection behaviorSection = new BehaviorSection();
						behaviorSection.Name = behaviorElement.GetAttribute("name");

						// serviceMetadata and serviceDebug are optional. Each one creates its
						// section object only when the element is present, otherwise the property
						// is left unset.
						XmlElement serviceMetadataElement = behaviorElement.SelectSingleNode(ServiceMetadataNodes, manager) as XmlElement;
						if (serviceMetadataElement != null)
						{
							ServiceMetadataSection serviceMetadataSection = new ServiceMetadataSection();
							serviceMetadataSection.HttpGetEnabled = serviceMetadataElement.GetAttribute("httpGetEnabled");

							behaviorSection.ServiceMetadata = serviceMetadataSection;
						}

						XmlElement serviceDebugElement = behaviorElement.SelectSingleNode(ServiceDebugNodes, manager) as XmlElement;
						if (serviceDebugElement != null)
						{
							ServiceDebugSection serviceDebugSection = new ServiceDebugSection();
							serviceDebugSection.IncludeExceptionDetailInFaults = serviceDebugElement.GetAttribute("includeExceptionDetailInFaults");

							behaviorSection.ServiceDebug = serviceDebugSection;
						}

						model.Behaviors.Add(behaviorSection);
					}
				}
			}
		}


		private void WriteConfigReferences(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode configReferenceNode = document.SelectSingleNode(ConfigReferenceNodes, manager);
			// The section is created only when the model has entries to write. An empty or null
			// list with no existing section leaves the document unchanged.
			if (configReferenceNode == null && model.ConfigReferences != null && model.ConfigReferences.Count > 0)
			{
				configReferenceNode = this.CreateChildNode(ConfigReferenceNodes, document, manager);
			}

			if (configReferenceNode != null)
			{
				// Working copy: each matched entry is removed from it, and whatever remains is
				// appended afterwards. When the section exists, ConfigReferences must be non-null
				// because the List constructor copies it.
				List<ConfigReference> configReferences = new List<ConfigReference>(model.ConfigReferences);

				XmlNodeList nodeList = configReferenceNode.SelectNodes(AddRemoveNodes, manager);
				if (nodeList != null)
				{
					foreach (XmlElement element in nodeList)
					{
						// Probe built from the element's action and assembly. Remove uses the
						// element type's equality and removes only one occurrence. Example: two
						// identical add elements in the XML and one equal entry in the model means
						// the first is kept and the second finds nothing left to match, so it is
						// deleted.
						ConfigReference configReference = new ConfigReference();
						configReference.Action = element.LocalName;
						configReference.Assembly = element.GetAttribute("assembly");

						if (!configReferences.Remove(configReference))
						{
							configReferenceNode.RemoveChild(element);
						}
					}
				}

				// Entries left over are new. They are appended after the kept elements, in the
				// namespace of their parent, so they do not pick up an empty xmlns.
				string namespaceUri = configReferenceNode.NamespaceURI;
				foreach (ConfigReference configReference in configReferences)
				{
					XmlElement element = document.CreateElement(configReference.Action, namespaceUri);
					// An empty assembly produces an element without that attribute, which mirrors
					// how the load turns a missing attribute into "".
					if (!string.IsNullOrEmpty(configReference.Assembly))
					{
						element.SetAttribute("assembly", configReference.Assembly);
					}

					configReferenceNode.AppendChild(element);
				}
			}
		}

		private void WriteHttpHandlers(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode httpHandlersNode = document.SelectSingleNode(HttpHandlerNodes, manager);
			if (httpHandlersNode == null && model.HttpHandlers != null && model.HttpHandlers.Count > 0)
			{
				httpHandlersNode = this.CreateChildNode(HttpHandlerNodes, document, manager);
			}

			if (httpHandlersNode != null)
			{
				List<HttpHandler> configHandlers = new List<HttpHandler>(model.HttpHandlers.ToList());

				XmlNodeList nodeList = httpHandlersNode.SelectNodes(AddRemoveNodes, manager);
				if (nodeList != null)
				{
					foreach (XmlElement element in nodeList)
					{
						// The probe carries only action, name and type. Whether a model entry
						// whose path or verb changed still matches depends on how HttpHandler
						// defines equality.
						HttpHandler hadler = new HttpHandler();
						hadler.Action = element.LocalName;
						hadler.Name = element.GetAttribute("name");
						hadler.Type = element.GetAttribute("type");
						if (!configHandlers.Remove(hadler))
						{
							httpHandlersNode.RemoveChild(element);
						}
					}
				}

				string namespaceUri = httpHandlersNode.NamespaceURI;
				foreach (HttpHandler configHandler in configHandlers)
				{
					// Action supplies the element name, so a model entry must hold "add" or
					// "remove" for a valid element to be written.
					XmlElement element = document.CreateElement(configHandler.Action, namespaceUri);
					if (!string.IsNullOrEmpty(configHandler.Name))
					{
						element.SetAttribute("name", configHandler.Name);
					}
					if (!string.IsNullOrEmpty(configHandler.Type))
					{
						element.SetAttribute("type", configHandler.Type);
					}
					if (!string.IsNullOrEmpty(configHandler.Path))
					{
						element.SetAttribute("path", configHandler.Path);
					}
					if (!string.IsNullOrEmpty(configHandler.Verb))
					{
						element.SetAttribute("verb", configHandler.Verb);
					}
					if (!string.IsNullOrEmpty(configHandler.Validate))
					{
						element.SetAttribute("validate", configHandler.Validate);
					}

					httpHandlersNode.AppendChild(element);
				}
			}
		}

		private void WriteServerHandlers(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode serverHandlersNode = document.SelectSingleNode(ServerHandlerNodes, manager);
			if (serverHandlersNode == null && model.ServerHandlers != null && model.ServerHandlers.Count > 0)
			{
				serverHandlersNode = this.CreateChildNode(ServerHandlerNodes, document, manager);
			}

			if (serverHandlersNode != null)
			{
				// Same merge as WriteHttpHandlers. New IIS handler elements can additionally carry
				// preCondition, resourceType and allowPathInfo.
				List<HttpHandler> configHandlers = new List<HttpHandler>(model.ServerHandlers);

				XmlNodeList nodeList = serverHandlersNode.SelectNodes(AddRemoveNodes, manager);
				if (nodeList != null)
				{
					foreach (XmlElement element in nodeList)
					{
						HttpHandler hadler = new HttpHandler();
						hadler.Action = element.LocalName;
						hadler.Name = element.GetAttribute("name");
						hadler.Type = element.GetAttribute("type");
						if (!configHandlers.Remove(hadler))
						{
							serverHandlersNode.RemoveChild(element);
						}
					}
				}

				string namespaceUri = serverHandlersNode.NamespaceURI;
				foreach (HttpHandler configHandler in configHandlers)
				{
					XmlElement element = document.CreateElement(configHandler.Action, namespaceUri);
					if (!string.IsNullOrEmpty(configHandler.Name))
					{
						element.SetAttribute("name", configHandler.Name);
					}
					if (!string.IsNullOrEmpty(configHandler.Type))
					{
						element.SetAttribute("type", configHandler.Type);
					}
					if (!string.IsNullOrEmpty(configHandler.Path))
					{
						element.SetAttribute("path", configHandler.Path);
					}
					if (!string.IsNullOrEmpty(configHandler.Verb))
					{
						element.SetAttribute("verb", configHandler.Verb);
					}
					if (!string.IsNullOrEmpty(configHandler.Validate))
					{
						element.SetAttribute("validate", configHandler.Validate);
					}
					if (!string.IsNullOrEmpty(configHandler.PreCondition))
					{
						element.SetAttribute("preCondition", configHandler.PreCondition);
					}
					if (!string.IsNullOrEmpty(configHandler.ResourceType))
					{
						element.SetAttribute("resourceType", configHandler.ResourceType);
					}
					if (!string.IsNullOrEmpty(configHandler.AllowPathInfo))
					{
						element.SetAttribute("allowPathInfo", configHandler.AllowPathInfo);
					}

					serverHandlersNode.AppendChild(element);
				}
			}
		}

		private void WriteWebServerValidation(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			// system.webServer is created only when the model has validation to write.
			XmlNode webServerNode = document.SelectSingleNode(WebServerNode, manager);
			if (webServerNode == null && model.WebServerValidation != null)
			{
				webServerNode = this.CreateChildNode(WebServerNode, document, manager);
			}

			if (webServerNode != null)
			{
				XmlNode validationNode = webServerNode.SelectSingleNode(ValidationNode, manager);
				if (validationNode != null)
				{
					// Any existing validation element is always dropped. If the model's
					// WebServerValidation is null, this strips the element from the file and
					// nothing replaces it.
					webServerNode.RemoveChild(validationNode);
				}
			}

			WebServerValidation webServerValidation = model.WebServerValidation;
			if (webServerValidation != null)
			{
				// webServerNode is non-null here: either it was found, or the branch above created
				// it because WebServerValidation is non-null.
				string namespaceUri = webServerNode.NamespaceURI;
				// Both the element name and the attribute name come from the model object rather
				// than constants. The attribute is written only when its value is non-empty.
				XmlElement element = document.CreateElement(webServerValidation.XmlElement, namespaceUri);
				if (!string.IsNullOrEmpty(webServerValidation.ValidateIntegratedModeConfigurationValue))
				{
					element.SetAttribute(webServerValidation.ValidateIntegratedModeConfigurationAttribute, webServerValidation.ValidateIntegratedModeConfigurationValue);
				}

				webServerNode.AppendChild(element);
			}
		}

		private void WriteConfigSections(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode configSectionNode = document.SelectSingleNode(ConfigSectionNodes, manager);
			if (configSectionNode == null && model.ConfigSections != null && model.ConfigSections.Count > 0)
			{
				configSectionNode = this.CreateChildNode(ConfigSectionNodes, document, manager);
			}

			if (configSectionNode != null)
			{
				List<ConfigSection> configSections = new List<ConfigSection>(model.ConfigSections);

				// The probe uses name and type only, so an existing section with the same name and
				// type is kept even if allowLocation or allowDefinition differ in the model.
				XmlNodeList nodeList = configSectionNode.SelectNodes(ConfigSectionSectionNodes, manager);
				if (nodeList != null)
				{
					foreach (XmlElement element in nodeList)
					{
						ConfigSection configSection = new ConfigSection();
						configSection.Name = element.GetAttribute("name");
						configSection.Type = element.GetAttribute("type");

						if (!configSections.Remove(configSection))
						{
							configSectionNode.RemoveChild(element);
						}
					}
				}

				string namespaceUri = configSectionNode.NamespaceURI;
				foreach (ConfigSection configSection in configSections)
				{
					// New entries are always written as section elements inside configSections.
					XmlElement element = document.CreateElement("section", namespaceUri);
					if (!string.IsNullOrEmpty(configSection.Name))
					{
						element.SetAttribute("name", configSection.Name);
					}
					if (!string.IsNullOrEmpty(configSection.Type))
					{
						element.SetAttribute("type", configSection.Type);
					}
					if (!string.IsNullOrEmpty(configSection.AllowLocation))
					{
						element.SetAttribute("allowLocation", configSection.AllowLocation);
					}
					if (!string.IsNullOrEmpty(configSection.AllowDefinition))
					{
						element.SetAttribute("allowDefinition", configSection.AllowDefinition);
					}

					configSectionNode.AppendChild(element);
				}
			}
		}

		private void WriteRenderExtensions(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode renderExtensionsNode = document.SelectSingleNode(RenderNodes, manager);
			if (renderExtensionsNode == null && model.RenderExtensions != null && model.RenderExtensions.Count > 0)
			{
				renderExtensionsNode = this.CreateChildNode(RenderNodes, document, manager);
			}

			if (renderExtensionsNode != null)
			{
				List<RenderExtension> renderExtensions = new List<RenderExtension>(model.RenderExtensions);

				XmlNodeList nodeList = renderExtensionsNode.SelectNodes(RenderExtensionNodes, manager);
				if (nodeList != null)
				{
					foreach (XmlElement element in nodeList)
					{
						// Extensions are matched on name and type. A kept element retains its
						// existing description, visibility and parameters unchanged.
						RenderExtension renderExtension = new RenderExtension();
						renderExtension.Name = element.GetAttribute("name");
						renderExtension.Type = element.GetAttribute("type");

						if (!renderExtensions.Remove(renderExtension))
						{
							renderExtensionsNode.RemoveChild(element);
						}
					}
				}

				string namespaceUri = renderExtensionsNode.NamespaceURI;
				foreach (RenderExtension renderExtension in renderExtensions)
				{
					XmlElement element = document.CreateElement("Extension", namespaceUri);
					if (!string.IsNullOrEmpty(renderExtension.Name))
					{
						element.SetAttribute("name", renderExtension.Name);
					}
					if (!string.IsNullOrEmpty(renderExtension.Type))
					{
						element.SetAttribute("type", renderExtension.Type);
					}
					if (!string.IsNullOrEmpty(renderExtension.Description))
					{
						element.SetAttribute("description", renderExtension.Description);
					}
					if (!string.IsNullOrEmpty(renderExtension.Visible))
					{
						element.SetAttribute("visible", renderExtension.Visible);
					}

					// The Parameters wrapper is emitted only for a non-empty collection, which
					// must be non-null for the Count check.
					if (renderExtension.ExtensionParameters.Count > 0)
					{
						XmlElement extensionParametersElement = document.CreateElement("Parameters", namespaceUri);
						foreach (ExtensionParameter extensionParameter in renderExtension.ExtensionParameters)
						{
							XmlElement parameterElement = document.CreateElement("Parameter", namespaceUri);
							if (!string.IsNullOrEmpty(extensionParameter.Name))
							{
								parameterElement.SetAttribute("name", extensionParameter.Name);
							}

							if (!string.IsNullOrEmpty(extensionParameter.Value))
							{
								parameterElement.SetAttribute("value", extensionParameter.Value);
							}

							extensionParametersElement.AppendChild(parameterElement);
						}

						element.AppendChild(extensionParametersElement);
					}

					renderExtensionsNode.AppendChild(element);
				}
			}
		}

		private void WriteConnectionStrings(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode connectionStringNode = document.SelectSingleNode(ConnectionStringNodes, manager);
			if (connectionStringNode == null && model.ConnectionStrings != null && model.ConnectionStrings.Count > 0)
			{
				connectionStringNode = this.CreateChildNode(ConnectionStringNodes, document, manager);
			}

			if (connectionStringNode != null)
			{
				List<ConnectionString> configConnStrings = new List<ConnectionString>(model.ConnectionStrings);

				XmlNodeList nodeList = connectionStringNode.SelectNodes(AddNodes, manager);
				if (nodeList != null)
				{
					foreach (XmlElement element in nodeList)
					{
						// The probe includes all three attributes. Example: changing only the
						// connection string text of entry "Db" means the old element finds no
						// match and is deleted, and the changed entry is appended as a new add
						// element at the end.
						ConnectionString connString = new ConnectionString();
						connString.Id = element.GetAttribute("name");
						connString.Content = element.GetAttribute("connectionString");
						connString.ProviderName = element.GetAttribute("providerName");

						if (!configConnStrings.Remove(connString))
						{
							connectionStringNode.RemoveChild(element);
						}
					}
				}

				string namespaceUri = connectionStringNode.NamespaceURI;
				foreach (ConnectionString connString in configConnStrings)
				{
					XmlElement element = document.CreateElement("add", namespaceUri);
					// Unlike the other writers, all three attributes are set without an emptiness
					// check.
					element.SetAttribute("name", connString.Id);
					element.SetAttribute("connectionString", connString.Content);
					element.SetAttribute("providerName", connString.ProviderName);

					connectionStringNode.AppendChild(element);
				}
			}
		}

		private void WriteServicesSections(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode serviceNode = document.SelectSingleNode(ServicesSectionNodes, manager);
			if (serviceNode == null && model.Services != null && model.Services.Count > 0)
			{
				serviceNode = this.CreateChildNode(ServicesSectionNodes, document, manager);
			}

			if (serviceNode != null)
			{
				List<ServiceSection> serviceSections = new List<ServiceSection>(model.Services);

				XmlNodeList serviceNodesList = serviceNode.SelectNodes(ServiceSectionNodes, manager);
				if (serviceNodesList != null)
				{
					foreach (XmlElement serviceElement in serviceNodesList)
					{
						// Matching runs against model.Services, not the working copy. Two XML
						// services with the same name and behaviorConfiguration both match one
						// model entry and are both kept, while Remove consumes that entry only
						// once.
						ServiceSection serviceSection = model.Services.FirstOrDefault(t => t.Name == serviceElement.GetAttribute("name") && t.BehaviorConfiguration == serviceElement.GetAttribute("behaviorConfiguration"));
						if (serviceSection != null)
						{
							// A kept service keeps its own attributes. Only its endpoint children
							// are merged against the matched model entry.
							this.WriteServiceSectionEndPointSections(serviceSection, serviceElement, document, manager);

							serviceSections.Remove(serviceSection);
						}
						else
						{
							serviceNode.RemoveChild(serviceElement);
						}
					}
				}

				string namespaceUri = serviceNode.NamespaceURI;
				foreach (ServiceSection serviceSection in serviceSections)
				{
					XmlElement serviceElement = document.CreateElement("service", namespaceUri);
					serviceElement.SetAttributeValue("name", serviceSection.Name);
					serviceElement.SetAttributeValue("behaviorConfiguration", serviceSection.BehaviorConfiguration);

					// A new service element has no children yet, so every endpoint of the entry is
					// appended by the same merge routine.
					this.WriteServiceSectionEndPointSections(serviceSection, serviceElement, document, manager);

					serviceNode.AppendChild(serviceElement);
				}
			}
		}

		private void WriteServiceSectionEndPointSections(ServiceSection serviceSection, XmlElement containerNode, XmlDocument document, XmlNamespaceManager manager)
		{
			// Working copy of the service's endpoints. Existing endpoint elements are matched on
			// name, address, binding and contract together.
			List<EndPointSection> endPointSections = new List<EndPointSection>(serviceSection.EndPoints);

			XmlNodeList endPointNodeList = containerNode.SelectNodes(EndPointNodes, manager);
			if (endPointNodeList != null)
			{
				foreach (XmlElement endPointElement in endPointNodeList)
				{
					// A matched endpoint element is left as is, so its identity child is neither
					// compared nor rewritten.
					EndPointSection endPointSection = serviceSection.EndPoints.FirstOrDefault(t => t.Name == endPointElement.GetAttribute("name") && t.Address == endPointElement.GetAttribute("address") && t.Binding == endPointElement.GetAttribute("binding") && t.Contract == endPointElement.GetAttribute("contract"));
					if (endPointSection != null)
					{
						endPointSections.Remove(endPointSection);
					}
					else
					{
						containerNode.RemoveChild(endPointElement);
					}
				}
			}

			string namespaceUri = containerNode.NamespaceURI;
			foreach (EndPointSection endPointSection in endPointSections)
			{
				XmlElement endPointElement = document.CreateElement("endpoint", namespaceUri);
				endPointElement.SetAttributeValue("name", endPointSection.Name);
				endPointElement.SetAttributeValue("address", endPointSection.Address);
				endPointElement.SetAttributeValue("binding", endPointSection.Binding);
				endPointElement.SetAttributeValue("contract", endPointSection.Contract);
				// Identity and dns are written only for new endpoints whose Dns value is
				// non-empty. An identity without dns is not emitted.
				if (endPointSection.Identity != null && endPointSection.Identity.Dns != null && !string.IsNullOrEmpty(endPointSection.Identity.Dns.Value))
				{
					// Each child takes its parent's namespace URI, which is the service element's,
					// keeping the whole subtree in one namespace.
					string endPointNamespaceUri = endPointElement.NamespaceURI;
					XmlElement endPointIdentityElement = document.CreateElement("identity", endPointNamespaceUri);

					string dnsElementNamespaceUri = endPointIdentityElement.NamespaceURI;
					XmlElement dnsElement = document.CreateElement("dns", dnsElementNamespaceUri);
					dnsElement.SetAttributeValue("value", endPointSection.Identity.Dns.Value);

					endPointIdentityElement.AppendChild(dnsElement);

					endPointElement.AppendChild(endPointIdentityElement);
				}

				containerNode.AppendChild(endPointElement);
			}
		}

		private void WriteServiceBehaviorSections(ConfigFileModel model, XmlDocument document, XmlNamespaceManager manager)
		{
			XmlNode behaviorNode = document.SelectSingleNode(ServicesBehaviorsSectionNodes, manager);
			if (behaviorNode == null && model.Behaviors != null && model.Behaviors.Count > 0)
			{
				behaviorNode = this.CreateChildNode(ServicesBehaviorsSectionNodes, document, manager);
			}

			if (behaviorNode != null)
			{
				List<BehaviorSection> behaviorSections = new List<BehaviorSection>(model.Behaviors);
				XmlNodeList behaviorNodeList = behaviorNode.SelectNodes(BehaviorSectionNodes, manager);
				if (behaviorNodeList != null)
				{
					foreach (XmlElement behaviorElement in behaviorNodeList)
					{
						// Behaviors are matched by name alone. A kept behavior element's
						// serviceMetadata and serviceDebug children are not updated from the
						// model.
						BehaviorSection behaviorSection = model.Behaviors.FirstOrDefault(t => t.Name == behaviorElement.GetAttribute("name"));
						if (behaviorSection != null)
						{
							behaviorSections.Remove(behaviorSection);
						}
						else
						{
							behaviorNode.RemoveChild(behaviorElement);
						}
					}
				}

				string behaviorNamespaceUri = behaviorNode.NamespaceURI;
				foreach (BehaviorSection behaviorSection in behaviorSections)
				{
					XmlElement behaviorElement = document.CreateElement("behavior", behaviorNamespaceUri);

					string behaviorElementNamespaceUri = behaviorElement.NamespaceURI;
					behaviorElement.SetAttributeValue("name", behaviorSection.Name);
					// Each child element is emitted only when the corresponding section object is
					// set, mirroring the optional read on load.
					if (behaviorSection.ServiceMetadata != null)
					{
						XmlElement metadataBehaviorElement = document.CreateElement("serviceMetadata", behaviorElementNamespaceUri);
						metadataBehaviorElement.SetAttributeValue("httpGetEnabled", behaviorSection.ServiceMetadata.HttpGetEnabled);

						behaviorElement.AppendChild(metadataBehaviorElement);
					}
					if (behaviorSection.ServiceDebug != null)
					{
						XmlElement debugBehaviorElement = document.CreateElement("serviceDebug", behaviorElementNamespaceUri);
						debugBehaviorElement.SetAttributeValue("includeExceptionDetailInFaults", behaviorSection.ServiceDebug.IncludeExceptionDetailInFaults);

						behaviorElement.AppendChild(debugBehaviorElement);
					}

					behaviorNode.AppendChild(behaviorElement);
				}
			}
		}


		/// <summary>
		/// Creates the specified path from the given root node.
		/// The given parameters cannot be null, if it is null a <see cref="ArgumentException"/> or <see cref="ArgumentNullException"/> will be thrown.
		/// For example, if the path = "configuration/connectionStrings" and the given node doesn't have any of them the 
		/// result will be "&lt;configuration&gt;&lt;connectionStrings \&gt;&lt;/configuration&gt;".
		/// </summary>
		/// <param name="path">The relative path from the given node, if it is null or empty a <see cref="ArgumentException"/> will be thrown</param>
		/// <param name="rootNode">The node to start searching from, if it is null a <see cref="ArgumentNullException"/> will be thrown</param>
		/// <param name="nsmgr">The <see cref="XmlNamespaceManager"/> used to query the document or the root node</param>
		/// <returns>The deepest node or created node</returns>
		/// <exception cref="ArgumentException">if the given <paramref name="path"/> is empty string</exception>
		/// <exception cref="ArgumentNullException">if the given <paramref name="rootNode"/> is null</exception>
		/// <exception cref="ArgumentNullException">if the given <paramref name="nsmgr"/> is null</exception>
		/// <exception cref="InvalidOperationException">if the document cannot be initialized when the given node is not <see cref="XmlDocument"/> and the <see cref="XmlNode.OwnerDocument"/> property is not set. When this exception occur, it will reconfirm that the behavior of <paramref name="rootNode"/> OwnerDocument is not right</exception>
		private XmlNode CreateChildNode(string path, XmlNode rootNode, XmlNamespaceManager nsmgr)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentException("The given parameter cannot be null or empty string.", "path");
			}

			if (rootNode == null)
			{
				throw new ArgumentNullException("rootNode", "The given parameter cannot be null.");
			}

			if (nsmgr == null)
			{
				throw new ArgumentNullException("nsmgr", "The given parameter cannot be null.");
			}

			// New elements must be created by the owning document. A document passed directly is
			// its own owner, because its OwnerDocument is null.
			XmlDocument document = rootNode as XmlDocument;
			if (document == null)
			{
				document = rootNode.OwnerDocument;
			}

			if (document == null)
			{
				throw new InvalidOperationException(string.Format("The document cannot be found. The given parameter '{0}' has no OwnerDocument property set and it is not a XmlDocument.", "rootNode"));
			}

			// Fast path: if the whole path already exists, it is returned and nothing is created.
			XmlNode resultNode = rootNode.SelectSingleNode(path, nsmgr);
			if (resultNode != null)
			{
				return resultNode;
			}

			char[] separators = new char[] { '/' };
			char[] namespaceDelimiters = new char[] { ':' };

			// Backslashes are treated as separators, so "a\b" and "a/b" build the same chain.
			// Empty segments from doubled separators are dropped.
			path = path.Replace('\\', separators[0]);

			string[] subPaths = path.Split(separators, StringSplitOptions.RemoveEmptyEntries);
			string subPath = null;
			string nodeName = null;

			for (int i = 0; i < subPaths.Length; i++)
			{
				subPath = subPaths[i];
				// The element name is the text after the last colon. For example "cfg:system.web"
				// gives "system.web", and an unprefixed segment is used whole.
				nodeName = subPath.Split(namespaceDelimiters, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();

				// Reached only by a segment made entirely of colons, since empty segments were
				// already removed.
				if (string.IsNullOrEmpty(nodeName))
				{
					throw new InvalidOperationException(string.Format("The '{0}' parameter contains an node with invalid name '{1}", "path", subPath));
				}

				// Each segment is queried relative to the node reached so far, so the path is
				// walked one level at a time.
				resultNode = rootNode.SelectSingleNode(subPath, nsmgr);

				if (resultNode != null)
				{
					rootNode = resultNode;
				}
				else
				{
					// Missing levels are created in the current node's namespace and become the
					// next parent. Example: for
					// cfg:configuration/cfg:system.serviceModel/cfg:services with only
					// configuration present, system.serviceModel is appended to configuration,
					// then services to it, and services is returned.
					XmlNode newNode = document.CreateElement(nodeName, rootNode.NamespaceURI);
					rootNode.AppendChild(newNode);

					rootNode = newNode;
				}
			}

			// Returns the node for the last segment, whether found or newly created.
			return rootNode;
		}
	}
}
