using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
    using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.DSW.Properties;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.DSW.AddIns.ServiceGenerationAddIns;
using System.IO;
using Telerik.OpenAccess.Common.UI.ExceptionHandling;

#pragma warning disable 0618 // Suppress warnings for IProject Language property.

namespace Telerik.OpenAccess.DSW
{
    public abstract class ServiceGenerationEngine : IServiceGenerationEngine
    {
        #region Fields & Properties

        private Dictionary<string, IPropertyData> codeGenerationOptions;
        private ICodeGenerationHelper codeGenerationHelper;
        private string dswTemplatesRootFolder;
        private string dtoTemplatesRootFolder;
        private List<IEntitiesValidationEngine> validationEngines;

        private INuGetPackageInstaller nugetInstaller;

        /// <summary>
        /// The configuration that is passed to the generation engine
        /// </summary>
        protected IServiceConfiguration configuration;

        /// <summary>
        /// A property for the service generator configuration
        /// </summary>
        public IServiceConfiguration Configuration
        {
            get { return this.configuration; }
            protected set { this.configuration = value; }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ServiceGenerationEngine"/> class.
        /// </summary>
        public ServiceGenerationEngine()
        {
            this.EntitiesValidationEngines = new List<IEntitiesValidationEngine>();
            this.EntitiesValidationEngines.Add(new EntityTypeMappingValidator());
            this.EntitiesValidationEngines.Add(new EntitiesValidationEngine());
            this.EntitiesValidationEngines.Add(new EntitiesPrimaryKeyValidationEngine());
            this.EntitiesValidationEngines.Add(new NonNullablePrimaryKeyValidator());
            this.CodeBehindGacReferences = new List<string>();
            this.Configuration = new EmptyServiceConfiguration();
        }

        /// <summary>
        /// Determines whether the service name is editable.
        /// </summary>
        public virtual bool IsServiceNameEditable
        {
            get { return true; }
        }

        ///<summary>
        /// Determines wether the atom feed will have a field for setting custom feed description.
        ///</summary>
        public virtual bool IsFeedDescriptionEditable
        {
            get { return false; }
        }

        /// <summary>
        /// Determines wether the atom feed will have a field for setting custom title field
        /// </summary>
        public virtual bool IsFeedTitleEditable
        {
            get { return false; }
        }

        #endregion

        #region Events
        /// <summary>
        /// Event raised when the code generation process has started.
        /// </summary>
        public event EventHandler GenerationStarted;

        /// <summary>
        /// Event raised when the code generation process has finished successfully.
        /// </summary>
        public event EventHandler GenerationFinished;

        /// <summary>
        /// Event raised when the code generation process has finished with errors or exception has been thrown.
        /// </summary>
        public event EventHandler<ErrorGenerationEventArgs> GenerationFailed;

        /// <summary>
        /// Occurs when a file that already exists is about  to be  generated and so it should be  replaced.
        /// </summary>
        public event EventHandler<ReplaceFileEventArgs> ReplaceFileConfirmation;

        /// <summary>
        /// Event raised when an error occurs while generating a file.
        /// </summary>
        public event EventHandler<ErrorGenerationFileEventArgs> ErrorGenerationFile;

        #endregion

        #region Methods

        /// <summary>
        /// Validates whether the entities are valid for the web services generation.
        /// </summary>
        public void ValidateEntities(IEnumerable<Entity> entities)
        {
            if (entities == null)
            {
                return;
            }
            
            foreach (var entity in entities)
            {
                entity.ClearValidationErrors();
            }

            this.EntitiesValidationEngines.ForEach(x => x.Validate(entities));
        }

        /// <summary>
        /// When overriden in a deriving class, checks wether all prerequisites
        /// for the service generation are met and returns the labels of the ones missing.
        /// <param name="stateService">The state service.</param>
        /// </summary>
        public virtual IEnumerable<string> CheckPrerequisites(IWorkflowStateService stateService)
        {
            return Enumerable.Empty<string>();
        }
        #endregion
       
        /// <summary>
        /// Generates a service and adds pertinent references to the selected projects.
        /// </summary>
        /// <param name="settings">Service generation settings.</param>
        public bool GenerateService(ServiceGenerationSettings settings)
        {
            this.OnGenerationStarted();
            try
            {
                // The code-behind project must be created before CheckSettings and option
                // initialization, because both read settings.CodeBehindProject, which may still be
                // a placeholder UnknownProject here.
                this.EnsureCodeBehindProject(settings);
                // CheckSettings runs after EnsureCodeBehindProject, so a null settings object or
                // null WebOutputProject fails inside EnsureCodeBehindProject first and reaches
                // GenerationFailed as a NullReferenceException rather than the argument messages
                // below.
                this.CheckSettings(settings);
                this.InitializeCodeGenerationOptions(settings);

                // A false result means a file step reported its own error or a replacement was
                // declined earlier; GenerationFinished is not raised and no references or
                // connection strings are added.
                if (!this.GenerateServiceCore(settings))
                {
                    return false;
                }

                // The connection string is copied only when the context names one; an empty name
                // skips the copy without failing.
                if (!string.IsNullOrEmpty(settings.SelectedContext.ContextInfo.ConnectionStringName))
                {
                    ConnectionStringUtility.Copy(settings.SelectedContext.ContextInfo.ConnectionStringName, settings.DataAccessLayerProject, settings.WebOutputProject);
                }

                // References run data-access layer to code-behind to web output; when code-behind
                // and web output are the same project, AddProjectReference skips the self
                // reference.
                this.AddProjectReference(settings.CodeBehindProject, settings.DataAccessLayerProject);
                this.AddProjectReference(settings.WebOutputProject, settings.CodeBehindProject);                
                this.OnGenerationFinished();

                return true;
            }
            catch (Exception exception)
            {
                this.OnGenerationFailed(exception);
            }

            return false;
        }

        protected abstract bool GenerateServiceCore(ServiceGenerationSettings settings);

        protected List<string> CodeBehindGacReferences { get; private set; }

        private void EnsureCodeBehindProject(ServiceGenerationSettings settings)
        {
            // A code-behind project that does not yet exist in the solution arrives as
            // UnknownProject carrying only its name and path; it is replaced by a real class
            // library whose language is resolved from both projects and whose framework matches
            // the web output project.
            if (settings.CodeBehindProject is UnknownProject)
            {
                var language = CodeBehindProjectLanguageResolver.GetLanguage(settings.CodeBehindProject, settings.WebOutputProject);
                settings.CodeBehindProject = this.AddCodeBehindProject(settings.Solution, settings.CodeBehindProject.Name, settings.CodeBehindProject.FullPath, language, settings.WebOutputProject.TargetFrameworkVersion);
            }
        }

        #region Protected virtual methods

        /// <summary>
        /// Gets the dsw templates root folder.
        /// </summary>
        /// <value>
        /// The dsw templates root folder.
        /// </value>
        public virtual string DswTemplatesRootFolder
        {
            get
            {
                if (this.dswTemplatesRootFolder == null)
                {
                    this.dswTemplatesRootFolder = PathUtility.Instance.Combine(EnviromentUtility.DswRootPath, DswConsts.TemplatesFolder);
                }

                return this.dswTemplatesRootFolder;
            }
        }

        /// <summary>
        /// Gets the dto templates root folder.
        /// </summary>
        /// <value>
        /// The dto templates root folder.
        /// </value>
        public virtual string DtoTemplatesRootFolder
        {
            get
            {
                if (this.dtoTemplatesRootFolder == null)
                {
                    this.dtoTemplatesRootFolder = EnviromentUtility.DtoTemplatesPath;
                }

                return this.dtoTemplatesRootFolder;
            }
        }

        /// <summary>
        /// Gets the custom templates root folder.
        /// </summary>
        /// <value>
        /// The custom templates root folder.
        /// </value>
        public virtual string CustomTemplatesRootFolder { get; private set; }

        protected List<IEntitiesValidationEngine> EntitiesValidationEngines
        {
            get
            {
                if (this.validationEngines == null)
                {
                    this.validationEngines = new List<IEntitiesValidationEngine>();
                }

                return this.validationEngines;
            }
            set
            {
                if (value != this.validationEngines)
                {
                    this.validationEngines = value;
                }
            }
        }

        /// <summary>
        /// Initializes the code generation options.
        /// </summary>
        protected virtual void InitializeCodeGenerationOptions(ServiceGenerationSettings settings)
        {
            string folder = PathUtility.Instance.GetDirectoryName(settings.WebOutputProject.FullPath);
            string customTemplatesRootFolder = PathUtility.Instance.Combine(folder, DswConsts.CustomTemplatesFolder);
            string customTemplatesRootFolderOld = PathUtility.Instance.Combine(folder, DswConsts.CustomTemplatesFolderOld);

            // A custom templates folder under the old name wins when present, so existing user
            // templates keep being used; otherwise the current folder name is used, whether or not
            // it exists.
            if (Directory.Exists(customTemplatesRootFolderOld))
            {
                this.CustomTemplatesRootFolder = customTemplatesRootFolderOld;
            }
            else
            {
                this.CustomTemplatesRootFolder = customTemplatesRootFolder;
            }

            // The options dictionary is rebuilt on every generation run, so template values never
            // carry over from a previous selection; Add would throw on a duplicate key if an
            // argument name were repeated.
            this.codeGenerationOptions = new Dictionary<string, IPropertyData>();
            this.codeGenerationOptions.Add(CodeGenerationArguments.Entities, new PropertyData(settings.SelectedEntities, settings.SelectedEntities.GetType()));
            this.codeGenerationOptions.Add(CodeGenerationArguments.CodeBehindProjectNamespace, new PropertyData(settings.CodeBehindProject.DefaultNamespace, typeof(string)));
            this.codeGenerationOptions.Add(CodeGenerationArguments.SelectedContextInfo, new PropertyData(settings.SelectedContext.ContextInfo, settings.SelectedContext.ContextInfo.GetType()));
            this.codeGenerationOptions.Add(CodeGenerationArguments.SelectedContextMetadata, new PropertyData(settings.SelectedContext.MetadataContainer, settings.SelectedContext.MetadataContainer.GetType()));
            // Major and minor framework versions are passed as separate values, e.g. a 4.0
            // code-behind project gives Major 4 and Minor 0.
            this.codeGenerationOptions.Add(CodeGenerationArguments.CodeBehindProjectFrameworkVersionMajor, new PropertyData(settings.CodeBehindProject.TargetFrameworkVersion.Major, settings.CodeBehindProject.TargetFrameworkVersion.Major.GetType()));
            this.codeGenerationOptions.Add(CodeGenerationArguments.CodeBehindProjectFrameworkVersionMinor, new PropertyData(settings.CodeBehindProject.TargetFrameworkVersion.Minor, settings.CodeBehindProject.TargetFrameworkVersion.Minor.GetType()));
        }

        /// <summary>
        /// Checks the settings null references.
        /// </summary>
        /// <param name="settings">The settings.</param>
        protected virtual void CheckSettings(ServiceGenerationSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings", ExceptionMessages.ArgumentNull);
            }

            if (settings.Solution == null)
            {
                throw new InvalidOperationException(ExceptionMessages.CheckSettingsSolutionIsNull);
            }

            if (settings.CodeBehindProject == null)
            {
                throw new InvalidOperationException(ExceptionMessages.CheckSettingsCodeBehindProjectIsNull);
            }

            if (settings.DataAccessLayerProject == null)
            {
                throw new InvalidOperationException(ExceptionMessages.CheckSettingsDALIsNull);
            }

            if (settings.WebOutputProject == null)
            {
                throw new InvalidOperationException(ExceptionMessages.CheckSettingsWebOutputProjectIsNull);
            }

            if (settings.SelectedContext == null)
            {
                throw new InvalidOperationException(ExceptionMessages.CheckSettingsContextIsNull);
            }

            if (settings.SelectedContext.ContextInfo == null)
            {
                throw new InvalidOperationException(ExceptionMessages.CheckSettingsContextInfoIsNull);
            }

            if (settings.SelectedContext.MetadataContainer == null)
            {
                throw new InvalidOperationException(ExceptionMessages.CheckSettingsContextMetadataIsNull);
            }

            if (settings.SelectedEntities == null)
            {
                throw new InvalidOperationException(ExceptionMessages.CheckSettingsEntitiesAreNull);
            }
        }

