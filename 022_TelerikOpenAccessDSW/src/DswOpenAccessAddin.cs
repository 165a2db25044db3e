using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Extensibility.Contracts.Extensibility;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Puts the "Add OpenAccess Service" commands into the project menu of the Data Access
    /// Extensibility, one for each kind of service; a command runs the wizard for its kind.
    /// </summary>
    [Export(typeof(IOpenAccessAddin))]
    public class DswOpenAccessAddin : IOpenAccessAddin
    {
        public const string GroupName = "Add OpenAccess Service";

        private IServiceContainer serviceContainer;

        public void Initialize(IServiceContainer serviceContainer)
        {
            this.serviceContainer = serviceContainer;
        }

        public IList<ICommandGroup> GetCommands(ContextLevels level)
        {
            if ((level & ContextLevels.Project) == 0)
            {
                return null;
            }

            CommandGroup group = new CommandGroup() { Name = GroupName };
            foreach (ServiceTypeChoice choice in GetServiceTypes())
            {
                ServiceTypeChoice serviceType = choice;
                ExtensibilityCommand command = new ExtensibilityCommand("DSW." + choice.Engine.GetType().Name, choice.Name, GroupName + ": " + choice.Name, group.Commands.Count);
                command.Execute = parameters => this.Run(serviceType, parameters.ServiceContainer ?? this.serviceContainer);
                command.QueryStatus = parameters => new CommandStatus() { Caption = serviceType.Name, Enabled = true, Visible = true };
                group.Commands.Add(command);
            }
            return new List<ICommandGroup>() { group };
        }

        /// <summary>
        /// Runs the wizard for the given kind of service over the solution of the services' DTE and
        /// hands the wizard's host to the add-in UI service to show.
        /// </summary>
        public DswWorkflowHost Run(ServiceTypeChoice serviceType, IServiceProvider services)
        {
            ServiceContainer container = new ServiceContainer(services);
            container.AddService(typeof(IWorkflowStateService), new WorkflowStateService());
            container.AddService(typeof(ISolutionModelService), new VsSolutionModelService(services));
            DswWorkflowHost host = new DswWorkflowHost(container);
            // The workflow is disposed once its window has closed, after the finish engine ran.
            using (IWorkflow workflow = new DswWorkflowProvider(serviceType).GetWorkflow())
            {
                workflow.Run(host, new DswWorkflowFinishEngine());

                IAddinUIService uiService = services.GetService(typeof(IAddinUIService)) as IAddinUIService;
                if (uiService != null)
                {
                    uiService.ShowDialog(host);
                }
            }
            return host;
        }

        private static IEnumerable<ServiceTypeChoice> GetServiceTypes()
        {
            yield return new ServiceTypeChoice("WCF Data Service", new Astoria1ServiceGenerationEngine());
            yield return new ServiceTypeChoice("WCF Data Service (OData v2)", new Astoria2ServiceGenerationEngine());
            yield return new ServiceTypeChoice("WCF Data Services 3", new Astoria3ServiceGenerationEngine());
            yield return new ServiceTypeChoice("Atom feed service", new AtomServiceGenerationEngine());
            yield return new ServiceTypeChoice("WCF service", new PlainServiceGenerationEngine());
            yield return new ServiceTypeChoice("REST collection service", new RestServiceGenerationEngine());
            yield return new ServiceTypeChoice("ServiceStack service", new ServiceStackGenerationEngine());
            yield return new ServiceTypeChoice("Web API service", new WebApiServiceGenerationEngine());
        }
    }
}
