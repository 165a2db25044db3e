/*
 * Connects the Visual Studio automation solution (EnvDTE) to the add-in solution model.
 * CreateSolution turns each DTE project into a solution item through the item manager registered
 * for its kind, then runs a second pass in which reference managers populate project references.
 * SaveSolution runs the same two passes the other way, saving items first and references second.
 * Both reference passes look up DTE projects by unique name through a shared dictionary cache,
 * rebuilt at the start of each load and after the item saves. Dispose drops the cache and the
 * solution reference.
 */
namespace Telerik.OpenAccess.Extensibility
{
    using System;
    using System.Collections.Generic;
    using EnvDTE;
    using Telerik.OpenAccess.Extensibility.Contracts;
    using Constants = EnvDTE.Constants;

    /// <summary>
    /// Represents a solution model service invoked during Visual Studio session.
    /// </summary>
    public class VsSolutionModelService : ISolutionModelService, IDisposable
    {
        #region Private members
        /// <summary>
        /// Captured once in the constructor and used for every build, save and project enumeration.
        /// </summary>
        private Solution dteSolution;
        /// <summary>
        /// Maps unique project names to DTE projects, and is set back to null by Dispose.
        /// </summary>
        private Dictionary<string, EnvDTE.Project> dteSolutionProjects; 
        #endregion

        #region Construction
        /// <summary>
        /// The solution is captured once here, but the project cache stays null until GetSolution,
        /// SaveSolution, ResetDteProjectsCache or the first FindDteProject lookup fills it.
        /// FindDteProject, and with it BuildProject and the GetTypes methods, fill it on first use
        /// if none of those has run.
        /// </summary>
        public VsSolutionModelService(IServiceProvider serviceContainer)
        {
            if (serviceContainer == null)
            {
                throw new ArgumentNullException("serviceContainer", "The given parameter cannot be null.");
            }

            EnvDTE._DTE dte = serviceContainer.GetService(typeof(EnvDTE._DTE)) as EnvDTE._DTE;
            this.dteSolution = dte.Solution; 
        } 
        #endregion

        #region Protected methods
        /// <summary>
        /// Called with false from the finalizer, in which case nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.dteSolutionProjects != null)
                {
                    this.dteSolutionProjects.Clear();
                    this.dteSolutionProjects = null;
                }