        /// <summary>
        /// Gets the code generation options.
        /// </summary>
        /// <value>
        /// The code generation options.
        /// </value>
        protected Dictionary<string, IPropertyData> CodeGenerationOptions
        {
            get
            {
                return this.codeGenerationOptions;
            }
        }

        protected bool GenerateCodeFile(ServiceGenerationSettings settings, string templateName, IProject destinationProject, string destinationFileName)
        {
            var templateContent = this.GetTemplateContent(templateName, destinationProject.Language);
            return GenerateCodeFile(destinationProject, destinationFileName, templateContent);
        }

        /// <summary>
        /// Generates a non-markup file and adds it to the specified destination project. This code file can be part of the main or the code behind project.
        /// </summary>
        /// <param name="destinationProject">The destination project.</param>
        /// <param name="destinationFileName">The destination file name.</param>
        protected bool GenerateCodeFile(IProject destinationProject, string destinationFileName, string templateContent)
        {
            
            // codeGenerationHelper must be set through SetCodeGenerationHelper before any Generate
            // method runs; its Errors are read right after Process, so they reflect only this
            // template.
            string codeContent = this.codeGenerationHelper.Process(templateContent, this.CodeGenerationOptions);

            // The extension comes from the helper, so it follows the language it generates for.
            string fileName = destinationFileName + this.codeGenerationHelper.FileExtension;

            if (this.codeGenerationHelper.Errors.HasErrors)
            {
                this.OnErrorGenerationFile(fileName, this.codeGenerationHelper.Errors);
                return false;
            }

            var mainCodeFile = this.AddCodeFileToProject(destinationProject, fileName, codeContent);
            if (mainCodeFile == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Generates a markup file and adds it to the sepcified destination project.
        /// </summary>
        /// <param name="settings">Service generation settings.</param>
        /// <param name="templateName">The markup template file name.</param>
        /// <param name="destinationFileName">The destination file name.</param>
        protected IProjectFile GenerateMarkupFile(ServiceGenerationSettings settings, string templateName, string destinationFileName)
        {
            var templateContent = this.GetTemplateContent(templateName, settings.WebOutputProject.Language);

            string markupContent = this.codeGenerationHelper.Process(templateContent, this.CodeGenerationOptions);

            string fileName = destinationFileName + ".svc";

            if (this.codeGenerationHelper.Errors.HasErrors)
            {
                this.OnErrorGenerationFile(fileName, this.codeGenerationHelper.Errors);
                return null;
            }

            return this.AddMarkupFileToProject(settings.WebOutputProject, fileName, markupContent);
        }

        /// <summary>
        /// Generates the service code behind file
        /// </summary>
        /// <param name="settings">Service generation settings.</param>
        /// <param name="templateName">The service code behind template file name.</param>
        /// <param name="destinationFileName">The destination file name.</param>
        protected bool GenerateServiceCodeBehindFile(IProjectFile markupFile, ServiceGenerationSettings settings, string templateName, string destinationFileName)
        {
            var templateContent = this.GetTemplateContent(templateName, settings.CodeBehindProject.Language);
            string codeBehindContent = this.codeGenerationHelper.Process(templateContent, this.CodeGenerationOptions);

            // The code-behind name nests under the markup name, e.g. "Service" with a ".cs"
            // extension gives "Service.svc.cs".
            string codeBehindFileName = string.Format("{0}.svc{1}", destinationFileName, this.codeGenerationHelper.FileExtension);

            if (this.codeGenerationHelper.Errors.HasErrors)
            {
                this.OnErrorGenerationFile(codeBehindFileName, this.codeGenerationHelper.Errors);
                return false;
            }

            // Generate the code-behind file.
            if (settings.WebOutputProject != settings.CodeBehindProject)
            {
                if (this.AddCodeFileToProject(settings.CodeBehindProject, codeBehindFileName, codeBehindContent) == null)
                {
                    return false;
                }
            }
            else
            {
                if (this.AddCodeFileToProjectItem(settings.CodeBehindProject, markupFile, codeBehindFileName, codeBehindContent) == null)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Shared Methods

        /// <summary>
        /// Adds the DLL references from GAC.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="references">The references.</param>
        protected void AddGacReferences(IProject project, List<string> references)
        {
            for (int i = 0; i < references.Count; i++)
            {
                string referenceToAdd = references[i];
                string referenceIdentity = this.GetGacReferenceIdentity(referenceToAdd);

                // A GAC reference counts as present if an existing reference matches either the
                // bare identity or the name as given, ignoring case, e.g. "System.Data.dll"
                // matches "System.Data".
                if (!project.ProjectReferences.Any(t => t.Name != null && (t.Name.Equals(referenceIdentity, StringComparison.OrdinalIgnoreCase) || t.Name.Equals(referenceToAdd, StringComparison.OrdinalIgnoreCase))))
                {
                    project.AddProjectReference(new VsProjectReference(referenceToAdd));
                }
            }
        }

        /// <summary>
        /// From file name returns GAC reference identity.
        /// </summary>
        /// <param name="fileName">The file.</param>
        /// <returns>The GAC reference identity.</returns>
        protected string GetGacReferenceIdentity(string reference)
        {
            if (reference.EndsWith(FileExtensions.DLL, StringComparison.OrdinalIgnoreCase))
            {
                // Strips a trailing .dll or .exe, e.g. "Foo.Bar.dll" becomes "Foo.Bar"; any other
                // name is returned unchanged.
                return reference.Substring(0, reference.Length - FileExtensions.DLL.Length);
            }
            else if (reference.EndsWith(FileExtensions.EXE, StringComparison.OrdinalIgnoreCase))
            {
                return reference.Substring(0, reference.Length - FileExtensions.EXE.Length);
            }

            return reference;
        }

        protected void AddProjectReference(IProject project, IProject reference)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", ExceptionMessages.ArgumentNull);
            }

            if (reference == null)
            {
                throw new ArgumentNullException("reference", ExceptionMessages.ArgumentNull);
            }

            // A project never references itself; this is the normal case when code-behind and web
            // output are one project.
            if (project == reference)
            {
                return;
            }

            // References are compared by project identity, so an existing reference is not added
            // twice.
            if (!project.ProjectReferences.Any(t => t != null && t.ReferencedProject == reference))
            {
                project.AddProjectReference(new VsProjectReference(reference));
            }
        }

        #endregion

        #region Business Logic Methods

        /// <summary>
        /// Create a new code behind project and adds it to the specified solution.      
        /// </summary>
        /// <param name="solution">The selected solution for the code behind project.</param>
        /// <param name="newCodeBehindProjectName">The new code behind project name.</param>
        /// <param name="newCodeBehindProjectFullPath">The new code behind project full path.</param>
        /// <param name="codeBehindLanguage">The code behind project language.</param>
        /// <param name="codeBehindFrameworkVersion">The code behind project lower version is a required field</param>
        protected IProject AddCodeBehindProject(ISolution solution, string newCodeBehindProjectName, string newCodeBehindProjectFullPath, Language codeBehindLanguage, FrameworkVersion codeBehindFrameworkVersion)
        {
            // Project names are compared ignoring case; an existing match throws instead of
            // reusing that project.
            var newProject = solution.GetAllProjects<IProject>().FirstOrDefault(t => t.Name != null && t.Name.Equals(newCodeBehindProjectName, StringComparison.OrdinalIgnoreCase));

            if (newProject != null)
            {
                throw new InvalidOperationException(string.Format(ExceptionMessages.AddCodeBehindProjectAlreadyExists, newCodeBehindProjectName));
            }

            newProject = new VsWindowsProject(newCodeBehindProjectName, newCodeBehindProjectFullPath, FileExtensions.DLL, ProjectTemplateNames.ClassLibrary, codeBehindLanguage, codeBehindFrameworkVersion);

            // Add the new code behind project to the solution.
            solution.AddSolutionItem(newProject);

            return newProject;
        }

        /// <summary>
        /// Adds a new markup file to the specified WCF project.
        /// </summary>
        /// <param name="project">The Wcf project</param>
        /// <param name="fileName">The file name</param>
        /// <param name="fileContent">The file content</param>
        /// <returns>true, if the operation is successfull, otherwise false.</returns>
        protected IProjectFile AddMarkupFileToProject(IProject project, string fileName, string fileContent)
        {
            var markupFile = new VsUnknownFile(fileName, fileContent);
            return this.AddFileToProject<VsUnknownFile>(project, markupFile);
        }

        /// <summary>
        /// Adds a new code file to the specified project.
        /// </summary>
        /// <param name="project">The project</param>
        /// <param name="fileName">The file name</param>
        /// <param name="fileContent">The file content</param>
        /// <returns>true, if the operation is successfull, otherwise false.</returns>
        protected IProjectFile AddCodeFileToProject(IProject project, string fileName, string fileContent)
        {
            // Web site projects keep code under App_Code, so code files there are placed in that
            // directory instead of the project root.
            var webProject = project as IWebSiteProject;
            if (webProject != null)
            {
                return this.AddCodeFileToWebSite(webProject, fileName, fileContent);
            }

            var codeFile = new VsCodeFile(fileName, fileContent);
            return this.AddFileToProject<VsCodeFile>(project, codeFile);
        }

        /// <summary>
        /// Adds a new code file to the specified parent project item.
        /// </summary>
        /// <param name="project">The project</param>
        /// <param name="parent">The parent item</param>
        /// <param name="fileName">The file name</param>
        /// <param name="fileContent">The file content</param>
        /// <returns>true, if the operation is successfull, otherwise false.</returns>
        protected IProjectFile AddCodeFileToProjectItem(IProject project, IProjectItem parent, string fileName, string fileContent)
        {
            var webProject = project as IWebSiteProject;
            if (webProject != null)
            {
                return this.AddCodeFileToWebSite(webProject, fileName, fileContent);
            }
            
            var codeFile = new VsCodeFile(fileName, fileContent);

            return this.AddFileToProjectItem<VsCodeFile>(project, parent, codeFile);
        }

        /// <summary>
        /// Adds a new code file to the specified web site.
        /// </summary>
        /// <param name="webSite">The target web site project.</param>
        /// <param name="fileName">The name of the file to be added.</param>
        /// <param name="fileContent">The content of the file.</param>
        /// <returns>true, if the operation is successfull, otherwise false.</returns>
        protected IProjectFile AddCodeFileToWebSite(IWebSiteProject webSite, string fileName, string fileContent)
        {
            var codeFile = new VsCodeFile(fileName, fileContent);
            // The App_Code directory is created on first use when the web site does not have one
            // yet.
            var appCodeDir = webSite.ProjectItems.FirstOrDefault(t => t is VsAppCodeProjectDirectory) as VsAppCodeProjectDirectory;
            if (appCodeDir == null)
            {
                appCodeDir = new VsAppCodeProjectDirectory();
                webSite.AddWebDirectory(appCodeDir);
            }

            return this.AddFileToProjectItem<VsCodeFile>(webSite, appCodeDir, codeFile);
        }

        /// <summary>
        /// Adds a file to the specified parent project item. Check if another file with the same name (full path) already exists.
        /// </summary>
        /// <typeparam name="T">The file type.</typeparam>
        /// <param name="parent">The parent project item.</param>
        /// <param name="file">The file to be added.</param>
        /// <returns>The added file.</returns>
        protected T AddFileToProjectItem<T>(IProject project, IProjectItem parentItem, T file) where T : class, IProjectFile
        {
            if (project == null)
            {
                throw new ArgumentNullException("parentItem");
            }

            if (parentItem == null)
            {
                throw new ArgumentNullException("parentItem");
            }

            if (file == null)
            {
                throw new ArgumentNullException("file");
            }

            // The lookup compares each item's Name against the new file's FullPath, so an existing
            // file is found only when the parent stores items by full path; otherwise the file is
            // added as new.
            var alreadyExistingFile = parentItem.ProjectItems.FirstOrDefault(t => t.Name != null && t.Name.Equals(file.FullPath, StringComparison.OrdinalIgnoreCase)) as T;

            if (alreadyExistingFile != null)
            {
                // With no subscriber the confirmation returns null, and the existing file is then
                // kept unchanged, so nothing is replaced without an explicit answer.
                var e = this.OnReplaceFileConfirmation(alreadyExistingFile.FullPath, parentItem.Name);
                if (e == null)
                {
                    return alreadyExistingFile;
                }

                if (e.GenerationCancelled)
                {
                    return null;
                }

                // If neither cancelled nor confirmed, the existing file is returned untouched;
                // callers receive a non-null file either way and count the step as successful.
                if (e.ReplaceConfirmed)
                {
                    alreadyExistingFile.StringContent = file.StringContent;
                }

                return alreadyExistingFile;
            }

            parentItem.AddProjectItem(file);

            return file;
        }

        /// <summary>
        /// Adds a file to the specified project. Check if another file with the same name (full path) already exists.
        /// </summary>
        /// <typeparam name="T">The file type</typeparam>
        /// <param name="project">The target project.</param>
        /// <param name="file">The file to be added.</param>
        /// <returns>The added file.</returns>
        protected T AddFileToProject<T>(IProject project, T file) where T : class, IProjectFile
        {
            Guard.ThrowExceptionIfNull(project, "parentItem");
            Guard.ThrowExceptionIfNull(file, "file");

            // Same full-path match as in AddFileToProjectItem, but against the project's top-level
            // items only, so a file with that name in a subfolder is not detected.
            var alreadyExistingFile = project.ProjectItems.FirstOrDefault(t => t.Name != null && t.Name.Equals(file.FullPath, StringComparison.OrdinalIgnoreCase)) as T;

            if (alreadyExistingFile != null)
            {
                var e = this.OnReplaceFileConfirmation(alreadyExistingFile.FullPath, project.Name);
                if (e == null)
                {
                    return alreadyExistingFile;
                }

                if (e.GenerationCancelled)
                {
                    return null;
                }

                if (e.ReplaceConfirmed)
                {
                    alreadyExistingFile.StringContent = file.StringContent;
                }

                return alreadyExistingFile;
            }

            project.AddProjectItem(file);

            return file;
        }

        #endregion

        #region Event invokers

        protected virtual void OnGenerationStarted()
        {
            var handler = this.GenerationStarted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnGenerationFinished()
        {
            var handler = this.GenerationFinished;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnGenerationFailed(Exception exception)
        {
            var handler = this.GenerationFailed;
            if (handler != null)
            {
                handler(this, new ErrorGenerationEventArgs(exception));
            }
        }

        protected virtual ReplaceFileEventArgs OnReplaceFileConfirmation(string fullPath, string projectName)
        {
            // Both arguments must be non-empty; the handler sets GenerationCancelled or
            // ReplaceConfirmed on the returned args.
            if (string.IsNullOrEmpty(fullPath))
            {
                throw new ArgumentException(ExceptionMessages.ArgumentNullOrEmptyString, "fullPath");
            }

            if (string.IsNullOrEmpty(projectName))
            {
                throw new ArgumentException(ExceptionMessages.ArgumentNullOrEmptyString, "projectName");
            }

            var handler = this.ReplaceFileConfirmation;
            if (handler != null)
            {
                var e = new ReplaceFileEventArgs(fullPath, projectName);
                handler(this, e);
                return e;
            }

            return null;
        }

        protected virtual void OnErrorGenerationFile(string fileName, CompilerErrorCollection errors)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException(ExceptionMessages.ArgumentNullOrEmptyString, "fileName");
            }

            if (errors == null)
            {
                throw new ArgumentNullException("errors", ExceptionMessages.ArgumentNull);
            }

            var handler = this.ErrorGenerationFile;
            if (handler != null)
            {
                handler(this, new ErrorGenerationFileEventArgs(fileName, errors));
            }
        }

        #endregion

        /// <summary>
        /// Sets the CodeGenerationHelper for the feed service generator.
        /// </summary>
        /// <param name="helper">The helper instance.</param>
        public void SetCodeGenerationHelper(ICodeGenerationHelper helper)
        {
            this.codeGenerationHelper = helper;
        }

        /// <summary>
        /// Completes the service generation. (Should be called after prerequisites check and potential user/credentials interaction).
        /// </summary>
        /// <param name="settings">The service generation settings.</param>
        /// <returns><c>true</c> if succeeds, otherwise <c>false</c>.</returns>
        public virtual bool CompleteGeneration(ServiceGenerationSettings settings)
        {
            // Does nothing by default.
            return true;
        }

        protected virtual void InstallNuGetPackage(ServiceGenerationSettings settings, string nugetPackageName)
        {
            // The package goes into the code-behind project only when it is separate, so a shared
            // project is not installed into twice; the web output project always receives it.
            if (settings.CodeBehindProject != settings.WebOutputProject)
            {
                this.NugetInstaller.InstallNuGetPackageForProject(nugetPackageName, settings.CodeBehindProject);
            }
            
            this.NugetInstaller.InstallNuGetPackageForProject(nugetPackageName, settings.WebOutputProject);
        }

        protected virtual bool CheckInternetConnectivity(string nugetPackageName)
        {
            var connectivityChecker = this.GetInternetConnectivityChecker();
            var dialogSettings = new DialogSettings
            {
                Parent = null,
                Icon = DialogIcon.Question,
                Options = DialogOptions.YesNo,
                TextContent = string.Format("Could not establish Internet connection. \r\nPlease check your connectivity and click Yes to retry, otherwise press No.\r\nIf you choose No the {0} package will not be installed.", nugetPackageName),
                Title = "Retry?",
            };

            var dialogService = this.GetDialogService();
            bool isInternetConnected;
            // Retries until the package repository is reachable or the user answers No; only No
            // ends the loop, any other dialog result checks again.
            do
            {
                isInternetConnected = connectivityChecker.CheckConnectivity(this.NugetInstaller.PackageRepositoryAddress);
                if (!isInternetConnected)
                {
                    var result = dialogService.ShowDialog(dialogSettings);
                    if (result == DialogResult.No)
                    {
                        return false;
                    }
                }
            } while (!isInternetConnected);

            return true;
        }

        protected INuGetPackageInstaller NugetInstaller
        {
            get
            {
                // The installer is created lazily once through the overridable factory and then
                // reused for all later installs.
                if (this.nugetInstaller == null)
                {
                    this.nugetInstaller = this.GetNuGetPackageInstaller();
                }

                return this.nugetInstaller;
            }
        }

        protected virtual INuGetPackageInstaller GetNuGetPackageInstaller()
        {
            return new NuGetPackageInstaller();
        }

        protected virtual IInternetConnectivityChecker GetInternetConnectivityChecker()
        {
            return new InternetConnectivityChecker();
        }
        
        protected virtual IDialogService GetDialogService()
        {
            return new Extensibility.Common.WpfDialogService();
        }

        /// <summary>
        /// Returns the user's choice without acting on it; the caller decides whether to install.
        /// </summary>
        protected virtual DialogResult AskForNugetInstallConfirmation(ServiceGenerationSettings settings, string packageName)
        {
            var dialogService = this.GetDialogService();
            var dialogSettings = new DialogSettings
            {
                Parent = null,
                Icon = DialogIcon.Information,
                Options = DialogOptions.YesNo,
                TextContent = string.Format("Add OpenAccess Service wizard will download from the official NuGet Repository and install the following NuGet package:\r\n - {0}\r\n\r\nDo you agree to download and install the package?\r\n\r\nClick Yes to install the package.\r\nClick No to skip this step and install it manually. The generated code may not build without the required references.", packageName),
                Title = string.Format("Downloading {0} NuGet package", packageName) ,
            };

            return dialogService.ShowDialog(dialogSettings);
        }
    }
}
