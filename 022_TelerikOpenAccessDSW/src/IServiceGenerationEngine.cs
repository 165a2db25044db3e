/*
 * Contract for a service generator. ServiceGenerationViewModel gives it a code generation helper,
 * has it validate the entities, then calls GenerateService, and attaches handlers to
 * GenerationFailed and ErrorGenerationFile only for the duration of that call.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.DSW.Properties;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Generates a data service of one kind (WCF Data Services, WCF, REST, Web API, ...) for the
    /// entities of a domain model.
    /// </summary>
    public interface IServiceGenerationEngine
    {
        event EventHandler GenerationStarted;
        event EventHandler GenerationFinished;
        event EventHandler<ErrorGenerationEventArgs> GenerationFailed;
        event EventHandler<ReplaceFileEventArgs> ReplaceFileConfirmation;
        event EventHandler<ErrorGenerationFileEventArgs> ErrorGenerationFile;

        IServiceConfiguration Configuration { get; }

        bool IsServiceNameEditable { get; }

        string DswTemplatesRootFolder { get; }

        string DtoTemplatesRootFolder { get; }

        string CustomTemplatesRootFolder { get; }

        void SetCodeGenerationHelper(ICodeGenerationHelper helper);

        /// <summary>
        /// Reports prerequisite problems as strings against the wizard's workflow state instead of
        /// throwing.
        /// </summary>
        IEnumerable<string> CheckPrerequisites(IWorkflowStateService stateService);

        /// <summary>
        /// ServiceGenerationViewModel treats an exception from this call as invalid data, then also
        /// checks HasErrors on the chosen entities.
        /// </summary>
        void ValidateEntities(IEnumerable<Entity> entities);

        /// <summary>
        /// The returned bool decides whether ServiceGenerationViewModel stores the settings in the
        /// workflow state.
        /// </summary>
        bool GenerateService(ServiceGenerationSettings settings);

        bool CompleteGeneration(ServiceGenerationSettings settings);
    }
}
