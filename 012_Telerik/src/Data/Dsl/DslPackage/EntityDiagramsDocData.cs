/*
 * Holds the in-memory document for an entity-diagram model. Load reads the model file and its
 * companion diagram file, lists serialization messages in the error list and locks the diagram
 * file as a subordinate document. Save writes both files back and, when the project item has a
 * suitable custom tool, runs T4 code generation from a language-specific template. A cache of
 * diagrams keyed by Id is lazily kept in step with the store, and views are found by matching
 * their diagram. After loading, the DslBridge taken from the root DomainModel is given services, a
 * type resolver and the project language; before saving, project references and the root namespace
 * are synchronized.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating;
using Telerik.OpenAccess;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Tools.MappingMigration;
using Telerik.VS.Data.Design;
using Utils = Telerik.VS.Data.Design.Utils;
using ProjectItem = EnvDTE.ProjectItem;
using TypeConverterAssemblyResolver = Telerik.VS.Data.Design.TypeConverterAssemblyResolver;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// DocData (Document Data) class that represents the current document and its data at runtime.
    /// </summary>
    // ReSharper disable InconsistentNaming
    [CLSCompliant(false), 
     ComVisible(true)]
    internal class EntityDiagramsDocData
        : global::Telerik.Data.Dsl.DslPackage.EntityDiagramsDocDataBase, IVsExtensibleObject        
    {
        #region Fields

        /// <summary>
        /// Compared with CodeModel.Language to choose the template path and the generated file
        /// extension; GetTemplateRelativePath needs an exact match.
        /// </summary>
        private const string CSharpProjectLanguage = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
        private const string VbProjectLanguage = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
        /// <summary>
        /// Passed unchanged to CloseFrame by CloseView.
        /// </summary>
        private const uint CloseFrameOptions = 66560u;

        /// <summary>
        /// Filled lazily by the DslBridge property from DomainModel.Bridge; stays null until
        /// RootElement is a DomainModel.
        /// </summary>
        private DslBridge dslBridge;
        /// <summary>
        /// Backing cache for Diagrams, filled only through InitializeDiagram; Dictionary.Add throws
        /// on a duplicate Id, so the getter clears the cache before refilling it.
        /// </summary>
        private Dictionary<Guid, EntityDiagramsDiagram> diagrams = new Dictionary<Guid, EntityDiagramsDiagram>();

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor initializes DocData data.
        /// </summary>
        public EntityDiagramsDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
            : base(serviceProvider, editorFactoryId) { }

        #endregion

        #region Overrides

        /// <summary>
        /// Load serialized files and initialize the document in memory. It is called to either 
        /// load the document or re-load it after an external change.
        /// The document should read the data from the files in this method.
        /// </summary>
        /// <param name="fileName">Name of the file to load.</param>
        /// <param name="isReload"> Flag denoting whether the document is being created (false)
        /// or the load is called as a result of reloading the document (true).</param>
        protected override void Load(string fileName, bool isReload)
        {
            // Collects the loader's messages; they go to the error list before Failed is checked,
            // so a failed load still shows why it failed.
            SerializationResult serializationResult = new SerializationResult();
            DomainModel model = null;

            ISchemaResolver schemaResolver =
                new global::Microsoft.VisualStudio.Modeling.Shell.ModelingSchemaResolver(ServiceProvider);

            // Explicitly set the root element to null in order to avoid 
            // its deserialization by the framework
            SetRootElement(null);

            // These rules are set before deserialization so that loading the diagrams runs with
            // FixUpMultipleDiagrams enabled and FixUpDiagram disabled.
            EntityDiagramsDomainModel.EnableDiagramRules(Store);
            Store.RuleManager.DisableRule(typeof(FixUpDiagram));
            Store.RuleManager.EnableRule(typeof(FixUpMultipleDiagrams));

            // The diagram path is the full model path with DiagramExtension appended, so the
            // model's own extension is kept.
            string diagramFile = fileName + this.DiagramExtension;

            // Call the DomainModel's serializer loader
            model = EntityDiagramsSerializationHelper.Instance.LoadModelAndDiagram(serializationResult,
                                                                                   GetModelPartition(), fileName,
                                                                                   GetDiagramPartition(),
                                                                                   diagramFile, schemaResolver,
                                                                                   ValidationController,
                                                                                   SerializerLocator);

            // Refresh is resumed in finally, so the error list is not left suspended if adding an
            // item throws.
            SuspendErrorListRefresh();

            try
            {
                // Load the error list with the serialization messages
                SerializationMessage iterator;
                foreach (var message in serializationResult)
                {
                    iterator = message;
                    AddErrorListItem(new SerializationErrorListItem(ServiceProvider, iterator));
                }
            }
            finally
            {
                ResumeErrorListRefresh();
            }

            // if failed, throw InvalidOperationException with message
            if (serializationResult.Failed)
            {
                // Thrown before SetRootElement(model), so the root element stays null after a
                // failed load.
                throw new InvalidOperationException(
                    EntityDiagramsDomainModel.SingletonResourceManager.GetString("CannotOpenDocument"));
            }

            SetRootElement(model);

            // When the serializer reports an encoding, it is kept for later saves, and
            // SetDocDataDirty(0) keeps the document from being shown as modified by this load.
            if (serializationResult.Encoding != null)
            {
                ModelingDocStore.SetEncoding(serializationResult.Encoding);
                ErrorHandler.ThrowOnFailure(this.SetDocDataDirty(0));
            }

            uint childItemId;
            // The lock is taken only once: a reload with a lock already held skips this, and so
            // does a document outside a project or without a diagram file.
            if (Hierarchy != null && File.Exists(diagramFile) && diagramDocumentLockHolder == null)
            {
                childItemId = SubordinateFileHelper.GetChildProjectItemId(Hierarchy, ItemId, DiagramExtension);
                // uint.MaxValue is treated as no child project item, in which case the diagram
                // file is not locked.
                if (childItemId != uint.MaxValue)
                {
                    diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(ServiceProvider,
                                                                                              this, diagramFile,
                                                                                              childItemId);
                    // A null holder means the diagram document could not be locked, and opening
                    // fails with the diagram path in the message.
                    if (diagramDocumentLockHolder == null)
                    {
                        throw new InvalidOperationException(
                            string.Format(CultureInfo.CurrentCulture,
                                          EntityDiagramsDomainModel.SingletonResourceManager.GetString(
                                              "CannotCloseExistingDiagramDocument"), diagramFile));
                    }
                }
            }

            // Removing before adding keeps CanUndoRedo registered once when Load runs again on
            // reload.
            Store.UndoManager.RemoveCanUndoRedoCallback(CanUndoRedo);
            Store.UndoManager.AddCanUndoRedoCallback(CanUndoRedo);

            // RunCodeGeneration and GetPatchedTemplate later read this path.
            Model.ModelFileFullName = fileName;
        }

        /// <summary>
        /// Save serialization files
        /// The document should save the data into the files in this method.
        /// </summary>
        /// <param name="fileName">Name of the file to be saved.</param>        
        protected override void Save(string fileName)
        {
            SerializationResult serializationResult = new SerializationResult();
            DomainModel model = (DomainModel) RootElement;

            // Case-insensitive, so a save to the same path in different casing is not treated as
            // Save As.
            bool isSaveAs = (StringComparer.OrdinalIgnoreCase.Compare(fileName, this.FileName) != 0);

            // Diagrams are written with the model only when at least one exists and this is either
            // a plain save or no diagram lock is held; a Save As while the lock is held writes the
            // model alone.
            if (this.Diagrams.Count > 0 && (!isSaveAs || diagramDocumentLockHolder == null))
            {
                string diagramFile = fileName + this.DiagramExtension;
                try
                {
                    // Suspended around the write and resumed in finally, so the document's own
                    // write to the diagram file is not reported back as an outside change.
                    SuspendFileChangeNotification(diagramFile);
                    EntityDiagramsSerializationHelper.Instance.SaveModelAndDiagrams(
                        serializationResult,
                        model,
                        fileName,
                        this.Diagrams.Values,
                        diagramFile,
                        this.Encoding,
                        false
                    );
                }
                finally
                {
                    ResumeFileChangeNotification(diagramFile);
                }
            }
            else
            {
                EntityDiagramsSerializationHelper.Instance.SaveModel(
                    serializationResult,
                    model,
                    fileName,
                    this.Encoding,
                    false
                );
            }           


            // Same error-list pattern as in Load: messages are listed first, then Failed is
            // checked.
            SuspendErrorListRefresh();

            try
            {
                // Load the error list with the serialization messages
                SerializationMessage iterator;
                foreach (var message in serializationResult)
                {
                    iterator = message;
                    AddErrorListItem(new SerializationErrorListItem(ServiceProvider, iterator));
                }
            }
            finally
            {
                ResumeErrorListRefresh();
            }

            // if failed, throw InvalidOperationException with message
            if (serializationResult.Failed)
            {
                // Thrown before the code-generation step, so a failed save never generates code.
                throw new InvalidOperationException(
                    EntityDiagramsDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));
            }

            //Run the code generation if the template is set to run on save.
            ProjectItem projItem = Utils.GetProjectItem(Hierarchy, ItemId);
            // Generation runs only when the project item has a non-empty CustomTool other than
            // "MetaModelCodeGenerator".
            if (projItem != null && projItem.Properties != null && projItem.Properties.Item("CustomTool") != null)
            {
                string tool = (string) projItem.Properties.Item("CustomTool").Value;
                if (!string.IsNullOrEmpty(tool) &&
                    !tool.Equals("MetaModelCodeGenerator")) RunCodeGeneration();
            }
        }

        /// <summary>
        /// Opens a T4 session whose output path is the model's directory plus its name and the
        /// language extension (C:\M\Model.rlinq in a C# project gives C:\M\Model.cs), patches the
        /// template and processes it. It does nothing when no project is found.
        /// </summary>
        private void RunCodeGeneration()
        {
            //Get the project that will serve with the session
            Project activeProject = GetDocumentProject();
            if (activeProject == null) return;

            //Set the template file according to project type
            string fileExtension = GetFileExtension(activeProject);
            string projectLanguage = GetProjectLanguage(activeProject);

            //Create the template host from the project
            TextTemplatingHost host = new TextTemplatingHost(ServiceProvider);

            //Patch the template:
            host.TemplateFile = Model.ModelFileFullName;
            host.CreateSession();
            string modelFileName = Path.GetFileNameWithoutExtension(Model.ModelFileFullName);
            host.Session["newItemFullName"] = Path.Combine(Path.GetDirectoryName(Model.ModelFileFullName), modelFileName + fileExtension);

            string transformedTemplate = GetPatchedTemplate(projectLanguage, fileExtension);
            Engine engine = new Engine();
            engine.ProcessTemplate(transformedTemplate, host);
        }

        /// <summary>
        /// Every project that is not VB, including a null project, gets ".cs".
        /// </summary>
        private string GetFileExtension(Project project)
        {
            if (!IsVbNetProject(project)) return ".cs";
            else return ".vb";
        }

        private string GetProjectLanguage(Project project)
        {
            if (!IsVbNetProject(project)) return CSharpProjectLanguage;
            else return VbProjectLanguage;
        }

        /// <summary>
        /// Gets the content of the T4 template and prepare it for processing
        /// </summary>
        public string GetPatchedTemplate(string projectLanguage, string fileExtension)
        {
            // The template's placeholders are replaced with the include directory, the product
            // version, the DSL directory, the model path, the extension and the DSL assembly name.
            string templateContent = GetTemplateContent(projectLanguage);

            string templatesRootPath = Utils.GetAbsoluteDslDirPath();
            // A trailing separator is needed because $DslAssemblyPath$ is written directly before
            // file names in the template.
            if (!templatesRootPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                templatesRootPath += System.IO.Path.DirectorySeparatorChar;
            }

            string includesDir = Utils.GetIncludesDirectory(projectLanguage);
            string dslAssemblyName = this.GetDslAssemblyName(templatesRootPath);

            // The full assembly directive is removed first; once $DslAssemblyPath$ were replaced,
            // this literal would no longer match.
            templateContent =
                templateContent.Replace("<#@ assembly Name=\"$DslAssemblyPath$Telerik.OpenAccess.CodeGeneration.dll\" #>", string.Empty)
                    .Replace("$TemplatesRootPath$", includesDir)
                    .Replace("$ProductVersion$", typeof(global::Telerik.OpenAccess.Metadata.MetadataContainer).Assembly.GetName().Version.ToString())
                    .Replace("$DslAssemblyPath$", templatesRootPath)
                    .Replace("$ModelFile$", this.Model.ModelFileFullName)
                    .Replace("$LanguageSpecificExtension$", fileExtension)
                    .Replace("$DslAssemblyName$", dslAssemblyName);

            return templateContent;
        }

        /// <summary>
        /// On a v2 runtime, the assembly is named by its full name; otherwise by its file path, for
        /// example dslDirPath plus the assembly name plus ".dll".
        /// </summary>
        private string GetDslAssemblyName(string dslDirPath)
        {
            Assembly dslAssembly = typeof(DslBridge).Assembly;
            string assemblyName = dslAssembly.GetName().Name;
            if (dslAssembly.ImageRuntimeVersion.StartsWith("v2"))
            {
                return dslAssembly.FullName;
            }
            else
            {
                assemblyName += ".dll";
                return Path.Combine(dslDirPath, assemblyName);
            }
        }

        /// <summary>
        /// Gets the content of the code generation template for the given project language.
        /// </summary>
        public string GetTemplateContent(string projectLanguage)
        {
            // Throws a plain Exception naming the path when the template file is missing;
            // GetTemplateRelativePath throws first for an unknown language.
            string templateFilePath = GetTemplateFullPath(projectLanguage);
            if (!File.Exists(templateFilePath))
            {
                throw new Exception(String.Format("The code generation template does not exist at the following location: {0}.", templateFilePath));
            }

            string templateContent = File.ReadAllText(templateFilePath);
            return templateContent;
        }

        public string GetTemplateFullPath(string projectLanguage)
        {
            string dslDirPath = Utils.GetAbsoluteDslDirPath();
            string cstTemplateRelativePath = GetTemplateRelativePath(projectLanguage);
            string fullFilePath = System.IO.Path.Combine(dslDirPath, cstTemplateRelativePath);
            return fullFilePath;
        }

        /// <summary>
        /// Matched with ==, so case must match the constants exactly, while IsVbNetProject ignores
        /// case; any other value throws.
        /// </summary>
        private string GetTemplateRelativePath(string projectLanguage)
        {
            if (projectLanguage == CSharpProjectLanguage)
            {
                return @"CodeGenerationTemplates\CSharp\DefaultTemplateCS.tt";
            }
            else if (projectLanguage == VbProjectLanguage)
            {
                return @"CodeGenerationTemplates\VisualBasic\DefaultTemplateVB.tt";
            }
            else
            {
                throw new InvalidOperationException("Unknown project language.");
            }
        }

        /// <summary>
        /// A string context that parses as a diagram Id brings that diagram's open view forward
        /// instead of opening another view; non-string contexts, other strings and diagrams without
        /// a view fall through to the base.
        /// </summary>
        public override void OpenView(Guid logicalView, Object viewContext) 
        {
            Guid diagram;

            if (Guid.TryParse(viewContext as String, out diagram))
            {
                EntityDiagramsDocView docView = GetDocViewForDiagram(diagram);
                if (docView != null)
                {
                    docView.Show();
                    return;
                }
            }

            base.OpenView(logicalView, viewContext);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Closes the diagram's document view if it is open.
        /// </summary>
        /// <param name="diagram">The diagram.</param>
        public void CloseView(EntityDiagramsDiagram diagram)
        {
            // Does nothing for a null diagram or one with no open view.
            if (diagram != null)
            {
                EntityDiagramsDocView docView = GetDocViewForDiagram(diagram);
                if (docView != null)
                {
                    docView.Frame.CloseFrame(CloseFrameOptions);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns null when there is no Store. Otherwise the cache is rebuilt when it holds fewer
        /// diagrams than the model's presentation or holds a diagram whose Store is null: with 2
        /// cached and 3 presented, all 3 are re-added.
        /// </summary>
        protected internal Dictionary<Guid, EntityDiagramsDiagram> Diagrams
        {
            get
            {
                if (this.Store == null)
                {
                    return null;
                }

                IEnumerable<EntityDiagramsDiagram> currentDiagrams = PresentationViewsSubject.GetPresentation(Model).OfType<EntityDiagramsDiagram>();

                // If diagrams are missing or were removed from the store then re-initialize the diagrams in the docData 
                bool requiresDiagramsInitialization = diagrams.Count < currentDiagrams.Count() ||
                    diagrams.Values.Any(d => d.Store == null);

                if (requiresDiagramsInitialization)
                {
                    diagrams.Clear();
                    foreach (EntityDiagramsDiagram diagram in currentDiagrams)
                    {
                        InitializeDiagram(diagram);
                    }
                }

                return diagrams;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Each new diagram gets its own Partition. It is created, attached to Model, named and
        /// cached inside one transaction that is committed before returning.
        /// </summary>
        protected internal EntityDiagramsDiagram CreateNewDiagram(string name)
        {
            using (Transaction createNewDiagramTransaction = Store.TransactionManager.BeginTransaction())
            {
                var partition = new Partition(this.Store);
                EntityDiagramsDiagram result = new EntityDiagramsDiagram(partition);

                result.ModelElement = Model;
                result.Name = name;
                InitializeDiagram(result);

                createNewDiagramTransaction.Commit();

                return result;
            }
        }

        /// <summary>
        /// Gives the diagram a callback to GetActiveDiagram before caching it under its Id.
        /// </summary>
        protected internal void InitializeDiagram(EntityDiagramsDiagram diagram)
        {
            diagram.GetActiveDiagramAction = GetActiveDiagram;

            diagrams.Add(diagram.Id, diagram);
        }

        /// <summary>
        /// Reads the diagram of the current document view through the selection service; returns
        /// null if the service is missing or the view or its diagram is of another type.
        /// </summary>
        internal EntityDiagramsDiagram GetActiveDiagram()
        {
            IMonitorSelectionService selectionService = Store.GetService(typeof(IMonitorSelectionService)) as IMonitorSelectionService;
            if (selectionService != null)
            {
                EntityDiagramsDocView docView = selectionService.CurrentDocumentView as EntityDiagramsDocView;
                if (docView != null)
                {
                    return docView.CurrentDiagram as EntityDiagramsDiagram;
                }
            }
            return null;
        }

        /// <summary>
        /// Goes through the Diagrams property, so the lookup can first rebuild the cache.
        /// </summary>
        internal EntityDiagramsDocView GetDocViewForDiagram(Guid diagramId)
        {
            Dictionary<Guid, EntityDiagramsDiagram> diagrams = this.Diagrams;
            if (diagrams != null)
            {
                EntityDiagramsDiagram diagram = null;
                if (diagrams.TryGetValue(diagramId, out diagram))
                {
                    return GetDocViewForDiagram(diagram);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first open EntityDiagramsDocView whose Diagram is this diagram, or null.
        /// </summary>
        internal EntityDiagramsDocView GetDocViewForDiagram(EntityDiagramsDiagram diagram)
        {
            if (diagram != null)
            {
                foreach (EntityDiagramsDocView docView in this.DocViews.OfType<EntityDiagramsDocView>())
                {
                    if (docView != null && docView.Diagram == diagram)
                    {
                        return docView;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The order matters: the view is closed while the diagram still exists, its class,
        /// interface and comment shapes are removed, the cache entry is dropped, and only then is
        /// the diagram element deleted.
        /// </summary>
        internal void DeleteDiagram(EntityDiagramsDiagram diagram)
        {
            if (diagram == null)
            {
                return;
            }

            CloseView(diagram);

            DomainModelHelper.DeleteElementsFromDiagram<ClassShape>(diagram);
            DomainModelHelper.DeleteElementsFromDiagram<InterfaceShape>(diagram);
            DomainModelHelper.DeleteElementsFromDiagram<CommentBoxShape>(diagram);

            if (Diagrams.ContainsKey(diagram.Id))
            {
                Diagrams.Remove(diagram.Id);
            }

            diagram.Delete();
        }

        /// <summary>
        /// Runs only when a root element was loaded. Bridge setup failures are swallowed so the
        /// document still opens, and the base handler is always called.
        /// </summary>
        protected override void OnDocumentLoaded()
        {
            if (RootElement != null)
            {
                try
                {
                    this.InitializeTypeResolver();
                    this.InitializeProjectLanguage();
               
                    this.DslBridge.ServiceProvider = this.ServiceProvider;
                    this.DslBridge.ValidationResultView =
                        new Telerik.VS.Data.Design.CommonHelpers.ErrorListHelper.ErrorListView(this.Model);
                    this.DslBridge.DslServiceLocator = DslServiceLocator.Instance;
                    this.DslBridge.DefaultMappingInterface = new GenerateDefaultMappingAction();
                    this.DslBridge.RefreshSchemaExplorerWindow = DomainModelHelper.RefreshSchemaExplorer;

                    DefaultMappingHelper.ProccessDefaultMapModel(this);
                }
                catch
                {
                }
            }

            base.OnDocumentLoaded();
        }

        /// <summary>
        /// True only while base.OnDocumentReloaded runs.
        /// </summary>
        internal bool IsDocumentReloading { get; set; }

        protected override void OnDocumentReloaded(EventArgs e)
        {
            this.IsDocumentReloading = true;

            base.OnDocumentReloaded(e);

            this.IsDocumentReloading = false;
        }

        /// <summary>
        /// Any failure while getting the backend's resolver falls back to a default TypeResolver,
        /// and finally assigns whichever resolver was obtained.
        /// </summary>
        private void InitializeTypeResolver()
        {
            ITypeResolver typeResolver = null;
            try
            {
                MetadataContainer model = this.DslBridge.MetaModel;
                Backend backend = model.BackendType;
                // Initialize the MappingMigrator
                Telerik.OpenAccess.SPI.IDefaultSchemaMapper migrator =
                    TeldaTor.Relational.MappingHandler.GetDefaultSchemaMapper(backend);
                typeResolver = migrator.GetTypeResolver(model);
            }
            catch
            {
                typeResolver = new TypeResolver();        
            }
            finally
            {
                this.DslBridge.TypeResolver = typeResolver;
            } 
        }

        /// <summary>
        /// Sets the model naming settings' project language from the project's code model.
        /// </summary>
        private void InitializeProjectLanguage()
        {
            ModelSettings modelSettings = this.DslBridge.ModelSettings;
            if (modelSettings != null)
            {
                ModelNamingSettings namingSettings = modelSettings.NamingSettings;
                if (namingSettings != null)
                {                    
                    namingSettings.ProjectLanguage = this.GetCurrentProjectLanguage();
                }
            }                    
        }

        /// <summary>
        /// Asks the hierarchy root for its automation object, ignoring failures; returns null
        /// unless it is a Project with a CodeModel.
        /// </summary>
        private string GetCurrentProjectLanguage()
        {
            object extObject = null;
            try
            {
                Hierarchy.GetProperty((uint)VSConstants.VSITEMID.Root, (int)__VSHPROPID.VSHPROPID_ExtObject, out extObject);
            }
            catch
            {
            }

            Project project = extObject as Project;
            if (project != null && project.CodeModel != null)
            {
                return project.CodeModel.Language;
            }

            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "This seems to be the only solution to provide string namespace's value while migrating the Telerik Data Access model. " +
                            "The F/X description doesn't suggest anything on this topic but the current implementation is too complex. It requires " +
                            "new features added and new implementation details introduced. This catch levels in fact fix a very minor UI problem " +
                            "while the upgrade issue may still be considered critical.")]
        [SuppressMessage("Microsoft.Naming", "CA1305:SpecifyIFormatProvider",
            MessageId = "System.String.Format(System.String,System.Object,System.Object)",
            Justification = "String.Format is invoked only for exceptions and its arguments are not user-critical.")]
        protected override void OnDocumentSaving(EventArgs e)
        {
            // Without a project, the method returns before any of the steps below and before the
            // base handler runs.
            Project activeProject = this.GetDocumentProject();
            if (activeProject == null)
            {
                return;
            }

            MetadataContainer model = this.DslBridge.MetaModel;
            TypeConverterAssemblyResolver.ProjectItem converterReferenceManager = null;
            try
            {
                // Failures creating or updating the reference manager are rethrown as
                // InvalidOperationException with the cause inside, which stops the save; failures
                // in the namespace step below are ignored.
                converterReferenceManager = new TypeConverterAssemblyResolver.ProjectItem(model, activeProject);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Unable to initialize Telerik.VS.Data.Design.TypeConverterAssemblyResolver.ProjectItem instance. The upgrade process will not be able to continue and add the required project references. This may result in type resolution compilation errors.", ex);
            }

            try
            {
                converterReferenceManager.Update();
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Unable to update project references. This may result in type resolution compilation errors.", ex);
            }

            try
            {
                // For VB, the model's root namespace follows the project's, and implementation
                // properties are re-synced from the previous value when it changes; for other
                // languages it is set to empty.
                if (this.IsVbNetProject(activeProject))
                {
                    string rootNamespace = Telerik.VS.Data.Design.CommonHelpers.DteHelper2.GetProjectRootNamespace(activeProject);
                    if (!String.Equals(model.RootNamespace, rootNamespace))
                    {
                        string prevRootNamespace = model.RootNamespace;
                        model.RootNamespace = rootNamespace;
                        MetadataWorker.SyncImplementationPropertiesOnNamespaceChanged(model, prevRootNamespace);
                    }
                }
                else
                {
                    model.RootNamespace = String.Empty;
                }
            }
            catch { }

            base.OnDocumentSaving(e);
        }

        /// <summary>
        /// Returns null when the DTE service is unavailable.
        /// </summary>
        private Project GetDocumentProject()
        {
            var dte = this.Store.GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
            if (dte != null)
                return Telerik.VS.Data.Design.CommonHelpers.DteHelper2.GetActiveDocumentProject(dte);
            return null;
        }

        /// <summary>
        /// Returns false for a null project, a missing code model or an empty language; otherwise
        /// compares with the VB constant, ignoring case.
        /// </summary>
        private bool IsVbNetProject(Project activeProject)
        {
            if (activeProject == null)
            {
                return false;
            }

            CodeModel projectCodeModel = activeProject.CodeModel;
            if (projectCodeModel == null)
            {
                return false;
            }

            string projectCodeLanguage = projectCodeModel.Language;
            if (string.IsNullOrEmpty(projectCodeLanguage))
            {
                return false;
            }

            int compareResult = string.Compare(projectCodeLanguage, VbProjectLanguage, comparisonType: StringComparison.OrdinalIgnoreCase);

            return (compareResult == 0);
        }

        /// <summary>
        /// Registered in Load; returns false for every undo and redo request.
        /// </summary>
        bool CanUndoRedo(bool isUndo, TransactionItem transactionItem)
        {
            return false;
        }

        #endregion

        #region IVsExtensibleObject Members

        /// <summary>
        /// Only "MetaModel" is supported, and each call wraps the root element in a new object; any
        /// other name sets the out value to null and returns E_INVALIDARG.
        /// </summary>
        public int GetAutomationObject(string propertyName, out object extensibleObject)
        {
            if (propertyName == "MetaModel")
            {
                extensibleObject = new Telerik.VS.Data.Design.DslExtensibleObject((DomainModel)RootElement);
                return VSConstants.S_OK;
            }

            extensibleObject = null;
            return VSConstants.E_INVALIDARG;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Retries on each access until RootElement is a DomainModel; once cached, the bridge is
        /// not read again.
        /// </summary>
        internal DslBridge DslBridge
        {
            get
            {
                if (dslBridge == null)
                {
                    DomainModel model = RootElement as DomainModel;
                    if (model != null)
                    {
                        dslBridge = model.Bridge;
                    }
                }

                return dslBridge;
            }
        }

        internal DomainModel Model
        {
            get
            {
                return RootElement as DomainModel;
            }
        }

        /// <summary>
        /// Event handlers are attached after the base handler runs and removed in
        /// OnDocumentClosing.
        /// </summary>
        protected override void OnDocumentLoaded(System.EventArgs e)
        {
            base.OnDocumentLoaded(e);

            if (this.DslBridge != null)
            {
                this.DslBridge.AddEventHandlers();
            }
        }

        /// <summary>
        /// After the base handler, bridge event handlers are detached and validation details and
        /// ErrorHelper errors are cleared.
        /// </summary>
        protected override void OnDocumentClosing(EventArgs e)
        {
            base.OnDocumentClosing(e);

            if (this.DslBridge != null)
            {
                this.DslBridge.RemoveEventHandlers();
            }

            if (this.Model != null && this.Model.Bridge != null && this.Model.Bridge.ValidationResultView != null)
            {
                this.Model.Bridge.ValidationResultView.ClearValidationDetails();
            }
            ErrorHelper.ClearErrors();
        }

        #endregion
    }
    // ReSharper restore InconsistentNaming
}
