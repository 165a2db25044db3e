/*
 * Scans one project, or each project in a solution's Projects collection, for references that have
 * the same name as the assembly defining ILoggerService but a lower parsed version. It collects
 * them in outdated and logs a warning for each. UpgradeProject then swaps each collected reference
 * for one to that assembly's file, saves the project and logs the outcome. Afterwards the list is
 * emptied, so IsForUpgrade turns false. ShowLog writes every logged entry to a text file in the
 * first analyzed project's folder and opens it. Context hands the same logger out as
 * ILoggerService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using EnvDTE;
using Telerik.OpenAccess.Tools.Interfaces;
using Telerik.OpenAccess.Tools.Services.Logging;
using Telerik.VS.Data.Design;
using VSLangProj;

namespace Telerik.OpenAccess.Tools
{
    /// <summary>
    /// Finds the references of projects to the runtime assembly this tooling is built against that
    /// point at an older version, and replaces them. Findings and changes go to the upgrade logger
    /// registered in Context.
    /// </summary>
    public class ReferenceUpgradeManager
    {
        /// <summary>
        /// Holds the logger under ILoggerService, so code given Context finds it by that interface
        /// type.
        /// </summary>
        private readonly ServiceContainer context = new ServiceContainer();
        private readonly UpgradeToolLoggerService logger = new UpgradeToolLoggerService();
        private readonly List<Reference> outdated = new List<Reference>();
        private readonly string projectName;
        /// <summary>
        /// The first project that Analyze accepted, and the place the log file is written; it stays
        /// null when no project had a VSProject object.
        /// </summary>
        private Project logProject;

        public ReferenceUpgradeManager(Project project)
        {
            this.projectName = project.Name;
            this.context.AddService(typeof(ILoggerService), this.logger);
            this.Analyze(project);
        }

        public ReferenceUpgradeManager(Solution solution)
        {
            this.projectName = solution.FullName;
            this.context.AddService(typeof(ILoggerService), this.logger);
            // Only the entries of solution.Projects are walked; any entry whose Object is not a
            // VSProject is skipped inside Analyze.
            foreach (Project project in solution.Projects)
            {
                this.Analyze(project);
            }
        }

        public IServiceProvider Context
        {
            get { return this.context; }
        }

        public string ProjectName
        {
            get { return this.projectName; }
        }

        public bool IsForUpgrade
        {
            get { return this.outdated.Count > 0; }
        }

        /// <summary>
        /// Read again on each access; both the name match and the version comparison in Analyze use
        /// it.
        /// </summary>
        private static AssemblyName Current
        {
            get { return typeof(ILoggerService).Assembly.GetName(); }
        }

        private void Analyze(Project project)
        {
            VSProject vsProject = project.Object as VSProject;
            if (vsProject == null)
            {
                return;
            }
            // Only the first accepted project is kept; later projects don't move the log.
            this.logProject = this.logProject ?? project;
            foreach (Reference reference in vsProject.References)
            {
                Version version;
                if (reference.Name == Current.Name && Version.TryParse(reference.Version, out version) && version < Current.Version)
                {
                    this.outdated.Add(reference);
                    this.logger.Log(ActionType.ANALYZE, EventType.Warning, reference.Name, project.Name, reference.Version);
                }
            }
        }

        /// <summary>Points each outdated reference at the current assembly; false if one failed.</summary>
        public bool UpgradeProject()
        {
            bool ok = true;
            foreach (Reference reference in this.outdated)
            {
                // The project comes from the reference itself, because in the solution case the
                // collected references span several projects.
                Project project = reference.ContainingProject;
                // Captured before the try, so the catch block can log which project failed.
                string projectName = project.Name;
                try
                {
                    References references = ((VSProject)project.Object).References;
                    reference.Remove();
                    references.Add(typeof(ILoggerService).Assembly.Location);
                    // Saved at once: the model migration reads the upgraded references back from the project file.
                    project.Save();
                    this.logger.Log(ActionType.UPGRADE, EventType.Information, reference.Name, projectName, Current.Version.ToString());
                }
                catch (Exception ex)
                {
                    // One failure doesn't stop the loop; the other references are still upgraded,
                    // and only the returned flag shows that something failed.
                    ok = false;
                    this.logger.Log(ActionType.UPGRADE, EventType.Error, reference.Name, projectName, ex.Message);
                }
            }
            // Cleared whether or not each upgrade succeeded, so a second call does nothing and
            // IsForUpgrade reports false.
            this.outdated.Clear();
            return ok;
        }

        /// <summary>
        /// Saves the log beside the (first) project and opens it in the editor, as the converters
        /// show theirs.
        /// </summary>
        public void ShowLog()
        {
            if (this.logProject == null)
            {
                return;
            }
            string logFilePath = Path.Combine(VisualStudioHelper.Instance.GetProjectDirectory(this.logProject), "ReferenceUpgradeLog.txt");
            // The first line names what was upgraded; each log item follows as one line with its
            // fields separated by tabs.
            File.WriteAllLines(logFilePath, new[] { "Reference upgrade of " + this.projectName }.Concat(
                this.logger.GetLogItems.Select(item => string.Join("\t", item.ActionType, item.EventType, item.SourceItem, item.ItemName, item.Message))));
            VisualStudioHelper.Instance.ShowLog(this.logProject, logFilePath);
        }

        public static VisualStudioProjectSystem GetApplicationType(IServiceProvider serviceProvider, Project project)
        {
            return Telerik.OpenAccess.Common.UI.Utils.GetApplicationType(serviceProvider, project);
        }
    }
}
