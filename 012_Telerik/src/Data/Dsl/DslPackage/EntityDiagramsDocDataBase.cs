using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Linq;

namespace Telerik.Data.Dsl.DslPackage
{
    #region EntityDiagramsDocDataBase class
    /// <summary>
    /// This is the DocData for the EntityDiagramsDocData.
    /// It contains the root object, which is the controller object for everything else.
    /// </summary>
    internal abstract class EntityDiagramsDocDataBase : ModelingDocData
    {
        /// <summary>
        /// The elements that load and save validation checks: every element in the store.
        /// </summary>
        protected virtual IEnumerable<ModelElement> GetAllElementsForValidation()
        {
            return this.Store.ElementDirectory.AllElements;
        }

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceProvider">Service Provider</param>
        /// <param name="editorFactoryId">The Guid of the editor factory that created this DocData</param>
        protected EntityDiagramsDocDataBase(IServiceProvider serviceProvider, Guid editorFactoryId)
            : base(serviceProvider, editorFactoryId)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The list of all the file extensions that this DocData knows how to save.
        /// </summary>
        protected override string FormatList
        {
            get
            {
                // The file filter list for saving comes from the domain model's "FormatList"
                // resource.
                return EntityDiagramsDomainModel.SingletonResourceManager.GetString("FormatList");
            }
        }

