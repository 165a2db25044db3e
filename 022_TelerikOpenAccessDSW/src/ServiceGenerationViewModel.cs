/*
 * Holds the choices of the service step and runs generation. Setting Context turns the model's
 * persistent types into Entity objects and suggests a service name. IsDataValid lets the chosen
 * engine validate the entities and checks the user's selection. GenerateService packs the choices
 * into ServiceGenerationSettings, runs the engine with temporary error handlers and, on success,
 * stores the settings in the workflow state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.DSW.Properties;
using Telerik.OpenAccess.DSW.Utilities;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The service step: offers the entities of the chosen domain model, takes the service name
    /// and has the chosen engine generate the service into the solution model.
    /// </summary>
    public class ServiceGenerationViewModel : DswViewModel<IServiceGenerationView>
    {
        private Context context;
        private List<Entity> entities = new List<Entity>();
        private string serviceName;
        /// <summary>
        /// Passed to the engine at each GenerateService call; null until SetCodeGenerationHelper
        /// runs.
        /// </summary>
        private ICodeGenerationHelper codeGenerationHelper;

        public ServiceGenerationViewModel()
            : this(new SelectEntitiesView())
        {
        }

        public ServiceGenerationViewModel(IServiceGenerationView view)
            : base(view)
        {
        }

        public override string Title
        {
            get { return "Select Entities"; }
        }

        public IServiceLocator ServiceLocator { get; set; }

        public ServiceTypeChoice Engine { get; set; }

        public ISolution Solution { get; set; }

        public string CodeBehindProjectName { get; set; }

        /// <summary>
        /// Setting the domain model offers its persistent types as entities, named after the
        /// model's context unless a service name was given.
        /// </summary>
        public Context Context
        {
            get { return this.context; }
            set
            {
                this.context = value;
                // The entities are rebuilt on every set, so earlier Generate choices are lost. No
                // context, or no metadata container, gives an empty list.
                this.entities = value == null || value.MetadataContainer == null ? new List<Entity>() :
                    value.MetadataContainer.PersistentTypes.Select(CreateEntity).ToList();
                // Fills only an empty name: a context named SalesContext gives
                // SalesContextService, but a typed name, or one taken from an earlier context, is
                // kept.
                if (string.IsNullOrEmpty(this.serviceName) && value != null && value.ContextInfo != null)
                {
                    this.serviceName = value.ContextInfo.Name + "Service";
                }
                this.OnPropertyChanged("Context");
                this.OnPropertyChanged("Entities");
                this.OnPropertyChanged("ServiceName");
            }
        }

        public List<Entity> Entities
        {
            get { return this.entities; }
        }

        public string ServiceName
        {
            get { return this.serviceName; }
            set
            {
                this.serviceName = value;
                this.OnPropertyChanged("ServiceName");
            }
        }

        public void SetCodeGenerationHelper(ICodeGenerationHelper helper)
        {
            this.codeGenerationHelper = helper;
        }

        /// <summary>
        /// The engine validates the entities; data is valid with a service name and at least one
        /// chosen entity without errors.
        /// </summary>
        public bool IsDataValid(ISolution solution, string webOutputProjectName, string codeBehindProjectName, string outputCodeBehindProjectFolder)
        {
            // A missing engine, solution or project name makes the data invalid without any
            // message.
            if (this.Engine == null || solution == null || string.IsNullOrEmpty(webOutputProjectName) || string.IsNullOrEmpty(codeBehindProjectName))
            {
                return false;
            }

            try
            {
                // Validates every entity, not just the chosen ones. An exception is reported and
                // counts as invalid data.
                this.Engine.Engine.ValidateEntities(this.entities);
            }
            catch (Exception exception)
            {
                ServiceGenerationAddInHelper.Instance.HandleValidateEntitiesException(this.View, exception);
                return false;
            }

            List<Entity> selected = this.entities.Where(e => e.Generate).ToList();
            // Needs a service name and at least one chosen entity, with no errors among the chosen
            // ones. Example: two of three entities chosen, one of those two with errors, gives
            // false; errors on unchosen entities do not count.
            return !string.IsNullOrEmpty(this.serviceName) && selected.Count > 0 && !selected.Any(e => e.HasErrors);
        }

        /// <summary>
        /// Builds the settings from the wizard's choices (a code-behind project missing from the
        /// solution is created by the engine) and runs the engine; file and generation errors are
        /// shown to the user.
        /// </summary>
        public bool GenerateService(ISolution solution, string webOutputProjectName, string codeBehindProjectName, string outputCodeBehindProjectFolder)
        {
            // Expects a non-null solution and Engine, the same conditions IsDataValid checks
            // first.
            List<IProject> projects = solution.GetAllProjects();
            ServiceGenerationSettings settings = new ServiceGenerationSettings
            {
                Solution = solution,
                SelectedContext = this.context,
                SelectedEntities = this.entities.Where(e => e.Generate).ToList(),
                DataAccessLayerProject = projects.FirstOrDefault(p => this.context != null && p.UniqueName == this.context.ProjectUniqueName),
                WebOutputProject = projects.FirstOrDefault(p => p.UniqueName == webOutputProjectName),
                CodeBehindProject = projects.FirstOrDefault(p => p.UniqueName == codeBehindProjectName) ?? new UnknownProject(codeBehindProjectName, outputCodeBehindProjectFolder),
                ServiceName = this.serviceName
            };

            IServiceGenerationEngine engine = this.Engine.Engine;
            // The handlers are kept in locals so the same instances can be removed in finally;
            // otherwise each call would add another pair and errors would be shown repeatedly.
            EventHandler<ErrorGenerationEventArgs> failed = (s, e) => ServiceGenerationAddInHelper.Instance.HandleGenerationException(this.View, e.Error, this.Engine.Name);
            EventHandler<ErrorGenerationFileEventArgs> fileFailed = (s, e) => ServiceGenerationAddInHelper.Instance.HandleGenerationFileErrors(this.View, e.Errors, e.FileName);
            engine.GenerationFailed += failed;
            engine.ErrorGenerationFile += fileFailed;
            try
            {
                engine.SetCodeGenerationHelper(this.codeGenerationHelper);
                bool result = engine.GenerateService(settings);
                // The settings are stored only on success, and only when a service locator is set.
                if (result && this.ServiceLocator != null)
                {
                    this.ServiceLocator.GetService<IWorkflowStateService>().SetValue(DswWorkflowProvider.ServiceGenerationSettingsAddInKey, settings);
                }
                return result;
            }
            finally
            {
                engine.GenerationFailed -= failed;
                engine.ErrorGenerationFile -= fileFailed;
            }
        }

        private static Entity CreateEntity(MetaPersistentType type)
        {
            // Each member becomes a Property with its type's full name, or null when the member
            // has no type.
            List<Property> properties = type.Members
                .Select(m => new Property(m, m.MemberType == null ? null : m.MemberType.FullName))
                .ToList();
            return new Entity(type, properties);
        }
    }
}
