/*
 * Keeps one shared model of the open solution: the DTE solution, its SolutionOptions, and a cache
 * of supported projects indexed by unique name and by DTE project object. GetSolution creates the
 * instance once, and its constructor runs SolutionOpened, which loads the options and then fills
 * the cache. The solution event methods rebuild or clear that cache, and a project lookup that
 * misses triggers one rebuild before giving up. The other members filter the cached projects or
 * read a project's configuration file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using EnvDTE;
using EnvDTE80;

using VSLangProj;
using VSLangProj2;
using VSLangProj80;


using Telerik.OpenAccess.Sdk.Addin.Options;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;

namespace Telerik.OpenAccess.Sdk.Addin
{
	internal partial class VASolution 
	{
		/// <summary>
		/// Shared by both GetSolution overloads. Whichever runs first decides which argument the
		/// instance is built from, and later calls ignore their argument.
		/// </summary>
		private static VASolution cachedSolution;

        Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80 vsaddin;

        private readonly EnvDTE.SolutionEvents solutionEvents;

        private EnvDTE.Solution dteSolution;
        private readonly EnvDTE._DTE applicationObject;

        /// <summary>
        /// These three collections are filled and cleared together, by RefillProjectCache and
        /// ClearProjectCache only.
        /// </summary>
        private readonly List<VAProject> projects = new List<VAProject>();
        private readonly Dictionary<string,VAProject> projectsByName = new Dictionary<string, VAProject>();
        private readonly Dictionary<EnvDTE.Project,VAProject> projectsByProject = new Dictionary<EnvDTE.Project, VAProject>();

        protected SolutionOptions solutionOptions;

        internal VASolution(Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80 addin, EnvDTE._DTE dte)
		{
            vsaddin = addin;            

            // A DTE passed in directly wins; otherwise addin must be non-null, because its
            // ApplicationObject is read.
            if (dte != null)
                applicationObject = dte;
            else
                applicationObject = addin.ApplicationObject;
            solutionEvents = applicationObject.Events.SolutionEvents;

            // Runs the open step at construction, so the options and the project cache are ready
            // as soon as the instance exists.
            SolutionOpened();
		}

		public EnvDTE._DTE ApplicationObject
		{
			get
			{
				return applicationObject;
			}
		}

		internal EnvDTE.Solution DteSolution
		{
			get
			{
				return dteSolution;
			}
		}

        internal SolutionOptions Options
        {
            get
            {
                // Options are null after SolutionBeforeClosing; reading them then reopens against
                // the current DTE solution and rebuilds the cache.
                if (solutionOptions == null)
                    SolutionOpened();
                return solutionOptions;
            }
        }

        public Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80 VSAddin
        {
            get
            {
                return vsaddin;
            }
        }

        internal static VASolution GetSolution(Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80 addin)
		{
			if (cachedSolution == null)
				cachedSolution = new VASolution(addin, null);
			return cachedSolution;
		}

		internal static VASolution GetSolution(EnvDTE._DTE applicationObject)
		{
			if (cachedSolution == null)
				cachedSolution = new VASolution(null, applicationObject);

			return cachedSolution;
		}

        private void RefillProjectCache()
        {
            if (dteSolution == null)
                return;
            ClearProjectCache();

            // Projects are copied into a list first because the loop below appends to that list
            // while walking it.
            List<Project> work = new List<Project>();
            foreach (Project p in dteSolution.Projects)
            {
                work.Add(p);
            }

            // The bound is re-read on each pass, so projects that RecursiveAddProjects appends
            // from solution folders are visited too, including nested folders.
            for (int i = 0; i < work.Count; i++)
            {
                Project item = work[i];
                if (item.Kind == EnvDTE80.ProjectKinds.vsProjectKindSolutionFolder)
                {
                    RecursiveAddProjects(work, item.ProjectItems);
                }
                else
                {
                    VAProject vap = new VAProject(this, item);
                    // Unsupported project types are dropped without Init, so lookups for them
                    // return null.
                    if (vap.IsSupportedProjectType())
                    {
                        vap.Init();
                        projects.Add(vap);
                    }                
                }
            }

            // Dictionary.Add throws ArgumentException if two cached projects share a unique name
            // or a DTE object.
            foreach (VAProject vap in projects)
            {
                projectsByName.Add(vap.DteProject.UniqueName, vap);
                projectsByProject.Add(vap.DteProject, vap);
            }
        }

        /// <summary>
        /// Adds each item that is a project, plus each item's sub-project, and descends through
        /// every item's children. A nested solution folder is added as a project and expanded later
        /// by the main loop.
        /// </summary>
        private static void RecursiveAddProjects(ICollection<Project> work, ProjectItems items)
        {
            foreach (ProjectItem item in items)
            {
                Project p = item as Project;
                if ( p!= null)
                {
                    work.Add(p);
                }
                if (item.SubProject != null)
                    work.Add(item.SubProject);
                if (item.ProjectItems != null)
                    RecursiveAddProjects(work, item.ProjectItems);
            }
        }

		public VAProject GetProject(string projectUniqueName)
		{

            VAProject project;
            // A miss refills the whole cache once and retries, so newly added projects are found;
            // a name that is still unknown returns null.
            projectsByName.TryGetValue(projectUniqueName, out project);
            if (project == null) 
            {
                RefillProjectCache();
                projectsByName.TryGetValue(projectUniqueName, out project);
            }            
            return project;
		}

        public VAProject GetProject(EnvDTE.Project project)
		{
            VAProject vaproject;
            // Falls back to the unique-name lookup, which may rebuild the cache.
            projectsByProject.TryGetValue(project, out vaproject);
            if (vaproject == null) {
                vaproject = GetProject(project.UniqueName);
            }
            return vaproject;            
		}

		public void ClearProjectCache()
		{
            projectsByName.Clear();
            projectsByProject.Clear();

            // Each cached project gets Deinit before the list is emptied, matching the Init it
            // received when it was cached.
            foreach(VAProject p in projects){
                p.Deinit();
            }
            projects.Clear();
		}

		public List<VAProject> GetProjects()
		{
			// Returns the live cache list, which a later rebuild clears and refills in place.
			return projects;
		}

		public VAProject GetActiveProject()
		{
            VAProject activeProject = null;
            if (applicationObject == null)
				return null;

			Array activeProjects = (Array)applicationObject.ActiveSolutionProjects;
			// Only a single selected project counts; no selection, or several selected projects,
			// gives null.
			if (activeProjects != null &&  activeProjects.Length == 1)
			{
				Project dteProject = activeProjects.GetValue(0) as Project;
				if (dteProject != null)
					activeProject = GetProject(dteProject);
			}

			return activeProject;
		}

		public bool isOpenAccessProject(Project project)
		{
            

            VAProject p = GetProject(project);
            if (p != null)
            {
                VSConfig config = null;
                // An AddinException while reading the configuration is swallowed, and the project
                // is then reported as not OpenAccess.
                try
                {
                    config = p.Config;
                }
                catch (AddinException) { }

                if (config != null)
                {
                    System.Xml.XmlDocument xmlDoc = config.Load();
                    if (xmlDoc != null)
                    {
                        // True only when ProjectEnabler.GetXmlElement finds an openaccess element
                        // inside the configuration element.
                        System.Xml.XmlNode xmlConfiguration = ProjectEnabler.GetXmlElement(xmlDoc, "configuration", false, false);
                        if (xmlConfiguration != null)
                        {
                            System.Xml.XmlNode xmlElement = ProjectEnabler.GetXmlElement(xmlConfiguration, "openaccess", false, false);
                            if (xmlElement != null)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
			return false;
		}

        #region GetAllTypesInNamespace, GetAllTypesInAllNamespaces, user types

        internal void GetAllPersUserDefTypesInAllNamespacesAndProjects(Hashtable foundVSCodeElements, Telerik.OpenAccess.Sdk.Design.Core.AddinDefs.CheckMethodFunction checkMethodFunction)
        {
            foreach (VAProject project in projects)
            {
                if (project != null)
                    project.GetAllUserDefTypesInAllNamespace(foundVSCodeElements, checkMethodFunction);
            }
        }

        #endregion


        #region solution events

		public void SolutionAfterClosing()
		{
		}

		public void SolutionBeforeClosing()
		{
			// The solution and options are nulled first, so Options reopens on its next access and
			// RefillProjectCache returns early until then.
			dteSolution  = null;
            solutionOptions = null;
			ClearProjectCache();
		}

		public void SolutionOpened()
		{
			dteSolution  = applicationObject.Solution;
            solutionOptions = new SolutionOptions(this);
            solutionOptions.Load();
            RefillProjectCache();
		}

		public void ProjectAdded(EnvDTE.Project project)
		{
            RefillProjectCache();
		}

		public void ProjectRemoved(EnvDTE.Project project)
		{
            RefillProjectCache();
		}

		public void ProjectRenamed(EnvDTE.Project project, string oldName)
		{
            RefillProjectCache();
		}
        #endregion

        #region aux
        internal List<VAProject> GetAllProjectsWithReverseMapping()
        {
            List<VAProject> vaList = new List<VAProject>();

            foreach (VAProject vaProject in projects)
            {
                if (vaProject.HasReverseMappingConfig())
                    vaList.Add(vaProject);
            }

            return vaList;
        }

        internal List<VAProject> GetAllProjectsEnabled()
        {
            List<VAProject> vaList = new List<VAProject>();

            foreach (VAProject vaProject in projects)
            {
                if (vaProject.IsEnabled())
                    vaList.Add(vaProject);
            }

            return vaList;
        }
        #endregion
    }
}
