/*
 * Builds the list of domain model contexts from the solution model. For one project, or for every
 * project of a solution, it asks the solution model service for the context types and wraps each
 * type as a Context carrying its owning project, metadata container and class info.
 * SelectDomainModelViewModel calls it with the whole solution.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Finds the domain models of a project (or of every project of a solution) among the
    /// context types of its build output.
    /// </summary>
    public class ProjectContextsProvider : ContextsProvider
    {
        public override List<Context> GetContexts(ISolutionModelService solutionModelService, ISolutionModelObject solutionObject)
        {
            List<Context> contexts = new List<Context>();
            IProject project = solutionObject as IProject;
            ISolution solution = solutionObject as ISolution;
            // A project takes precedence over a solution. Any other kind of solution object yields
            // an empty list, not an error.
            IEnumerable<IProject> projects = project != null ? new[] { project } : (solution != null ? (IEnumerable<IProject>)solution.GetAllProjects() : new IProject[0]);
            foreach (IProject item in projects)
            {
                // Context types are looked up by the project's unique name. ProjectUniqueName
                // below keeps that key so later steps can find the project again, as IsDataValid
                // and GenerateService do.
                foreach (Type contextType in solutionModelService.GetOpenAccessContextTypes(item.UniqueName))
                {
                    // One Context per type. Two projects with a same-named context give two
                    // entries, told apart by ProjectUniqueName.
                    contexts.Add(new Context
                    {
                        FullName = this.GetContextFullName(contextType.Name, item.Name),
                        ProjectUniqueName = item.UniqueName,
                        MetadataContainer = ContextUtils.GetMetadataContainer(contextType),
                        ContextInfo = new ContextClassInfo
                        {
                            Name = contextType.Name,
                            Namespace = contextType.Namespace,
                            FullName = contextType.FullName,
                            ConnectionStringName = ContextUtils.GetConnectionStringNameForContext(contextType)
                        }
                    });
                }
            }

            return contexts;
        }
    }
}