                if (this.dteSolution != null)
                {
                    this.dteSolution = null;
                }
            }
        } 
        #endregion

        #region ISolutionModelService Members

        /// <summary>
        /// Each call builds a fresh VsSolution from the current DTE state and rebuilds the project
        /// cache.
        /// </summary>
        public ISolution GetSolution()
        {
            return this.CreateSolution();
        }

        /// <summary>
        /// A null solution is ignored. Items whose kind has no registered manager are skipped
        /// silently, as are projects whose DTE counterpart or reference manager cannot be found.
        /// </summary>
        public void SaveSolution(ISolution solution)
        {
            if (solution == null)
            {
                return;
            }

            // The foreach casts each item to VsSolutionItem, so an item of another type throws
            // InvalidCastException.
            foreach (VsSolutionItem item in solution.SolutionItems)
            {
                if (item != null &&
                    RegisterContainer.SolutionItemKindToVsSolutionItemManager != null)
                {
                    IVsSolutionItemManager itemManager = RegisterContainer.SolutionItemKindToVsSolutionItemManager.GetItem(item.Kind);
                    if (itemManager != null)
                    {
                        itemManager.Save(this, item);
                        // The DTE solution is saved after each item manager runs, not once at the
                        // end of the loop.
                        DteSolutionUtility.SafeSave(this.dteSolution);
                    }                    
                }
            }

            // Rebuilt after the item saves so the reference pass looks up projects as they stand
            // after those saves.
            this.ResetDteProjectsCache();
            var projectsToProcess = solution.GetAllProjects<VsProject>();
            for (int i = 0; i < projectsToProcess.Count; i++)
            {
                VsProject project = projectsToProcess[i];
                if (project != null)
                {
                    EnvDTE.Project vsProject = this.FindDteProject(project.UniqueName);
                    if (vsProject != null &&
                        RegisterContainer.SolutionItemKindToVsProjectReferencesManager != null)
                    {
                        IVsProjectReferencesManager manager = RegisterContainer.SolutionItemKindToVsProjectReferencesManager.GetItem(project.Kind);
                        if (manager != null)
                        {
                            manager.Save(this, project, vsProject);
                        }                        
                    }
                }
            }

            // A final save persists the changes made by the reference managers.
            DteSolutionUtility.SafeSave(this.dteSolution);
        }

        /// <summary>
        /// The name is checked against the cache first, so an unknown project throws instead of
        /// reaching the DTE build call.
        /// </summary>
        public bool BuildProject(string projectUniqueName)
        {
            if (string.IsNullOrEmpty(projectUniqueName))
            {
                throw new ArgumentException("The given parameter cannot be null or empty string.", "projectUniqueName");
            }

            EnvDTE.Project project = this.FindDteProject(projectUniqueName);
            if (project == null)
            {
                throw new InvalidOperationException("Cannot build project. The given project is not part of the EnvDTE solution and cannot be found.");
            }

            // Builds with the active solution configuration and waits for the build to finish, so
            // LastBuildInfo, the count of projects that failed, is read afterwards. A value of 0
            // means success.
            this.dteSolution.SolutionBuild.BuildProject(this.dteSolution.SolutionBuild.ActiveConfiguration.Name, projectUniqueName, true);
            return this.dteSolution.SolutionBuild.LastBuildInfo == 0;
        }

        #region Type Retrieval

        /// <summary>
        /// Shorthand that passes object as the type argument.
        /// </summary>
        public IList<Type> GetTypes(string projectUniqueName)
        {
            return this.GetTypes<object>(projectUniqueName);
        }

        public IList<Type> GetTypes<T>(string projectUniqueName)
        {
            // All six exclusions are on; callers who need GAC, referenced, non-public, abstract,
            // interface or generic types use the full overload.
            const bool excludeGacTypes = true,
                excludedReferencesTypes = true,
                excludePrivateTypes = true,
                excludeAbstractTypes = true,
                excludeInterfaceTypes = true,
                excludeGenericTypes = true;

            return this.GetTypes<T>(projectUniqueName, excludeGacTypes, excludedReferencesTypes, excludePrivateTypes,
                excludeAbstractTypes, excludeInterfaceTypes, excludeGenericTypes);
        }

        /// <summary>
        /// Validates the name and resolves the DTE project through the cache, then leaves all
        /// filtering to DteProjectUtility.
        /// </summary>
        public IList<Type> GetTypes<T>(string projectUniqueName, bool excludeGacTypes, bool excludeReferencesTypes, bool excludePrivateTypes,
            bool excludeAbstractTypes, bool excludeInterfaceTypes, bool excludeGenericTypes)
        {
            if (string.IsNullOrEmpty(projectUniqueName))
            {
                throw new ArgumentException("The given parameter cannot be null or empty string.", "projectUniqueName");
            }

            EnvDTE.Project project = this.FindDteProject(projectUniqueName);
            if (project == null)
            {
                throw new InvalidOperationException("Cannot get project types. The given project is not part of the EnvDTE solution and cannot be found.");
            }

            return DteProjectUtility.GetTypes<T>(project, excludeGacTypes, excludeReferencesTypes, excludePrivateTypes, excludeAbstractTypes,
                excludeInterfaceTypes, excludeGenericTypes);
        }

        /// <summary>
        /// Uses the same defaults as GetTypes, with all six exclusions set to true.
        /// </summary>
        public IList<Type> GetOpenAccessContextTypes(string projectUniqueName)
        {
            return this.GetOpenAccessContextTypes(projectUniqueName, true, true, true, true, true, true);
        }

        public IList<Type> GetOpenAccessContextTypes(string projectUniqueName,
            bool excludeGacTypes, bool excludeReferencesTypes, bool excludePrivateTypes,
            bool excludeAbstractTypes, bool excludeInterfaceTypes, bool excludeGenericTypes)
        {
            if (string.IsNullOrEmpty(projectUniqueName))
            {
                throw new ArgumentException("The given parameter cannot be null or empty string.", "projectUniqueName");
            }

            EnvDTE.Project project = this.FindDteProject(projectUniqueName);
            if (project == null)
            {
                throw new InvalidOperationException("Cannot get project types. The given project is not part of the EnvDTE solution and cannot be found.");
            }

            return DteProjectUtility.GetOpenAccessContextTypes(project,
                excludeGacTypes, excludeReferencesTypes, excludePrivateTypes, excludeAbstractTypes,
                excludeInterfaceTypes, excludeGenericTypes);
        }

        #endregion

        #endregion

        #region Internal members
        /// <summary>
        /// The lookup goes through the cache built by ResetDteProjectsCache, and builds that cache
        /// first if it is still empty. An unknown name returns null rather than throwing.
        /// </summary>
        internal EnvDTE.Project FindDteProject(string projectUniqueName)
        {
            if (this.dteSolutionProjects == null)
            {
                this.ResetDteProjectsCache();
            }

            if (this.dteSolutionProjects.ContainsKey(projectUniqueName))
            {
                return this.dteSolutionProjects[projectUniqueName];
            }

            return null;
        }

        /// <summary>
        /// Exposes the captured DTE solution inside the assembly; it is null after Dispose.
        /// </summary>
        internal Solution DteSolution
        {
            get { return this.dteSolution; }
        }

        /// <summary>
        /// The cache is reset before the projects are read, so the later lookups by unique name see
        /// the solution as it is now. Projects with an empty kind or no registered item manager are
        /// left out, as are items a manager returns as null.
        /// </summary>
        internal VsSolution CreateSolution()
        {
            VsSolution solution = new VsSolution(dteSolution.FullName);
            solution.Service = this;
            this.ResetDteProjectsCache();

            foreach (EnvDTE.Project project in this.dteSolution.Projects)
            {
                if (project != null)
                {
                    string kind = DteProjectUtility.GetKind(project);
                    if (!string.IsNullOrEmpty(kind) &&
                        RegisterContainer.DteObjectKindToVsSolutionItemManager != null)
                    {
                        IVsSolutionItemManager itemManager = RegisterContainer.DteObjectKindToVsSolutionItemManager.GetItem(kind);
                        if (itemManager != null)
                        {
                            VsSolutionItem item = itemManager.Create(this, project);
                            if (item != null)
                            {
                                solution.AddSolutionItem(item);
                            }
                        }                        
                    }
                }
            }

            // The reference pass runs only after all items exist, because each reference manager
            // receives the full project list to resolve references against.
            var projectsToEvaluate = solution.GetAllProjects<VsProject>();
            for (int i = 0; i < projectsToEvaluate.Count; i++)
            {
                VsProject project = projectsToEvaluate[i];
                if (project != null)
                {
                    EnvDTE.Project vsProject = this.FindDteProject(project.UniqueName);
                    if (vsProject != null &&
                        RegisterContainer.SolutionItemKindToVsProjectReferencesManager != null)
                    {
                        IVsProjectReferencesManager manager = RegisterContainer.SolutionItemKindToVsProjectReferencesManager.GetItem(project.Kind);
                        if (manager != null)
                        {
                            manager.Populate(this, vsProject, project, projectsToEvaluate);
                        }                        
                    }
                }
            }

            // Called once items and references are in place, just before the solution goes back to
            // the caller.
            solution.ResetState();
            return solution;
        }

        /// <summary>
        /// Clears and discards any previous dictionary, then asks DteSolutionUtility for a new one
        /// built from the captured solution.
        /// </summary>
        internal void ResetDteProjectsCache()
        {
            if (this.dteSolutionProjects != null)
            {
                this.dteSolutionProjects.Clear();
                this.dteSolutionProjects = null;
            }

            this.dteSolutionProjects = DteSolutionUtility.GetAllProjects(this.dteSolution);
        }
        #endregion

        #region Destruction
        /// <summary>
        /// The finalizer passes false, so it releases nothing, and Dispose suppresses it after a
        /// full cleanup.
        /// </summary>
        ~VsSolutionModelService()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Repeated calls do nothing more, because Dispose(bool) checks each reference for null
        /// before clearing it.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        } 
        #endregion
    }
}
