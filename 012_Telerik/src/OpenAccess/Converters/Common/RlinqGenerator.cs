/*
 * Writes a designer model file for a Visual Studio project from an OpenAccess metadata container.
 * GenerateRlinq creates a modeling Store loaded with the design-surface and entity-diagram domain
 * models. Inside one transaction it fills a DomainModel with the container, settings, name and
 * namespace, imports the persistent types and saves the result to the given path. Callers reach it
 * through the shared Instance, which is created on first use.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.TextTemplating;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using VSLangProj;
using EnvDTE;
using EnvDTE80;
using Telerik.VS.Data.Design.CommonHelpers;

namespace Telerik.OpenAccess.Converters.Common
{
	using Telerik.Data.Dsl;
	using Telerik.OpenAccess.CodeGeneration;
	using Telerik.OpenAccess.Metadata;

    public sealed class RlinqGenerator
    {
        #region Fields
        private static RlinqGenerator instance;
        #endregion

        #region Properties
        public static RlinqGenerator Instance
        {
            get
            {
                // The instance is created on the first read and the same object is returned
                // afterwards.
                if (RlinqGenerator.instance == null)
                {
                    RlinqGenerator.instance = new RlinqGenerator();
                }
                return RlinqGenerator.instance;
            }
        }
        #endregion

        #region Public methods
        public bool GenerateRlinq(EnvDTE.Project currentProject, MetadataContainer container, Telerik.Data.Dsl.ModelSettings settings, string fullPath)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            // An empty path is rejected the same way as a null one, before any directory or store
            // work happens.
            if (String.IsNullOrEmpty(fullPath))
            {
                throw new ArgumentNullException("fullPath");               
            }

            // The target folder is created up front so that saving the model does not fail on a
            // missing directory; this step sits outside the try, so file system errors here reach
            // the caller.
            string directory = System.IO.Path.GetDirectoryName(fullPath); 
            if (!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }

            DomainModel model = null;
            Store store = this.CreateStore();

            // Any exception thrown while building or saving the model is swallowed and reported as
            // false, while the argument checks above still throw to the caller.
            try
            {
                // Elements of a modeling Store can only be created and changed while a transaction
                // is open, so the DomainModel is built inside it.
                using (Transaction transaction = store.TransactionManager.BeginTransaction())
                {

                    model = new DomainModel(store, new PropertyAssignment[] { });
                    model.OpenAccessMetadata = container;
                    model.Settings = settings;
                    model.Name = container.Name;

                    string modelNamespace = container.DefaultNamespace;
                    // When the container has no default namespace, the project's own namespace is
                    // used instead.
                    if (string.IsNullOrEmpty(modelNamespace))
                    {
                        modelNamespace = DteHelper2.GetProjectNamespace(currentProject);
                    }
                    model.Namespace = modelNamespace;

                    // Runs before the import so the container's association collection is
                    // refreshed by the time the types are read from it.
                    MetadataWorker.UpdateAssociationsCollection(container);                    

                    model.Bridge.ImportPersistentTypesToDomainModel(container);
                    model.EnsureDomainContext();

                    EntityDiagramsSerializationHelper.Instance.SaveModel(model, fullPath);                    
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private Store CreateStore()
        {
            Store store = new Store();
            // Both domain models are loaded because DomainModel comes from the entity-diagram
            // model, which draws on the core design surface types.
            store.LoadDomainModels(new Type[] { typeof(Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel), typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel) });

            return store;
        }        
        #endregion
    }
}
