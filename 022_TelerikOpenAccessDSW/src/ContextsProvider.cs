/*
 * Base for providers that list the data contexts for a solution object. Subclasses implement
 * GetContexts, and GetContextFullName formats a display name, so "Model" and "Web" give "Model
 * (Web)".
 */
using System.Collections.Generic;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    public abstract class ContextsProvider : IContextsProvider
    {
        private static readonly string ContextFullNamePattern = "{0} ({1})";        

        public abstract List<Context> GetContexts(ISolutionModelService solutionModelService, ISolutionModelObject solutionObject);

        public string GetContextFullName(string contextName, string projectName)
        {
            return string.Format(ContextFullNamePattern, contextName, projectName);
        }
    }
}
