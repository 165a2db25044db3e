using System.Collections.Generic;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Finds the domain models (contexts) of a solution or a project.
    /// </summary>
    public interface IContextsProvider
    {
        List<Context> GetContexts(ISolutionModelService solutionModelService, ISolutionModelObject solutionObject);

        string GetContextFullName(string contextName, string projectName);
    }
}
