/*
 * Generates a plain WCF service with its contract interface and registers it in the web project's
 * configuration. Settings must carry a service name, and the full names of the service and
 * interface are built from the code-behind project's default namespace. Generation runs in a fixed
 * order: interface code file, .svc markup, code-behind, then the web.config entries. Each step
 * stops the chain with false when it fails. Config entries are added only when no service of the
 * same name exists, so running generation again does not duplicate them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Common.UI.ExceptionHandling;

namespace Telerik.OpenAccess.DSW
{
	public class PlainServiceGenerationEngine : ServiceGenerationDtoEngine
	{
		#region Constants
		/// <summary>
		/// The same name is written as the service's BehaviorConfiguration and as the behavior's
		/// own name; the two must stay equal for the service to pick up the behavior.
		/// </summary>
		private static readonly string BehaviorName = "ServiceBehavior";
		#endregion

		#region ServiceGenerationEngineCore

		protected override void CheckSettings(ServiceGenerationSettings settings)
		{
			// The name check comes before the base checks because the name resolvers and code
			// generation options below assume a non-empty service name.
			if (string.IsNullOrEmpty(settings.ServiceName))
			{
				throw new InvalidOperationException(ExceptionMessages.CheckSettingsServiceNameNullOrEmpty);
			}

			base.CheckSettings(settings);
		}

		protected override void InitializeCodeGenerationOptions(ServiceGenerationSettings settings)
		{
			base.InitializeCodeGenerationOptions(settings);

			// The base options are added first, then the short and full service name, so templates
			// can refer to both.
			string serviceFullName = this.GetServiceFullName(settings);
			this.CodeGenerationOptions.Add(CodeGenerationArguments.ServiceName, new PropertyData(settings.ServiceName, settings.ServiceName.GetType()));
			this.CodeGenerationOptions.Add(CodeGenerationArguments.ServiceFullName, new PropertyData(serviceFullName, serviceFullName.GetType()));
		}

		protected override bool GenerateServiceFiles(ServiceGenerationSettings settings)
		{
			string serviceInterfaceFullName = this.GetServiceInterfaceFullName(settings);
			string serviceFullName = this.GetServiceFullName(settings);

			// The interface file is generated first; a failure here leaves no .svc or code-behind
			// file behind.
			bool result = this.GenerateCodeFiles(settings);
			if (!result)
			{
				return false;
			}

			var serviceFile = this.GenerateMarkupFile(settings, "PlainDataService.svc.tt", settings.ServiceName);
			if (serviceFile == null)
			{
				return false;
			}

			result = this.GenerateServiceCodeBehindFile(serviceFile, settings, "PlainDataService.tt", settings.ServiceName);
			if (!result)
			{
				return false;
			}

			// Web.config is touched only after every file was generated successfully.
			this.AddServiceConfigSectionsInWebConfig(serviceFullName, serviceInterfaceFullName, settings.WebOutputProject);
			return true;
		}

		private bool GenerateCodeFiles(ServiceGenerationSettings settings)
		{
			return this.GenerateCodeFile(settings, "PlainIDataService.tt", settings.CodeBehindProject, this.GetServiceInterfaceName(settings));
		}
		#endregion

		#region Resolvers

		/// <summary>
		/// For default namespace "Shop.Services" and service "Orders" this yields
		/// "Shop.Services.Orders"; with an empty namespace it yields just "Orders".
		/// </summary>
		private string GetServiceFullName(ServiceGenerationSettings settings)
		{
			bool isNullNamespace = string.IsNullOrEmpty(settings.CodeBehindProject.DefaultNamespace);
			if (isNullNamespace)
			{
				return settings.ServiceName;
			}

			return string.Format("{0}.{1}", settings.CodeBehindProject.DefaultNamespace, settings.ServiceName);
		}

		/// <summary>
		/// Follows the same rule as the service name, so the example above yields
		/// "Shop.Services.IOrders".
		/// </summary>
		private string GetServiceInterfaceFullName(ServiceGenerationSettings settings)
		{
			bool isNullNamespace = string.IsNullOrEmpty(settings.CodeBehindProject.DefaultNamespace);
			if (isNullNamespace)
			{
				return this.GetServiceInterfaceName(settings);
			}

			return string.Format("{0}.{1}", settings.CodeBehindProject.DefaultNamespace, this.GetServiceInterfaceName(settings));
		}

		/// <summary>
		/// The interface name is always the service name with a leading "I", for example "IOrders".
		/// </summary>
		private string GetServiceInterfaceName(ServiceGenerationSettings settings)
		{
			return string.Format("I{0}", settings.ServiceName);
		}

		private void AddServiceConfigSectionsInWebConfig(string serviceFullName, string serviceInterfaceFullName, IProject destinationProject)
		{
			if (string.IsNullOrEmpty(serviceFullName))
			{	
				throw new ArgumentNullException("serviceFullName", ExceptionMessages.ArgumentNullOrEmptyString);
			}

			if (string.IsNullOrEmpty(serviceInterfaceFullName))
			{
				throw new ArgumentNullException("serviceInterfaceFullName", ExceptionMessages.ArgumentNullOrEmptyString);
			}

			if (destinationProject == null)
			{
				throw new ArgumentNullException("destinationProject", ExceptionMessages.ArgumentNull);
			}

			List<IConfigFile> configFiles = new List<IConfigFile>();
			// Only items that implement IConfigFile are kept; a null ProjectItems collection
			// leaves the list empty, so a new Web.config is created.
			if (destinationProject.ProjectItems != null)
			{
				foreach (var projectItem in destinationProject.ProjectItems)
				{
					if (projectItem == null)
					{
						continue;
					}

					var configFile = projectItem as IConfigFile;
					if (configFile != null)
					{
						configFiles.Add(configFile);
					}
				}
			}

			// The file name is matched without regard to case, so "Web.config" and "web.config"
			// are both found, and the first match wins.
			var webConfig = configFiles.FirstOrDefault(t => t.Name != null && t.Name.Equals("web.config", StringComparison.OrdinalIgnoreCase));
			if (webConfig == null)
			{
				// With no existing file, the sections are built into a fresh model and the new
				// file is added to the project with that model.
				var fileModel = new ConfigFileModel();
				this.PopulateModelWithServiceConfigSections(serviceFullName, serviceInterfaceFullName, fileModel);
				webConfig = new VsConfigFile("Web.config", fileModel);
				destinationProject.AddProjectItem(webConfig);
			}
			else
			{
				// Setting the content source to the model parsed from the file makes the new
				// sections merge with the existing ones; SubmitModelChanges then writes the merged
				// model back.
				webConfig.DefaultContentSource = DefaultContentSource.ParsedModelFromFile;
				this.PopulateModelWithServiceConfigSections(serviceFullName, serviceInterfaceFullName, webConfig.Model);
				webConfig.SubmitModelChanges();
			}
		}

		private void PopulateModelWithServiceConfigSections(string serviceFullName, string serviceInterfaceFullName, ConfigFileModel model)
		{
			if (string.IsNullOrEmpty(serviceFullName))
			{
				throw new ArgumentNullException("serviceFullName", ExceptionMessages.ArgumentNullOrEmptyString);
			}

			if (string.IsNullOrEmpty(serviceInterfaceFullName))
			{
				throw new ArgumentNullException("serviceInterfaceFullName", ExceptionMessages.ArgumentNullOrEmptyString);
			}

			if (model == null)
			{
				throw new ArgumentNullException("model", ExceptionMessages.ArgumentNull);
			}

			// A service already registered under the same name, compared without regard to case,
			// leaves the model untouched, including its behaviors.
			if (!model.Services.Any(t => t.Name != null && t.Name.Equals(serviceFullName, StringComparison.OrdinalIgnoreCase)))
			{
				model.Services.Add(new ServiceSection
				{
					Name = serviceFullName,
					BehaviorConfiguration = BehaviorName,
					EndPoints =
					{
						new EndPointSection
						{
							// The contract endpoint uses basicHttpBinding at the service's own
							// address, and the second endpoint exposes metadata at the relative
							// address "mex".
							Address = string.Empty,
							Binding = "basicHttpBinding",
							Contract = serviceInterfaceFullName,
							Identity = new IdentitySection { Dns = new DnsSection { Value = "localhost" } },
						},
						new EndPointSection
						{
							Address = "mex",
							Binding = "mexHttpBinding",
							Contract = "IMetadataExchange",
						},
					}
				});

				// A behavior with the shared name is added only when none exists, so an existing
				// ServiceBehavior, possibly with other settings, is kept as it is.
				if (!model.Behaviors.Any(t => t.Name != null && t.Name.Equals(BehaviorName, StringComparison.OrdinalIgnoreCase)))
				{
					model.Behaviors.Add(new BehaviorSection
					{
						Name = BehaviorName,
						ServiceMetadata = new ServiceMetadataSection { HttpGetEnabled = "true" },
						ServiceDebug = new ServiceDebugSection { IncludeExceptionDetailInFaults = "false" }
					});
				}
			}
		}
		#endregion

		#region Constructors

		public PlainServiceGenerationEngine()
		{
		}

		#endregion
	}
}
