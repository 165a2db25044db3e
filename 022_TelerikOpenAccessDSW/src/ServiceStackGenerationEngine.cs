/*
 * Generates a ServiceStack web service from the selected persistent entities by rendering T4
 * templates into three projects: a DTO class library that it finds or creates, the code-behind
 * project and the web host project. CheckPrerequisites validates the host project first.
 * GenerateServiceCore then wires the project references, builds a CodeDom model from the context
 * metadata and, for each selected entity, renders DTO, message and service files, then the shared
 * query, repository and app-host files. Each generator writes its template inputs into the shared
 * CodeGenerationOptions dictionary just before it calls GenerateCodeFile, so keys such as
 * CodeFileNamespace and ServiceName are overwritten from call to call. CompleteGeneration runs
 * later and installs the configured NuGet packages, using the DTO project stored during
 * GenerateServiceCore.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.DSW.AddIns;
using Telerik.OpenAccess.DSW.AddIns.ServiceGenerationAddIns;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.UI;
using Language = Telerik.OpenAccess.Extensibility.Contracts.Language;
using PropertyData = Telerik.OpenAccess.Extensibility.PropertyData;

namespace Telerik.OpenAccess.DSW
{
	public class ServiceStackGenerationEngine : ServiceGenerationEngine, INotifyPropertyChanged
	{
		/// <summary>
		/// Typed copy of the configuration; the RealConfiguration setter keeps this field and the
		/// base Configuration pointing at the same object.
		/// </summary>
		private ServiceStackServiceConfiguration _readlConfiguration;
		/// <summary>
		/// Null until GenerateServiceCore assigns it; the DTO, message, query and app-host
		/// generators and CompleteGeneration all read it afterwards.
		/// </summary>
		private IProject dtoOutputProject;

		public ServiceStackGenerationEngine() : base()
		{
			// These GAC references are added to the code-behind project at the end of
			// GenerateServiceCore through AddGacReferences.
			this.CodeBehindGacReferences.Add(@"Telerik.OpenAccess.dll");
			this.CodeBehindGacReferences.Add("Telerik.OpenAccess.35.Extensions.dll");

			// Assigned through the property rather than the field, so the base class Configuration
			// receives the same instance. CompleteGeneration passes the same package names again
			// as literal strings.
			this.RealConfiguration = new ServiceStackServiceConfiguration
			{
			    ServiceStackNuGetPackageName = "ServiceStack",
			    ServiceStackNuGetPackageUrl = new Uri("http://www.nuget.org/packages/ServiceStack/", UriKind.Absolute),
				ServiceStackNuGetPackageLicenseUrl = new Uri("https://servicestack.net/terms", UriKind.Absolute),

			    ServiceStackInterfacesNuGetPackageName = "ServiceStack.Interfaces",
		        ServiceStackInterfacesNuGetPackageUrl = new Uri("https://www.nuget.org/packages/ServiceStack.Interfaces/", UriKind.Absolute),
		        ServiceStackInterfacesNuGetPackageLicenseUrl = new Uri("http://servicestack.net/terms", UriKind.Absolute),

			    DynamicLinqNuGetPackageName = "System.Linq.Dynamic",
			    DynamicLinqNuGetPackageUrl = new Uri("http://www.nuget.org/packages/System.Linq.Dynamic/", UriKind.Absolute),
			    DynamicLinqNuGetPackageLicenseUrl = new Uri("http://opensource.org/licenses/ms-pl", UriKind.Absolute),
			};
		}

		protected ServiceStackServiceConfiguration RealConfiguration
		{
			get
			{
				return this._readlConfiguration;
			}

			set
			{
				this._readlConfiguration = value;
				// Both references share one object, so a flag changed through Configuration is
				// also seen through RealConfiguration.
				this.Configuration = value;
			}
		}

		protected IProject DtoOutputProject
		{
			get { return this.dtoOutputProject; }
			set { this.dtoOutputProject = value; }
		}

		/// <summary>
		/// Collects every incompatibility instead of stopping at the first one, then appends the
		/// base class checks. An empty result means generation can go on. Throws
		/// ArgumentNullException when stateService is null.
		/// </summary>
		public override IEnumerable<string> CheckPrerequisites(IWorkflowStateService stateService)
		{
			if (stateService == null)
			{
				throw new ArgumentNullException("stateService");
			}

			// The solution and the target project name come from workflow state under
			// DswWorkflowProvider keys. The project is matched by UniqueName, not by Name.
			var currentSolution = stateService.GetValue(DswWorkflowProvider.SolutionAddInKey) as ISolution;

			string targetWebProjectName = stateService.GetValue(DswWorkflowProvider.SelectedOutputWebProjectNameAddInKey) as string;
			var selectedOutputProject = currentSolution.GetAllProjects()
				.FirstOrDefault(proj => proj.UniqueName == targetWebProjectName);

			List<string> errorMessages = new List<string>();

            // Web Site projects are rejected outright. The framework check sits in the else
            // branch, so a Web Site project produces one host error, not two.
            if (selectedOutputProject is VsWebSiteProject)
            {
                errorMessages.Add("Incompatible Host Project: Web Site projects cannot be used to host ServiceStack service.");
            }
		    else if (selectedOutputProject.TargetFrameworkVersion.Major < 4)
			{
                errorMessages.Add("Incompatible Host Project: Project should target Microsoft .Net Framework 4.0 or later");
            }

			// Reported independently of the project checks, so it can appear alongside them.
			if (!NugetInstaller.IsServiceAvailable)
			{
				errorMessages.Add(ErrorMessages.NuGetPackageManagerUpdateRequired);
			}

            // Any non-empty string returned by the validator counts as an error message for
            // Global.asax.
            var globalValidator = new GlobalAsaxPresenceValidator();
            var gvError = globalValidator.Validate(selectedOutputProject);
            if (!string.IsNullOrEmpty(gvError))
            {
                errorMessages.Add(gvError);
            }

            // The host must contain a Web.config that is a VsConfigFile, because
            // EnsureConfiguration later edits that file's model.
            var selectedConfigFile = selectedOutputProject.ProjectItems.FirstOrDefault(item => item.Name == "Web.config");
            if (null == selectedConfigFile || !(selectedConfigFile is VsConfigFile))
            {
                errorMessages.Add("Incompatible Host Project: there is not Web.config file");
            }

            // Base class messages go last, so host-specific problems are listed first.
            errorMessages.AddRange(base.CheckPrerequisites(stateService));
			return errorMessages;
		}

		/// <summary>
		/// The base initialization runs first, then both the plain and the namespace-qualified
		/// service names are added. For example, ServiceName "Order" in a project with default
		/// namespace "Shop.Web" gives the ServiceFullName "Shop.Web.Order".
		/// </summary>
		protected override void InitializeCodeGenerationOptions(ServiceGenerationSettings settings)
		{
			base.InitializeCodeGenerationOptions(settings);
			var serviceName = this.GetServiceFullName(settings);
			this.CodeGenerationOptions.Add(CodeGenerationArguments.ServiceName, new PropertyData(settings.ServiceName, settings.ServiceName.GetType()));
			this.CodeGenerationOptions.Add(CodeGenerationArguments.ServiceFullName, new PropertyData(serviceName, serviceName.GetType()));
		}

		private string GetServiceFullName(ServiceGenerationSettings settings)
		{
			// A null or empty default namespace returns the bare name, which avoids a leading dot.
			bool isAnonimus = string.IsNullOrEmpty(settings.CodeBehindProject.DefaultNamespace);
			if (isAnonimus)
			{
				return settings.ServiceName;
			}

			return string.Format("{0}.{1}", settings.CodeBehindProject.DefaultNamespace, settings.ServiceName);
		}

		protected override bool GenerateServiceCore(ServiceGenerationSettings settings)
		{
            // This must run first: every generator below reads the DTO project's namespace or
            // writes files into it.
            this.DtoOutputProject = this.FindOrCreateDtoProject(settings);
            // Both the code-behind and the web project get a reference to the DTO library.
            this.AddProjectReference(settings.CodeBehindProject, this.DtoOutputProject); 
		    this.AddProjectReference(settings.WebOutputProject, this.DtoOutputProject); 

			// The CodeDom model is always built with a C# language context, whatever language the
			// host project uses.
			MetadataContainer metaModel = this.CodeGenerationOptions[CodeGenerationArguments.SelectedContextMetadata].Value as MetadataContainer;
			MetaModelCodeGenUtilities generationUtilities = new MetaModelCodeGenUtilities(LanguageContext.CreateCSharpContext()); 

			CodeDom codeGenModel = generationUtilities.GetCodeGenModel(metaModel);
			// Classes from all namespaces are flattened into one sequence. Entities are later
			// matched to classes by simple name only.
			var serviceGenerationClasses = codeGenModel.Namespaces.SelectMany(ns => ns.Classes); 

            var allSelectedEntities = settings.SelectedEntities.Select(entity => entity.PersistentType.Name).ToList(); 
            this.CodeGenerationOptions["SelectedEntitiesNames"] = new PropertyData(allSelectedEntities, allSelectedEntities.GetType());           

			// Lists the model classes whose names match no selected entity. For example, a model
			// with Order, Customer and Product where only Order is selected gives [Customer,
			// Product].
			var allNotSelectedEntities = serviceGenerationClasses.Where(
				codeClass => !settings.SelectedEntities.Exists(entity => entity.PersistentType.Name == codeClass.Name)).Select(codeClass => codeClass.Name).ToList();
		
            this.CodeGenerationOptions["NotSelectedEntitiesNames"] = new PropertyData(allNotSelectedEntities, allNotSelectedEntities.GetType());  

			// Each flag starts true and is combined with &&, so after one failure the
			// short-circuit skips that kind of file for the remaining entities, while the other
			// two kinds keep being generated. If GenerateDto fails for the second of three
			// entities, the third gets no DTO but still gets its messages and service.
			var dtoGenResult = true;
			var entityMessageGenResult = true;
			var serviceGenResult = true;

			foreach (Entity entity in settings.SelectedEntities)
			{
				dtoGenResult = dtoGenResult && this.GenerateDto(settings, entity, serviceGenerationClasses);
				entityMessageGenResult = entityMessageGenResult && this.GenerateMessage(settings, entity, serviceGenerationClasses);
				serviceGenResult = serviceGenResult && this.GenerateServiceStackService(settings, entity, serviceGenerationClasses);
			}

		    // These shared files are generated once, even when no entity is selected.
		    var queryRequestGenResult = this.GenerateIQueryRequest(settings);
		    var baseRepositoryGenResult = this.GenerateBaseRepository(settings);
		    var dynamicQueryInfoGenResult = this.GenerateDynamicQueryInfo(settings);
		
		    var factoryGenResult = true;
		    var appHostGenResult = true;
		    var applicationFileResult = true;
		    var configFileResult = true;

		    // Patching Global.asax, generating the repositories and the AppHost, and editing
		    // Web.config happen only when at least one entity is selected.
		    if (settings.SelectedEntities.Count > 0)
		    {
		        applicationFileResult = this.FindAndPatchGlobalAsax(settings.WebOutputProject);

                factoryGenResult = this.GenerateEntitySpecificRepositories(settings);
                appHostGenResult = this.GenerateAppHost(settings);

                configFileResult = this.EnsureConfiguration(settings.WebOutputProject);
		    }

            // GAC references are added whether or not the earlier steps succeeded.
            this.AddGacReferences(settings.CodeBehindProject, this.CodeBehindGacReferences);

		    // Returns true only if every step succeeded. A failed step does not undo files or
		    // edits made by earlier steps.
		    return applicationFileResult &&
                   configFileResult &&
		            dtoGenResult &&
		            entityMessageGenResult &&
		            serviceGenResult &&
		            queryRequestGenResult &&
		            baseRepositoryGenResult &&
                    dynamicQueryInfoGenResult &&
		            appHostGenResult &&
		            factoryGenResult;
		}

        private IProject FindOrCreateDtoProject(ServiceGenerationSettings settings)
        {
            // The DTO project name is the service name plus "sDTOs", so "Order" gives
            // "OrdersDTOs". An existing project with that Name is reused as it is.
            var dtoProjectName = settings.ServiceName + "sDTOs"; 

            var solution = settings.Solution; 
            var dtoProject = solution.GetAllProjects().FirstOrDefault(proj => proj.Name == dtoProjectName); 
            if (dtoProject == null)
            {
                // The folder is taken from the solution's FullPath after removing the solution
                // name plus its extension with Inflector.RemoveSuffix. The new project path is
                // that folder followed by the project name.
                var nameOnly = solution.Name + solution.FileExtension;
                var folderPath = Inflector.RemoveSuffix(solution.FullPath, nameOnly);
                var projectPath = folderPath + dtoProjectName;

                // The new class library takes the web project's language and target framework,
                // then joins the solution.
                dtoProject = new VsWindowsProject(dtoProjectName, projectPath, FileExtensions.DLL, ProjectTemplateNames.ClassLibrary, settings.WebOutputProject.Language, settings.WebOutputProject.TargetFrameworkVersion);
                solution.AddSolutionItem(dtoProject); 
            }

            return dtoProject;
        }

		private bool GenerateDto(ServiceGenerationSettings settings, Entity entity, IEnumerable<CodeClass> codeClasses)
		{
			// Each selected entity needs a model class of the same name, because GetType is called
			// on the lookup result.
			var respectiveCodeClass = codeClasses.FirstOrDefault(codeClass => codeClass.Name == entity.PersistentType.Name); 
			this.CodeGenerationOptions["RespectiveCodeClass"] = new PropertyData(respectiveCodeClass, respectiveCodeClass.GetType()); 
			var ns = this.DtoOutputProject.DefaultNamespace;
			this.CodeGenerationOptions["CodeFileNamespace"] = new PropertyData(ns, ns.GetType());
			this.CodeGenerationOptions[CodeGenerationArguments.Entity] = new PropertyData(entity, entity.GetType());

			// The DTO template gets the plural entity name plus "Service", while the message and
			// service generators use the singular name. The file itself is named after the class
			// plus "DTO", e.g. "OrderDTO".
			var curSName = EntitiesUtility.GetPluralEntityName(entity) + "Service";
			this.CodeGenerationOptions[CodeGenerationArguments.ServiceName] = new PropertyData(curSName, curSName.GetType());

			var fileName = respectiveCodeClass.Name + "DTO";
			return this.GenerateCodeFile(settings, "ServiceStackDTOs.tt", this.DtoOutputProject, fileName);
		}

		private bool GenerateMessage(ServiceGenerationSettings settings, Entity entity, IEnumerable<CodeClass> codeClasses)
		{
			var respectiveCodeClass = codeClasses.FirstOrDefault(codeClass => codeClass.Name == entity.PersistentType.Name);
			this.CodeGenerationOptions["RespectiveCodeClass"] = new PropertyData(respectiveCodeClass, respectiveCodeClass.GetType());
            var ns = this.DtoOutputProject.DefaultNamespace;
            this.CodeGenerationOptions["CodeFileNamespace"] = new PropertyData(ns, ns.GetType());
			this.CodeGenerationOptions[CodeGenerationArguments.Entity] = new PropertyData(entity, entity.GetType());

            var curSName = entity.PersistentType.Name + "Service";
            this.CodeGenerationOptions[CodeGenerationArguments.ServiceName] = new PropertyData(curSName, curSName.GetType());

			// The message file goes into the DTO project, named, for example,
			// "OrderServiceMessages".
			var messageFileName = curSName + "Messages";
			return this.GenerateCodeFile(settings, "ServiceStackMessages.tt", this.DtoOutputProject, messageFileName);
		}

        private bool GenerateServiceStackService(ServiceGenerationSettings settings, Entity entity, IEnumerable<CodeClass> codeClasses)
        {
            // Besides its own namespace, the service template receives the DTO project namespace
            // and the entity's namespace.
            this.CodeGenerationOptions["DtosProjectNamespace"] = new PropertyData(this.DtoOutputProject.DefaultNamespace, this.DtoOutputProject.DefaultNamespace.GetType());
            this.CodeGenerationOptions["ContextNamespace"] = new PropertyData(entity.PersistentType.Namespace, entity.PersistentType.Namespace.GetType()); 

            var respectiveCodeClass = codeClasses.FirstOrDefault(codeClass => codeClass.Name == entity.PersistentType.Name);
            this.CodeGenerationOptions["RespectiveCodeClass"] = new PropertyData(respectiveCodeClass, respectiveCodeClass.GetType());
            var ns = settings.CodeBehindProject.DefaultNamespace;
            this.CodeGenerationOptions["CodeFileNamespace"] = new PropertyData(ns, ns.GetType());
            this.CodeGenerationOptions[CodeGenerationArguments.Entity] = new PropertyData(entity, entity.GetType());

            var curSName = entity.PersistentType.Name + "Service";
            this.CodeGenerationOptions[CodeGenerationArguments.ServiceName] = new PropertyData(curSName, curSName.GetType());

            // Unlike the DTO and message files, the service file is written to the code-behind
            // project and named after the service, e.g. "OrderService".
            return this.GenerateCodeFile(settings, "ServiceStackService.tt", settings.CodeBehindProject, curSName);
        }

		private bool GenerateIQueryRequest(ServiceGenerationSettings settings)
		{
			var ns = this.DtoOutputProject.DefaultNamespace;
			this.CodeGenerationOptions["CodeFileNamespace"] = new PropertyData(ns, ns.GetType());

			// IQueryRequest is the only shared file that goes into the DTO project.
			return this.GenerateCodeFile(settings, "ServiceStackIQueryRequest.tt", this.DtoOutputProject, "IQueryRequest");

		}

        private bool GenerateBaseRepository(ServiceGenerationSettings settings)
        {
            var ns = settings.CodeBehindProject.DefaultNamespace;
        	this.CodeGenerationOptions["CodeFileNamespace"] = new PropertyData(ns, ns.GetType());

			// BaseRepository is written into the code-behind project under its default namespace.
			return this.GenerateCodeFile(settings, "ServiceStackBaseRepository.tt", settings.CodeBehindProject, "BaseRepository");
        }

	    private bool GenerateDynamicQueryInfo(ServiceGenerationSettings settings)
	    {
            // DynamicQueryInfo also gets the DTO namespace, although the file itself goes into the
            // code-behind project.
            this.CodeGenerationOptions["DtosProjectNamespace"] = new PropertyData(this.DtoOutputProject.DefaultNamespace, this.DtoOutputProject.DefaultNamespace.GetType());

			var ns = settings.CodeBehindProject.DefaultNamespace;
			this.CodeGenerationOptions["CodeFileNamespace"] = new PropertyData(ns, ns.GetType());

			return this.GenerateCodeFile(settings, "ServiceStackDynamicQueryInfo.tt", settings.CodeBehindProject, "DynamicQueryInfo");
	    }

		/// <summary>
		/// Produces one file for all selected entities, passing the whole entity list plus the
		/// context's namespace and full name.
		/// </summary>
		private bool GenerateEntitySpecificRepositories(ServiceGenerationSettings settings)
		{
			var contextNamespace = settings.SelectedContext.ContextInfo.Namespace;
			this.CodeGenerationOptions["ContextNamespace"] = new PropertyData(contextNamespace, contextNamespace.GetType());
			this.CodeGenerationOptions[CodeGenerationArguments.Entities] = new PropertyData(settings.SelectedEntities, settings.SelectedEntities.GetType());
			this.CodeGenerationOptions["ContextName"] = new PropertyData(settings.SelectedContext.ContextInfo.FullName, settings.SelectedContext.ContextInfo.FullName.GetType());

			var ns = settings.CodeBehindProject.DefaultNamespace;
			this.CodeGenerationOptions["CodeFileNamespace"] = new PropertyData(ns, ns.GetType());

			return this.GenerateCodeFile(settings, "ServiceStackEntitySpecificRepositories.tt", settings.CodeBehindProject, "EntitySpecificRepositories");
		}

		private bool GenerateAppHost(ServiceGenerationSettings settings)
		{
            this.CodeGenerationOptions["DtosProjectNamespace"] = new PropertyData(this.DtoOutputProject.DefaultNamespace, this.DtoOutputProject.DefaultNamespace.GetType());
            this.CodeGenerationOptions[CodeGenerationArguments.Entities] = new PropertyData(settings.SelectedEntities, settings.SelectedEntities.GetType());

            var ns = settings.WebOutputProject.DefaultNamespace;
			this.CodeGenerationOptions["CodeFileNamespace"] = new PropertyData(ns, ns.GetType());

            // The AppHost service name is the configured name plus "s", so "Order" becomes
            // "Orders". The file is written into the web project's namespace.
            var serviceName = settings.ServiceName + "s";
            this.CodeGenerationOptions[CodeGenerationArguments.ServiceName] = new PropertyData(serviceName, serviceName.GetType());

            return this.GenerateCodeFile(settings, "ServiceStackAppHost.tt", settings.WebOutputProject, "AppHost");
        }

		/// <summary>
		/// Applies the same rule as the single-argument overload, but to a name supplied by the
		/// caller.
		/// </summary>
		private string GetServiceFullName(ServiceGenerationSettings settings, string serviceName)
		{
			bool isAnonimus = string.IsNullOrEmpty(settings.CodeBehindProject.DefaultNamespace);
			if (isAnonimus)
			{
				return serviceName;
			}

			return string.Format("{0}.{1}", settings.CodeBehindProject.DefaultNamespace, serviceName);
		}

        /// <summary>
        /// Returns false when the host has no Global.asax item or that item has no child item. The
        /// first child is taken as the code file to patch.
        /// </summary>
        private bool FindAndPatchGlobalAsax(IProject serviceHost)
        {
            IProjectItem globalAsaxItem = serviceHost.ProjectItems.FirstOrDefault(item => item.Name == "Global.asax");
            if (null == globalAsaxItem)
            {
                return false;
            }

            IProjectItem globalAsaxCode = globalAsaxItem.ProjectItems.FirstOrDefault();
            if (null == globalAsaxCode)
            {
                return false;
            }

            VsCodeFile codeFile = globalAsaxCode as VsCodeFile;
            return this.PatchGlobalAsax(ref codeFile, serviceHost.Language);
        }

        /// <summary>
        /// The patcher is chosen by host language. Any language other than C# or Visual Basic
        /// throws NotSupportedException, which FindAndPatchGlobalAsax does not catch.
        /// </summary>
        private bool PatchGlobalAsax(ref VsCodeFile globalAsaxCode, Language language)
        {
            ICodePatcher codePatcher = null;
            switch (language)
            {
                case Language.CSharp:
                    codePatcher = new GlobalAsaxServiceStackPatcherCs();
                    break;
                case Language.VisualBasic:
                    codePatcher = new GlobalAsaxServiceStackPatcherVb();
                    break;
                default:
                    throw new NotSupportedException();
            }

            // The whole file content is replaced with the patcher's output.
            var newCode = codePatcher.Patch(globalAsaxCode.StringContent);
            globalAsaxCode.StringContent = newCode;
            return true;
        }

        /// <summary>
        /// Returns false for a null host. Any exception thrown while editing the config is turned
        /// into a false result.
        /// </summary>
        private bool EnsureConfiguration(IProject serviceHost)
        {
            if (null == serviceHost)
            {
                return false;
            }

            var configFile = serviceHost.ProjectItems.FirstOrDefault(item => item.Name == "Web.config");
            VsConfigFile outputConfigFile = null;
            if (null != configFile || configFile is VsConfigFile)
            {
                outputConfigFile = configFile as VsConfigFile;
            }

            try
            {
                this.AddServiceStackConfiguration(outputConfigFile);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private void AddServiceStackConfiguration(VsConfigFile configFile)
        {
            // Default content is switched off before the model is read, and the edits reach the
            // file only through SubmitModelChanges at the end.
            configFile.DefaultContentSource = DefaultContentSource.NoDefaultContent;
            ConfigFileModel configModel = configFile.Model;

            // Add ServiceStack specific configuration elements

            var httpHandler = new Telerik.OpenAccess.Extensibility.Contracts.HttpHandler
                              {
                                  Action = "add",
                                  Path = "*",
                                  Type = "ServiceStack.HttpHandlerFactory, ServiceStack",
                                  Verb = "*"
                              };
            // Each handler is added only when Contains finds no equal entry, so repeated
            // generation does not duplicate it. The first handler goes into HttpHandlers; the
            // second, with the integratedMode precondition, goes into ServerHandlers.
            if (!configModel.HttpHandlers.Contains(httpHandler))
            {
                configModel.HttpHandlers.Add(httpHandler);
            }

            var serverHandler = new Telerik.OpenAccess.Extensibility.Contracts.HttpHandler
                                {
                                    Action = "add",
                                    Name = "ServiceStack.Factory",
                                    PreCondition = "integratedMode",
                                    Path = "*",
                                    Type = "ServiceStack.HttpHandlerFactory, ServiceStack",
                                    ResourceType = "Unspecified",
                                    AllowPathInfo = "true",
                                    Verb = "*"
                                };
            if (!configModel.ServerHandlers.Contains(serverHandler))
            {
                configModel.ServerHandlers.Add(serverHandler);
            }

            // The validation element is replaced as a whole each time, not merged with existing
            // settings.
            configModel.WebServerValidation = new WebServerValidation { ValidateIntegratedModeConfigurationValue = "false" };

            configFile.SubmitModelChanges();
        }

		public override bool CompleteGeneration(ServiceGenerationSettings settings)
		{
			// Packages are installed in this order: ServiceStack through the base settings
			// overload, ServiceStack.Interfaces into the DTO project, and System.Linq.Dynamic into
			// the code-behind project. The first failure returns false and skips the later
			// installs and base.CompleteGeneration. GenerateServiceCore must have run before this
			// so that DtoOutputProject is set.
			if (this.RealConfiguration.ShouldInstallServiceStackNugetPackage)
			{
				try
				{
					// This uses the base overload that takes the settings, unlike the two installs
					// below, which name their target project directly.
					base.InstallNuGetPackage(settings, "ServiceStack");
				}
				catch (Exception)
				{
					return false;
				}
			}

		    if (this.RealConfiguration.ShouldInstallServiceStackInterfacesNugetPackage)
		    {
		        try
		        {
		            this.InstallNuGetPackage(this.DtoOutputProject, "ServiceStack.Interfaces");
		        }
				catch (Exception)
		        {
		            return false;
		        }
		    }

		    if (this.RealConfiguration.ShouldInstallDynamicLinqNugetPackage)
		    {
		        try
		        {
		            this.InstallNuGetPackage(settings.CodeBehindProject, "System.Linq.Dynamic");
		        }
				catch (Exception)
		        {
		            return false;
		        }
		    }

		    return base.CompleteGeneration(settings);
		}

        /// <summary>
        /// Installs into the given project through NugetInstaller, without any target selection
        /// from the settings.
        /// </summary>
        protected void InstallNuGetPackage(IProject project, string nugetPackageName)
        {
            NugetInstaller.InstallNuGetPackageForProject(nugetPackageName, project);
        }

        public event PropertyChangedEventHandler PropertyChanged; 
        /// <summary>
        /// Raises PropertyChanged with this engine as the sender, doing nothing when there are no
        /// subscribers.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
