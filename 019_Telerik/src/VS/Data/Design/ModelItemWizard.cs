/*
 * Drives the add-new-item wizard for a model file in Visual Studio. RunStarted checks that the
 * project can take a model, loads the data and model packages and validates the item name against
 * the model extension. It then creates fresh ModelSettings and MetadataContainer objects and lets
 * the editor service's wizard fill them, cancelling the whole run on failure. After the template
 * has generated files, the base class keeps the one whose name ends with the extension as newItem.
 * RunFinished then makes stored paths relative to it, writes the connection into the project
 * configuration, calls the overridable OnNewItemCreated, and saves the project.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using Microsoft.Build.BuildEngine;
using Microsoft.VisualStudio.TemplateWizard;
using VsWebSite;
using TeldaTor.Relational;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Commands;
using Telerik.OpenAccess.Helpers;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.SPI;
using Telerik.VS.Data.Design.CommonHelpers;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.Services;
using System.Globalization;
using EnvDTE;
using EnvDTE80;

namespace Telerik.VS.Data.Design
{
    public class ModelItemWizard : TemplateItemWizardBase
    {
        /// <summary>
        /// The item name must end with this extension. A subclass may set it to empty, and
        /// RunStarted then chooses '.cs' or '.vb' from the project language.
        /// </summary>
        protected internal string ModelExtension = ".rlinq";

        public const string DeployAndBuildActionName = "OpenAccessDeploy";
        public const string CodeGenToolName = "MetaModelCodeGenerator";

        protected string projectLanguage;
        /// <summary>
        /// modelSettings and metadataContainer are replaced at each RunStarted and consumed later
        /// by RunFinished and OnNewItemCreated.
        /// </summary>
        protected ModelSettings modelSettings;
        protected MetadataContainer metadataContainer;
        protected bool ShowOverwriteFilesOption;
        


        static ModelItemWizard()
        {
            TemplateItemWizardBase.WizardTypeName = "ModelItemWizard";
        }

        /// <summary>
        /// ProjectItemFinishedGenerating calls this for each generated item, and only an item whose
        /// name ends with ModelExtension becomes newItem. The comparison is case-sensitive.
        /// </summary>
        public override bool ChangeProjectItem(ProjectItem projectItem)
        {
            return projectItem.Name.EndsWith(this.ModelExtension);
        }

        protected override bool ShouldAddProjectItem(string filePath)
        {
            return base.ShouldAddProjectItem(filePath);
        }

        protected override void RunFinished()
        {
            try
            {
                // Tracing is paired with Uninitialize in finally. Any exception here, including
                // one from OnNewItemCreated, is only traced.
                TraceUtils.Initialize(this.activeSolutionProject);
                // newItem is still null when no generated item matched ChangeProjectItem, and then
                // nothing is done.
                if (this.newItem != null)
                {
                    string newItemName = this.newItem.Name;
                    // Refreshes activeSolutionProject before it is used for the config update, the
                    // save and the build-project check.
                    InitializeActiveProject();
                    string itemFileName = GetProjectItemFilePath(this.newItem);
                    // Stored paths are made relative to the item before OnNewItemCreated runs. The
                    // output path changes only when it exists and output goes to the project.
                    ChangeTemplatePathToRelative(modelSettings.CodeGenerationSettings, itemFileName);
                    ChangeOutputPathToRelative(modelSettings.CodeGenerationSettings, itemFileName);
                    string providerName = modelSettings.BackendConfigurationSettings.BackendConfiguration.ProviderName;
                    string backend = modelSettings.BackendConfigurationSettings.BackendConfiguration.Backend;
                    // Writes the connection name and string chosen in the wizard into the
                    // configuration of the project that contains the new item.
                    WizardUtils.UpdateConfig(providerName, backend, this.modelSettings.AppConfigConnectionPropertyName, this.modelSettings.AppConfigConnectionString, true, this.newItem.ContainingProject);
                    // The connection values go into the static dictionary shared through
                    // MultiProjectTemplateWizardBase, under these three keys.
                    MultiProjectTemplateWizardBase.GlobalDictionary["ConnectionString"] = this.modelSettings.AppConfigConnectionString;
                    MultiProjectTemplateWizardBase.GlobalDictionary["ConnectionStringName"] = this.modelSettings.AppConfigConnectionPropertyName;
                    MultiProjectTemplateWizardBase.GlobalDictionary["ConnectionProviderName"] = providerName;
                    this.OnNewItemCreated();
                    // The project is saved before its build project is read and checked for the
                    // automation properties.
                    this.activeSolutionProject.Save(this.activeSolutionProject.FullName);
                    Microsoft.Build.BuildEngine.Project buildProject = Utils.GetBuildProject(this.activeSolutionProject);
                    if(!Utils.IsProjectAutomationPropertiesSet(buildProject))
                    {
                        // When the properties are missing, the user is told the project must be
                        // reloaded, and the properties are then set.
                        MessageBox.Show(Telerik.VS.Data.Design.Properties.Resources.ProjectMustBeReloaded, @"Project Reload", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        Utils.SetProjectAutomationProperties(this.dte, buildProject, this.activeSolutionProject);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceUtils.TraceMessage(ex.ToString());
            }
            finally
            {
                TraceUtils.Uninitialize();
            }
        }


        /// <summary>
        /// Opening the item may throw a COMException; it is retried up to 10 times, and the loop
        /// ends at the first attempt that does not throw. Other exception types are not caught
        /// here. If every attempt fails, the method still goes on to the Document check.
        /// </summary>
        protected virtual void OnNewItemCreated()
        {
            for (int loopCounter = 0; loopCounter < 10; loopCounter++)
            {
                try
                {
                    var window = this.newItem.Open(EnvDTE.Constants.vsViewKindPrimary);
                    if (window != null)
                        window.Activate();
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    continue;
                }
                break;
            }

            if (this.newItem.Document != null)
            {
                // The 'MetaModel' object is cast directly, so a document exposing another type
                // throws. A null object reaches UpdateDslModel, which returns.
                DslExtensibleObject dslExtensibleObject = (DslExtensibleObject)this.newItem.Document.Object("MetaModel");
                this.UpdateDslModel(dslExtensibleObject);
            }            
        }

        /// <summary>
        /// Sets the ItemType property of each child item whose name ends with '.rlinq.diagram' to
        /// the given build action. It returns when there is no item or the item has no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void SetDiagramFileBuildAction(string buildAction)
        {
            if (newItem == null || newItem.ProjectItems == null)
                return;

            var diagramExtension = ".rlinq" + ".diagram";

            foreach (ProjectItem childItem in newItem.ProjectItems)
            {
                if(childItem.Name.EndsWith(diagramExtension))
                {
                    var property = childItem.Properties.Item(ItemTypePropertyName);
                    if(property != null)
                    {
                        property.Value = buildAction;
                    }
                }
            }
        }
        
        /// <summary>
        /// Fills the designer's domain model from the database using the settings and container the
        /// wizard collected, then titles and lays out its diagrams.
        /// </summary>
        private void UpdateDslModel(DslExtensibleObject dslExtensibleObject)
        {
            if (dslExtensibleObject == null)
                return;

            DomainModel dslModel = dslExtensibleObject.MetaModel;

            string backend = this.modelSettings.BackendConfigurationSettings.BackendConfiguration.Backend;
            Backend backendType = EnumerationHelper.GetEnumValue(backend, Backend.NONE);
            // The bridge's type resolver is replaced only when the backend has a default schema
            // mapper.
            IDefaultSchemaMapper mapper = MappingHandler.GetDefaultSchemaMapper(backendType);
            if (mapper != null)
                dslModel.Bridge.TypeResolver = mapper.GetTypeResolver(this.metadataContainer);

            // BackendType is set before the container is handed to InitializeFromDatabase.
            this.metadataContainer.BackendType = backendType;
            dslModel.Bridge.InitializeFromDatabase(this.metadataContainer, this.modelSettings);

            EntityDiagramsDiagram entityDiagram = EntityDiagramsSerializationHelper.GetDiagram(dslModel);
            // The title action and the schema-explorer refresh are optional delegates, called only
            // when assigned.
            if (entityDiagram != null && entityDiagram.SetDiagramTitleAction != null)
                entityDiagram.SetDiagramTitleAction(entityDiagram.Name);

            // AutoLayout all diagrams
            var diagrams = EntityDiagramsSerializationHelper.GetDiagrams(dslModel);
            foreach (EntityDiagramsDiagram diagram in diagrams)
            {
                diagram.AutoLayoutDiagram();
            }

            if(dslModel.Bridge.RefreshSchemaExplorerWindow != null)
            {
                dslModel.Bridge.RefreshSchemaExplorerWindow();
            }
        }

        protected override void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            // A project already enabled through the add-in cannot also host a model, so the run is
            // cancelled before any other setup.
            if(IsProjectEnabled())
            {
                System.Windows.Forms.MessageBox.Show("This project is already enabled by Telerik Data Access." +
                                                     "\r\nYou cannot use project enabling and Telerik Data Access Domain Model in the same project.",
                                                     "Telerik Data Access cannot add item",
                                                     MessageBoxButtons.OK, MessageBoxIcon.Warning);
                throw new WizardCancelledException();
            }

            try
            {
                
                // automationObject is the environment's DTE2 object. It must be stored before
                // InitializeActiveProject, which reads dte.
                dte = (DTE2)automationObject;
                InitializeActiveProject();

                Microsoft.VisualStudio.OLE.Interop.IServiceProvider dteServiceProvider =
                            dte as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
                Microsoft.VisualStudio.Data.ServiceProvider serviceProvider =
                            new Microsoft.VisualStudio.Data.ServiceProvider(dteServiceProvider);

                // The first run installs the service locator's provider, and later runs keep the
                // existing one.
                if (ServiceLocator.ServiceProvider == null)
                {
                    ServiceLocator.ServiceProvider = serviceProvider;
                }

                // Do not remove the following checks. They will ensure that the Visual Data package is properly initialized.
                // This is absolutely necessary for the other data related dialogs to work in design time.
                IVsDataConnectionManager connectionManager = serviceProvider.GetService(
                    typeof(Microsoft.VisualStudio.Data.Services.IVsDataConnectionManager)) as IVsDataConnectionManager;

                if (connectionManager == null)
                {
                    Utils.ShowErrorDialog("An error occurred while loading the Visual Studio Data Package.");
                    throw new WizardCancelledException();
                }

                // Set the ModelPackage as active Design Package
                string errorMsg = string.Empty;
                try
                {
                    // A load failure is shown with its message and turned into
                    // WizardCancelledException, keeping the original as the inner exception.
                    PackageManager.LoadModelPackage(serviceProvider, new Guid("0d646c43-ced0-421b-8e65-b293e8bda85b"));
                }
                catch (Exception ex)
                {
                    errorMsg = "An error occurred loading the Model Package.";
                    Utils.ShowErrorDialog(errorMsg + " " + ex.Message);         
                    throw new WizardCancelledException(errorMsg, ex);
                }


                // The language defaults to C# when there is no project or code model.
                applicationType = Telerik.OpenAccess.Common.UI.Utils.GetApplicationType(serviceProvider, this.activeSolutionProject);
                projectLanguage = EnvDTE.CodeModelLanguageConstants.vsCMLanguageCSharp;
                if (this.activeSolutionProject != null && this.activeSolutionProject.CodeModel != null)
                {
                    projectLanguage = this.activeSolutionProject.CodeModel.Language;
                }
                // For example, a VB project with an empty extension gets ModelExtension '.vb', so
                // its item name must then end with '.vb'.
                if (string.IsNullOrEmpty(this.ModelExtension))
                    this.ModelExtension = projectLanguage == EnvDTE.CodeModelLanguageConstants.vsCMLanguageVB ? ".vb" : ".cs";

                TraceUtils.Initialize(this.activeSolutionProject);
                string originalRLinqName = null;
                replacementsDictionary.TryGetValue("$rootname$", out originalRLinqName);

                // A case-insensitive ordinal check, so 'Model.RLINQ' passes for '.rlinq'. A
                // failing name shows an error and ThrowAbort ends the run.
                if(!originalRLinqName.ToUpperInvariant().EndsWith(ModelExtension.ToUpperInvariant(), StringComparison.Ordinal))
                {
                    string msg = "Your model file name must end with the extension '{0}'.";

                    Utils.ShowErrorDialog(string.Format(CultureInfo.CurrentCulture, msg, new object[] { this.ModelExtension }));
                    ThrowAbort();
                }

                if(Utils.IsSilverlightProject(activeSolutionProject))
                {
                    Utils.ShowErrorDialog("Telerik OpenAccess domain models cannot be added to a Silverlight project.");
                    throw new WizardCancelledException();
                }

                if (TraceUtils.TraceVerbose)
                {
                    TraceUtils.TraceMessage(string.Format("{0}.RunStarted(): starting Wizard UI", WizardTypeName));
                }

                // Fresh settings and a fresh container on each run, with naming defaults for the
                // project language. The context name is the item name without its extension.
                this.modelSettings = new ModelSettings();
                this.modelSettings.NamingSettings = ModelNamingSettings.GetDefaultNamingSettings(this.projectLanguage);
                this.metadataContainer = new MetadataContainer();
                this.metadataContainer.Name = GetContextNameFromRlinqName(originalRLinqName);

                // A cancelled or failed wizard throws WizardCancelledException out of RunStarted
                // after the finally block has uninitialized tracing.
                ShowAddNewItemWizard();
            }
            finally
            {
                TraceUtils.Uninitialize();
            }
        }

        /// <summary>
        /// 'SalesModel.rlinq' gives 'SalesModel'. The last occurrence of the extension is found
        /// case-insensitively, and it and anything after it are dropped. A name without the
        /// extension is returned unchanged, and null or empty gives empty.
        /// </summary>
        private string GetContextNameFromRlinqName(string rlinqName)
        {
            if(string.IsNullOrEmpty(rlinqName))
                return string.Empty;

            int pos = rlinqName.LastIndexOf(ModelExtension, StringComparison.OrdinalIgnoreCase);

            return pos <= -1 ? rlinqName : rlinqName.Substring(0, pos);
        }

        [ExcludeFromCodeCoverage]
        private void ShowAddNewItemWizard()
        {
            // A missing package, service locator or editor service returns without showing the
            // wizard and without cancelling, so RunStarted goes on with the default settings.
            IDataPackage package = PackageManager.Package;
            if (package == null)
                return;

            IDslServiceLocator serviceLocator = package.DslPackageServiceLocator;
            if (serviceLocator == null)
                return;

            IDslEditorService editorService = serviceLocator.EditorService;
            if (editorService == null)
                return;

            bool? result;
            var wizardSettings = CreateWizardSettings();
            // Exceptions from the wizard are traced when tracing is on, shown to the user and
            // turned into a cancellation.
            try
            {
                result =
                    editorService.GetAddNewItemWizard(this.modelSettings, this.metadataContainer, wizardSettings);

            }
            catch (Exception ex)
            {
                if(TraceUtils.TraceOn)
                    TraceUtils.TraceMessage(string.Format(CultureInfo.CurrentCulture, "An exception occurred launching the wizard.  Message is {0}.  Stack trace is {1}", new object[] {ex.Message, ex.StackTrace}));
                
                string msg = "An unexpected exception has occurred. The exception message is: '{0}'.";
                Utils.ShowErrorDialog(string.Format(CultureInfo.CurrentCulture, msg, new object[] { ex.Message }));
                throw new WizardCancelledException();
            }

            // The result is nullable, and both false and null cancel the run. Only true keeps what
            // the wizard filled in.
            if (result != true)
                throw new WizardCancelledException();

            if (TraceUtils.TraceVerbose)
            {
                TraceUtils.TraceMessage(string.Format("{0}.RunStarted(): finalizing Wizard UI", WizardTypeName));
            }
        }

        /// <summary>
        /// These settings are passed to the editor's wizard; subclasses override this to change the
        /// title and options.
        /// </summary>
        protected virtual WizardSettings CreateWizardSettings()
        {
            return new WizardSettings()
                       {
                           WizardTitle = "Domain",
                           ShowDiagramPerSchemaOption = true
                       };
        }
               
        /// <summary>
        /// Looks for the add-in assembly by its exact full name among those loaded in the current
        /// AppDomain; if several match, the last one is used. When found, its public static
        /// IsActualProjectEnabled is invoked by reflection with no arguments, and the result is
        /// unboxed to bool. A missing assembly, type or method gives false.
        /// </summary>
        private bool IsProjectEnabled()
        {
            bool result = false;
            System.Reflection.Assembly addInAssembly = null;
            foreach (System.Reflection.Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                if(assembly.FullName == "Telerik.OpenAccess.SDK.AddIn, Version=2015.1.225.1, Culture=neutral, PublicKeyToken=7ce17eeaf1d59342")
                {
                    addInAssembly = assembly;
                }
            }

            if (addInAssembly != null)
            {
                Type baseAddinType = addInAssembly.GetType("Telerik.OpenAccess.Sdk.Addin.VSAddin.BaseAddin");
                if (baseAddinType != null)
                {
                    System.Reflection.MethodInfo isProjectEnabled = baseAddinType.GetMethod("IsActualProjectEnabled");
                    if (isProjectEnabled != null)
                    {
                        result = (bool)isProjectEnabled.Invoke(null, new object[]{});
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only a custom template that is in use and exists on disk is rewritten, as a path
        /// relative to the item file.
        /// </summary>
        protected virtual void ChangeTemplatePathToRelative(CodeGenerationSettings settings, String itemFileName)
        {
            if (settings.UseCustomTemplate && File.Exists(settings.CustomTemplateFileName))
            {
                settings.CustomTemplateFileName = GetRelativePath(settings.CustomTemplateFileName, itemFileName);
            }
        }

        protected virtual void ChangeOutputPathToRelative(CodeGenerationSettings settings, String itemFileName)
        {
            if (!String.IsNullOrEmpty(settings.OutputPath)
                && settings.OutputMode == OutputFileMode.Project
                && Directory.Exists(settings.OutputPath))
            {
                // Unlike the template path, the output path is made relative to the directory that
                // holds the item, not to the item file itself.
                itemFileName = UpdateDatabaseUtils.GetParentDirectory(itemFileName);
                settings.OutputPath = GetRelativePath(settings.OutputPath, itemFileName);
            }
        }

        [ExcludeFromCodeCoverage]
        protected string GetProjectItemFilePath(ProjectItem item)
        {
            // An item that is open as a document uses the document's Path; otherwise its first
            // file name is used.
            string result = string.Empty;
            if (item.Document != null)
            {
                result = item.Document.Path;
            }
            else
            {
                result = item.get_FileNames(0);
            }
            return result;
        }

        /// <summary>
        /// The parameters come in reverse order to the helper: the result leads from fromPath to
        /// toPath.
        /// </summary>
        private string GetRelativePath(string toPath, string fromPath)
        {
            string relativePath = PathHelper.RelativePathTo(fromPath, toPath);
            return relativePath;
        }

        protected string GetRootNamespace()
        {
            // Gives the project's root namespace only when settings and project exist and the
            // naming settings are for VB; every other case gives an empty string.
            if (this.modelSettings != null && this.activeSolutionProject != null
                && this.modelSettings.NamingSettings.ProjectLanguage == EnvDTE.CodeModelLanguageConstants.vsCMLanguageVB)
            {
                return DteHelper2.GetProjectRootNamespace(this.activeSolutionProject);
            }
            return String.Empty;
        }
       
     
    }
}