        /// <summary>
        /// Creates a store when initialized in solution (i.e. not Shared Domain).
        /// </summary>
        /// <returns>Store.</returns>
        protected override Store CreateStore()
        {
            Store retVal = base.CreateStore();

            ICompositionService compositionService = this.CompositionService;
            // Stores the composition service under the extension-enablement key so it can be found
            // through the store. PropertyBag.Add throws on a duplicate key, so this must run once
            // per store. The value is null when CompositionService returns null.
            retVal.PropertyBag.Add("Microsoft.VisualStudio.Modeling.ExtensionEnablement.ContainerId",
                compositionService);
            return retVal;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="sharedStore">The shared store.</param>
        public override void Initialize(Store sharedStore)
        {
            // Imports are satisfied before base initialization so that imported members are
            // already set when the base class runs.
            this.InitializeComposition();
            base.Initialize(sharedStore);
        }

        /// <summary>
        /// Gets the composition service from the CompositionContainer.
        /// </summary>
        protected virtual ICompositionService CompositionService
        {
            get
            {
                return ModelingCompositionContainer.CompositionService;
            }
        }

        /// <summary>
        /// Gets the MEF export provider.
        /// </summary>
        protected virtual ExportProvider ExportProvider
        {
            get
            {
                return ModelingCompositionContainer.ExportProvider;
            }
        }

        /// <summary>
        /// Performs a simple SatisfyImportsOnce of the attributed model for this instance.
        /// </summary>
        protected virtual void InitializeComposition()
        {
            // Satisfy imports
            ICompositionService compositionService = this.CompositionService;
            // With no composition service, imports are skipped without any message.
            if (compositionService != null)
            {
                try
                {
                    compositionService.SatisfyImportsOnce(AttributedModelServices.CreatePart(this));
                }
                catch (Exception e)
                {
                    // If failed to handle the exception, re-throw it to let the outside exception handlers handle it
                    if (!this.HandleBindingFailure(e))
                    {
                        // The default HandleBindingFailure always returns true, so only an
                        // override that returns false leads here. A bare throw keeps the original
                        // stack trace.
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Handles when a binding error occurs in MEF.
        /// </summary>
        /// <param name="exception">The binding error exception.</param>
        /// <returns>
        /// true if successfully handled the failure.
        /// </returns>
        protected virtual bool HandleBindingFailure(Exception exception)
        {
            // The full exception text is shown as a warning against this file, and opening
            // continues.
            string message = String.Format(
                CultureInfo.CurrentCulture,
                EntityDiagramsDomainModel.SingletonResourceManager.GetString("BindingErrorOccurred"),
                exception.ToString());

            this.AddErrorListItem(
                new SimpleErrorListItem(
                    message,
                    this.FileName,
                    TaskPriority.Normal,
                    TaskErrorCategory.Warning));

            //mark as handled
            return true;
        }

        /// <summary>
        /// Gets the serializer locator.
        /// </summary>
        protected ISerializerLocator SerializerLocator
        {
            get
            {
                // This is created once and then cached. If CreateSerializerLocator returns null
                // because there is no ExportProvider, the field stays null and creation is retried
                // on every access.
                if (this.serializerLocator == null)
                {
                    this.serializerLocator = this.CreateSerializerLocator();
                }

                return this.serializerLocator;
            }
        }

        /// <summary>
        /// Creates the serializer locator to be used by this document.
        /// </summary>
        /// <returns>Serializer locator.</returns>
        protected virtual ISerializerLocator CreateSerializerLocator()
        {
            if (this.ExportProvider == null)
            {
                return null;
            }
            return new StandardSerializerLocator(this.ExportProvider);
        }

        /// <summary>
        /// Gets the extension locator.
        /// </summary>
        protected IExtensionLocator ExtensionLocator
        {
            get
            {
                // This follows the same caching rule as SerializerLocator: a null result is not
                // cached, so creation is retried on later accesses.
                if (extensionLocator == null)
                {
                    extensionLocator = this.CreateExtensionLocator();
                }

                return extensionLocator;
            }
        }

        /// <summary>
        /// Creates the extension locator to be used by this document.
        /// </summary>
        /// <returns>Extensions locator.</returns>
        protected virtual IExtensionLocator CreateExtensionLocator()
        {
            if (this.ExportProvider == null)
            {
                return null;
            }
            return new StandardExtensionLocator(this.ExportProvider);
        }


        /// <summary>
        /// Create the validation controller
        /// </summary>
        /// <returns>Validation controller.</returns>
        public VsValidationController ValidationController
        {
            get
            {
                // On first access, the controller is created and an ErrorListObserver is attached
                // to it. Dispose detaches that observer and clears the messages.
                if (this.validationController == null)
                {
                    this.validationController = this.CreateValidationController();
                    errorListObserver = new ErrorListObserver(base.ServiceProvider);
                    validationController.AddObserver(errorListObserver);
                }
                return validationController;
            }
        }

        /// <summary>
        /// Create a VsValidationController instance. 
        /// </summary>
        /// <returns>The VsValidationController instance. </returns>
        protected virtual VsValidationController CreateValidationController()
        {
            // This class attaches the ErrorListObserver only when the instance is created through
            // the ValidationController property.
            return new VsValidationController(base.ServiceProvider);
        }

        /// <summary>
        /// Called to clear the data in this document, this is called when the user tries to open
        /// a file over the top of this document.
        /// </summary>
        /// <param name="disposing">True if called by Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            // Cleanup sits in try so that base.Dispose always runs, even if clearing messages or
            // releasing the lock throws.
            try
            {
                // Nuke validation error messages out so that when the test oracle
                // uses the same process to open up another file, the error list isn't
                // polluted with messages from the old file.
                if (validationController != null)
                {
                    // Clearing messages keeps this file's entries from staying in the error list
                    // after the document is gone.
                    validationController.ClearMessages();
                    validationController.RemoveObserver(errorListObserver);
                    this.validationController = null;
                    //this needs to be disposed since it records notifications
                    //on the error list - and we want to stop listening to those
                    //notifications.
                    if (errorListObserver != null)
                    {
                        errorListObserver.Dispose();
                        errorListObserver = null;
                    }
                }

                if (this.diagramDocumentLockHolder != null)
                {
                    // Disposing the holder releases the lock on the .diagram document taken in
                    // Load.
                    this.diagramDocumentLockHolder.Dispose();
                    this.diagramDocumentLockHolder = null;
                }
                // Resetting the id makes the next GetDiagramPartition call create a fresh
                // partition.
                this.diagramPartitionId = Guid.Empty;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Returns the list of DomainModels for the current Store.
        /// </summary>
        /// <returns>List of DomainModel types.</returns>
        protected override IList<Type> GetDomainModels()
        {
            // The designer's own domain model is always first; extension models are appended after
            // it.
            List<Type> domainModels = new List<Type>();
            domainModels.Add(typeof(EntityDiagramsDomainModel));

            IEnumerable<Type> extensionDomainModels = GetExtensionDomainModels();
            if (extensionDomainModels != null && extensionDomainModels.Count() > 0)
            {
                domainModels.AddRange(extensionDomainModels);
            }

            return domainModels;
        }

        /// <summary>
        /// Gets the domain models contributed by MEF extensions.
        /// </summary>
        /// <returns>Domain models.</returns>
        protected virtual IEnumerable<Type> GetExtensionDomainModels()
        {
            // With no export provider there is no ExtensionLocator, so no extension domain models
            // are added.
            if (ExtensionLocator == null)
            {
                return null;
            }

            IEnumerable<Type> list = ExtensionLocator.GetExtendingDomainModels(typeof(EntityDiagramsDomainModel));
            return list;
        }

        /// <summary>
        /// Actual Load implementation.  
        /// </summary>
        /// <param name="fileName">The absolute file name to load.</param>
        /// <param name="isReload">Loading for a reload.  Store has already been cleared.</param>
        protected override void Load(string fileName, bool isReload)
        {
            SerializationResult loadResults = new SerializationResult();
            DomainModel model = null;

            // Use the schema resolver to indicate the XML namespace that your custom attributes belong to.
            IServiceProvider serviceProvider = this.ServiceProvider;
            ISchemaResolver schemaResolver = new ModelingSchemaResolver(serviceProvider);

            // Deserialize the document. This is required.
            this.SetRootElement(null);

            // Enable DiagramRules before the file is loaded.
            EntityDiagramsDomainModel.EnableDiagramRules(this.Store);

            // The diagram path is the full model path plus the extension, for example Model.ext
            // becomes Model.ext.diagram.
            string diagramFile = fileName + this.DiagramExtension;
            // The model and the diagram load in one call into separate partitions. Reading
            // ValidationController here creates the controller and its error list observer if they
            // do not exist yet.
            model = EntityDiagramsSerializationHelper.Instance.LoadModelAndDiagram(loadResults, this.GetModelPartition(), fileName, this.GetDiagramPartition(), diagramFile, schemaResolver, this.ValidationController, this.SerializerLocator);

            // Update the error list.
            this.SuspendErrorListRefresh();
            try
            {
                // Messages are posted before the failure check, so the errors that make loading
                // fail still appear in the error list.
                foreach (SerializationMessage message in loadResults)
                {
                    this.AddErrorListItem(new SerializationErrorListItem(this.ServiceProvider, message));
                }
            }
            finally
            {
                this.ResumeErrorListRefresh();
            }

            // Throw to prevent the diagram from loading if the serializer was unable to return
            // a valid model.
            if (loadResults.Failed)
            {
                throw new InvalidOperationException(EntityDiagramsDomainModel.SingletonResourceManager.GetString("CannotOpenDocument"));
            }

            // Set the document root element.
            this.SetRootElement(model);

            // Keep the encoding change from making the document dirty.
            if (loadResults.Encoding != null)
            {
                this.ModelingDocStore.SetEncoding(loadResults.Encoding);
                // SetDocDataDirty(0) clears the dirty flag that the encoding change set. A failing
                // HRESULT throws.
                ErrorHandler.ThrowOnFailure(this.SetDocDataDirty(0));
            }

            // Lock the Diagrams document.
            if (this.Hierarchy != null && System.IO.File.Exists(diagramFile) && diagramDocumentLockHolder == null)
            {
                // The lock is taken at most once per doc data. It requires a hierarchy and a
                // diagram file on disk, and the diagram must be a child project item of the model.
                // A diagram that is not a child item stays unlocked.
                uint diagramItemId = SubordinateFileHelper.GetChildProjectItemId(this.Hierarchy, this.ItemId, DiagramExtension);
                if (diagramItemId != VSConstants.VSITEMID_NIL)
                {
                    diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(this.ServiceProvider, this, diagramFile, diagramItemId);
                    if (diagramDocumentLockHolder == null)
                    {
                        // If a child diagram item exists but cannot be locked, loading fails with
                        // a message naming the diagram file.
                        throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, EntityDiagramsDomainModel.SingletonResourceManager.GetString("CannotCloseExistingDiagramDocument"), diagramFile));
                    }
                }
            }
        }

        /// <summary>
        /// Partitions are loaded so we can start doing things with the store
        /// </summary>
        /// <param name="e">DocumentLoadedEventArgs</param>
        protected override void OnDocumentLoaded(EventArgs e)
        {
            // The base runs first, then the same validation and event subscription as after a
            // reload.
            base.OnDocumentLoaded(e);
            this.OnDocumentLoaded();
        }

        /// <summary>
        /// Partitions are loaded so we can start doing things with the store
        /// The override is responsible to resume rule execution.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnDocumentReloaded(EventArgs e)
        {
            base.OnDocumentReloaded(e);
            this.OnDocumentLoaded();
        }

        /// <summary>
        /// Perform an initial validation on loading
        /// </summary>
        protected virtual void OnDocumentLoaded()
        {
            ValidationController validationController = this.ValidationController;
            // Open-category validation runs on every load and reload.
            validationController.Validate(GetAllElementsForValidation(), ValidationCategories.Open);

            // When EntityDiagrams are compartment items, they add handlers for CompartmentItemsChanged
            // in OnRootSet. This fixes the scenario where a diagram is loaded directly (DesignerWindow is open)
            // without the ExplorerView loaded.
            DomainModel model = this.RootElement as DomainModel;
            if (model != null)
            {
                // Only the root's first presentation element is used, and only if it is an
                // EntityDiagramsDiagram.
                IList<PresentationElement> pels = PresentationViewsSubject.GetPresentation(model);
                if (pels.Count > 0)
                {
                    EntityDiagramsDiagram diagram = pels[0] as EntityDiagramsDiagram;
                    if (diagram != null)
                    {
                        diagram.SubscribeCompartmentItemsEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Called before saving
        /// </summary>
        /// <param name="allowUserInterface">
        /// In the event that validation results in a warning, true to present the warning to the
        /// user and let them decide if they want to save; false to always continue with the save.
        /// </param>
        /// <returns>True if method completes successfully.</returns>
        protected override bool CanSave(bool allowUserInterface)
        {
            // Without UI, a new controller is used instead of the cached one with its error list
            // observer. Only an override of CreateValidationController can return null, in which
            // case the save goes ahead without validation.
            VsValidationController validationController = allowUserInterface ? this.ValidationController : this.CreateValidationController();
            if (validationController == null)
            {
                return true;
            }

            // Do OnLoad validation first. Violations of OnLoad constraints make the saved file
            // unloadable and appear as errors in the error list.
            bool hasValidationErrors = !validationController.Validate(GetAllElementsForValidation(), ValidationCategories.Load) && validationController.ErrorMessages.Count != 0;

            // Load-category failure counts as an error only when ErrorMessages is non-empty.
            if (allowUserInterface)
            {
                // Validate the OnSave constraints to show warnings in the
                // user interface.
                validationController.Validate(GetAllElementsForValidation(), ValidationCategories.Save);

                // If there are any errors, we want to return false (so the save is aborted), whether or not
                // the user selects Yes. However, if there are no errors, returning false aborts the save,
                // so we want to control the return value manually.
                if (validationController.ErrorMessages.Count != 0)
                {
                    // The message depends on whether Load-category errors exist. The default
                    // button is No. The result depends only on the answer, so Yes continues the
                    // save even when Load-category errors exist.
                    string message = hasValidationErrors ? "UnloadableSaveValidationFailed" : "SaveValidationFailed";
                    DialogResult result = PackageUtility.ShowMessageBox(this.ServiceProvider, EntityDiagramsDomainModel.SingletonResourceManager.GetString(message),
                        OLEMSGBUTTON.OLEMSGBUTTON_YESNO,
                        OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_SECOND,
                        OLEMSGICON.OLEMSGICON_QUERY);
                    return (result == DialogResult.Yes);
                }
            }

            // No errors -- return true unless one occurred above where we never executed.
            return !hasValidationErrors;
        }

        /// <summary>
        /// Called after the document is saved.  We use this to let the subordinate document know
        /// about the save so that it can refresh its state correctly.
        /// </summary>
        /// <param name="e">EventArgs.</param>
        protected override void OnDocumentSaved(EventArgs e)
        {
            base.OnDocumentSaved(e);

            // Only DocumentSavedEventArgs carries the old and new file names needed for the
            // notification.
            DocumentSavedEventArgs docSave = e as DocumentSavedEventArgs;
            if (docSave != null)
            {
                if (this.ServiceProvider != null)
                {
                    NotifySubordinateDocumentSaved(docSave.OldFileName, docSave.NewFileName);
                }
            }
        }

        /// <summary>
        /// Notifies the subordinate document that we have completed a save.
        /// </summary>
        /// <param name="oldFileName">Old name of the file.</param>
        /// <param name="newFileName">New name of the file.</param>
        protected virtual void NotifySubordinateDocumentSaved(string oldFileName, string newFileName)
        {
            // note we use a doc table notification for the subordinate doc
            // because that's what we'll get if we use save as on the diagram.
            // we don't want to notify the subordinate doc that we saved if
            // the file name has changed, because then the subordinate doc
            // won't save correctly (since it will refresh its state from disk)
            if ((this.ServiceProvider != null) && (StringComparer.OrdinalIgnoreCase.Compare(oldFileName, newFileName) == 0))
            {
                IVsRunningDocumentTable pRDT = (IVsRunningDocumentTable)this.ServiceProvider.GetService(typeof(SVsRunningDocumentTable));
                if (pRDT != null && this.diagramDocumentLockHolder != null && this.diagramDocumentLockHolder.SubordinateDocData != null)
                {
                    // The locked diagram document is identified by its running document table
                    // cookie. A failing HRESULT throws.
                    ErrorHandler.ThrowOnFailure(pRDT.NotifyOnAfterSave(this.diagramDocumentLockHolder.SubordinateDocData.Cookie));
                }
            }
        }

        /// <summary>
        /// Saves the file.
        /// </summary>
        /// <param name="fileName">Filename to save.</param>
        protected override void Save(string fileName)
        {
            SerializationResult saveResults = new SerializationResult();
            DomainModel domainModel = (DomainModel)this.RootElement;
            // The comparison ignores case, so "C:\A\m.x" and "c:\a\M.X" count as a plain save, not
            // Save As.
            bool saveAs = StringComparer.OrdinalIgnoreCase.Compare(fileName, this.FileName) != 0;
            IList<PresentationElement> presentationElements = PresentationViewsSubject.GetPresentation(this.RootElement);

            if (presentationElements.Count > 0)
            {
                // The diagram is written with the model on a plain save, or on Save As when no
                // diagram lock is held. On Save As while the diagram is locked, only the model
                // file is written here.
                if (saveAs == false || this.diagramDocumentLockHolder == null)
                {
                    // If the first element is not an EntityDiagramsDiagram, nothing is written and
                    // saveResults stays empty, so the save does not fail.
                    EntityDiagramsDiagram diagram = presentationElements[0] as EntityDiagramsDiagram;
                    if (diagram != null)
                    {
                        string diagramFileName = fileName + DiagramExtension;
                        try
                        {
                            // Change notifications for the diagram file are suspended so that this
                            // write is not reported as an outside edit. They resume in finally
                            // even if serialization throws.
                            this.SuspendFileChangeNotification(diagramFileName);
                            EntityDiagramsSerializationHelper.Instance.SaveModelAndDiagram(saveResults, domainModel, fileName, diagram, diagramFileName, this.Encoding, false);
                        }
                        finally
                        {
                            this.ResumeFileChangeNotification(diagramFileName);
                        }
                    }
                }
                else
                {
                    EntityDiagramsSerializationHelper.Instance.SaveModel(saveResults, domainModel, fileName, this.Encoding, false);
                }
            }
            else
            {
                EntityDiagramsSerializationHelper.Instance.SaveModel(saveResults, domainModel, fileName, this.Encoding, false);
            }

            // Update the error list
            this.SuspendErrorListRefresh();
            try
            {
                // Messages are posted before the failure check so that save errors remain visible
                // in the error list.
                foreach (SerializationMessage message in saveResults)
                {
                    this.AddErrorListItem(new SerializationErrorListItem(this.ServiceProvider, message));
                }
            }
            finally
            {
                this.ResumeErrorListRefresh();
            }

            // Throw an exception if saving failed.
            if (saveResults.Failed)
            {
                throw new InvalidOperationException(EntityDiagramsDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));
            }
        }

        /// <summary>
        /// Marks the document as changed and ensures that the user gets an AutoRecover
        /// point in case of a crash.
        /// </summary>
        public override void MarkDocumentChangedForBackup()
        {
            base.MarkDocumentChangedForBackup();

            // Ensure we save the diagrams if the user chooses to save.
            if (this.diagramDocumentLockHolder != null && this.diagramDocumentLockHolder.SubordinateDocData != null)
            {
                // The diagram document is marked as well, so it is also saved and backed up along
                // with the model.
                this.diagramDocumentLockHolder.SubordinateDocData.MarkDocumentChangedForBackup();
            }
        }

        /// <summary>
        /// Called when the subordinate document wants us to save a physical representation
        /// to its file. 
        /// </summary>
        /// <param name="subordinateDocument">DocData for the subordinate document.</param>
        /// <param name="fileName">Filename to save.</param>
        protected override void SaveSubordinateFile(Microsoft.VisualStudio.Modeling.Shell.DocData subordinateDocument, string fileName)
        {
            SerializationResult saveResults = new SerializationResult();
            IList<PresentationElement> presentationElements = PresentationViewsSubject.GetPresentation(this.RootElement);
            if (presentationElements.Count > 0)
            {
                // Only the diagram is written here. With no diagram element, nothing is written
                // but success is still reported.
                EntityDiagramsDiagram diagram = presentationElements[0] as EntityDiagramsDiagram;
                if (diagram != null)
                {
                    try
                    {
                        this.SuspendFileChangeNotification(fileName);
                        EntityDiagramsSerializationHelper.Instance.SaveDiagram(saveResults, diagram, fileName, this.Encoding, false);
                    }
                    finally
                    {
                        this.ResumeFileChangeNotification(fileName);
                    }
                }
            }

            SuspendErrorListRefresh();
            try
            {
                foreach (SerializationMessage message in saveResults)
                {
                    this.AddErrorListItem(new SerializationErrorListItem(this.ServiceProvider, message));
                }
            }
            finally
            {
                ResumeErrorListRefresh();
            }

            if (saveResults.Failed == false)
            {
                // The running document table is notified only when the diagram keeps its file
                // name, ignoring case. A Save As of the diagram sends no notification.
                this.NotifySubordinateDocumentSaved(subordinateDocument.FileName, fileName);
            }
            else
            {
                throw new InvalidOperationException(EntityDiagramsDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Gets the diagram extension.
        /// </summary>
        protected virtual string DiagramExtension
        {
            get
            {
                // This extension is appended to the full model file name; it does not replace the
                // model's extension.
                return ".diagram";
            }
        }

        /// <summary>
        /// Gets the string representing the serialized model.
        /// </summary>
        protected override string SerializedModel
        {
            get
            {
                // Returns an empty string when the root element is not a DomainModel.
                DomainModel domainModel = this.RootElement as DomainModel;
                string retVal = String.Empty;

                if (domainModel != null)
                {
                    retVal = EntityDiagramsSerializationHelper.Instance.GetSerializedModelString(domainModel, this.Encoding);
                }
                return retVal;
            }
        }

        /// <summary>
        /// Gets the model partition.
        /// </summary>
        /// <returns>Model partition.</returns>
        protected internal virtual Microsoft.VisualStudio.Modeling.Partition GetModelPartition()
        {
            // The model lives in the store's default partition. This returns null before a store
            // exists.
            return (this.Store != null) ? this.Store.DefaultPartition : null;
        }

        /// <summary>
        /// Gets the diagram partition.
        /// </summary>
        /// <returns>Diagram partition.</returns>
        protected internal virtual Microsoft.VisualStudio.Modeling.Partition GetDiagramPartition()
        {
            Partition diagramPartition = null;
            if (this.Store != null)
            {
                // The diagram partition is created lazily and found again by its id. A new one is
                // created if no partition with that id exists. This returns null without a store.
                if (diagramPartitionId == Guid.Empty || !this.Store.Partitions.TryGetValue(diagramPartitionId, out diagramPartition))
                {
                    diagramPartition = new Partition(this.Store);
                    diagramPartitionId = diagramPartition.Id;
                }
            }

            return diagramPartition;
        }

        #endregion
        #region Member Variables

        /// <summary>
        /// The validation controller
        /// </summary>
        private VsValidationController validationController;

        /// <summary>
        /// The error list observer.
        /// </summary>
        private ErrorListObserver errorListObserver;

        /// <summary>
        /// The lock holder that keeps the subordinate document locked.
        /// </summary>
        protected SubordinateDocumentLockHolder diagramDocumentLockHolder;

        /// <summary>
        /// The serializer locator
        /// </summary>
        private ISerializerLocator serializerLocator;

        /// <summary>
        /// The extension locator
        /// </summary>
        private IExtensionLocator extensionLocator;

        /// <summary>
        /// Guid to identify this partition.
        /// </summary>
        protected Guid diagramPartitionId = Guid.Empty;

        #endregion
    }
    #endregion
}
