/*
 * Holds the choices of the domain model step and checks them. Setting Solution loads the contexts
 * through ContextsProvider and SolutionModelService, then preselects a context and the web project
 * using SourceContextName, SourceProjectName and HostProjectName. Those four must therefore be set
 * before Solution. Choosing a web project seeds the folder for a new service library, and
 * SelectedCodeBehindProject switches between an existing project and a new one. IsDataValid runs
 * its checks in order, stops at the first failure and reports it through
 * SelectDomainModelAddInHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.DSW.Utilities;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The domain model step: offers the domain models (contexts) of the solution, the web
    /// projects that can host the service and the project that gets its code (an existing one or a
    /// new service library).
    /// </summary>
    public class SelectDomainModelViewModel : DswViewModel<ISelectDomainModelView>
    {
        private ISolution solution;
        private List<Context> contexts = new List<Context>();
        private Context selectedContext;
        private IProject selectedWebOutputProject;
        private IProject selectedCodeBehindProject;
        /// <summary>
        /// While true, SelectedCodeBehindProject ignores the stored project and builds one from the
        /// new name and folder.
        /// </summary>
        private bool createServiceLibrary;
        private string newCodeBehindProjectName;
        /// <summary>
        /// Stays null until a web project is chosen or the folder is set directly. Once set, later
        /// web project choices no longer change it.
        /// </summary>
        private string codeBehindProjectFolder;

        public SelectDomainModelViewModel()
            : this(new SelectDomainModelView())
        {
        }

        public SelectDomainModelViewModel(ISelectDomainModelView view)
            : base(view)
        {
            // Default provider. Replace it before setting Solution, because only that setter loads
            // the contexts.
            this.ContextsProvider = new ProjectContextsProvider();
        }

        public override string Title
        {
            get { return "Select Domain Model"; }
        }

        public IContextsProvider ContextsProvider { get; set; }

        public ISolutionModelService SolutionModelService { get; set; }

        public string SourceProjectName { get; set; }

        public string SourceContextName { get; set; }

        public string HostProjectName { get; set; }

        /// <summary>
        /// Setting the solution loads its domain models and preselects the source context and the
        /// host project the wizard was started with.
        /// </summary>
        public ISolution Solution
        {
            get { return this.solution; }
            set
            {
                // Stored before LoadContexts, which reads it. LoadContexts raises Contexts and the
                // selection properties before Solution is announced.
                this.solution = value;
                this.LoadContexts();
                this.OnPropertyChanged("Solution");
                // Projects is read from the solution, so its bindings must reread it.
                this.OnPropertyChanged("Projects");
            }
        }

        public List<Context> Contexts
        {
            get { return this.contexts; }
        }

        public IEnumerable<IProject> Projects
        {
            // Asks the solution on every read; returns an empty sequence when no solution is set.
            get { return this.solution != null ? this.solution.GetAllProjects() : Enumerable.Empty<IProject>(); }
        }

        public Context SelectedContext
        {
            get { return this.selectedContext; }
            set
            {
                this.selectedContext = value;
                this.OnPropertyChanged("SelectedContext");
            }
        }

        public IProject SelectedWebOutputProject
        {
            get { return this.selectedWebOutputProject; }
            set
            {
                this.selectedWebOutputProject = value;
                // Only the first web project chosen seeds the folder. GetDirectoryName is applied
                // twice to the project file's path; with Path.GetDirectoryName semantics,
                // C:\Src\Web\Web.csproj gives C:\Src.
                if (this.codeBehindProjectFolder == null && value != null)
                {
                    this.codeBehindProjectFolder = PathUtility.Instance.GetDirectoryName(PathUtility.Instance.GetDirectoryName(value.FullPath));
                }
                this.OnPropertyChanged("SelectedWebOutputProject");
            }
        }

        /// <summary>
        /// The project that gets the service code; while a new service library is chosen, a
        /// placeholder for that library.
        /// </summary>
        public IProject SelectedCodeBehindProject
        {
            get
            {
                if (this.createServiceLibrary)
                {
                    // Builds a new UnknownProject on every read. A null or empty name gives null,
                    // which IsDataValid reports as no code-behind project.
                    return string.IsNullOrEmpty(this.newCodeBehindProjectName) ? null : new UnknownProject(this.newCodeBehindProjectName, this.CodeBehindProjectFolder);
                }
                return this.selectedCodeBehindProject;
            }
            set
            {
                // Kept even while CreateServiceLibrary is true, and comes back into effect when
                // the flag is switched off.
                this.selectedCodeBehindProject = value;
                this.OnPropertyChanged("SelectedCodeBehindProject");
            }
        }

        public bool CreateServiceLibrary
        {
            get { return this.createServiceLibrary; }
            set
            {
                this.createServiceLibrary = value;
                this.OnPropertyChanged("CreateServiceLibrary");
                // The SelectedCodeBehindProject getter depends on this flag, so its bindings are
                // told to reread it.
                this.OnPropertyChanged("SelectedCodeBehindProject");
            }
        }

        public string NewCodeBehindProjectName
        {
            get { return this.newCodeBehindProjectName; }
            set
            {
                this.newCodeBehindProjectName = value;
                this.OnPropertyChanged("NewCodeBehindProjectName");
                // The placeholder project takes its name from here, so SelectedCodeBehindProject
                // changes too.
                this.OnPropertyChanged("SelectedCodeBehindProject");
            }
        }

        public string CodeBehindProjectFolder
        {
            get { return this.codeBehindProjectFolder; }
            set
            {
                this.codeBehindProjectFolder = value;
                this.OnPropertyChanged("CodeBehindProjectFolder");
            }
        }

        /// <summary>
        /// A context, a web project and a code-behind project in the web project's language are
        /// needed; the web project must target at least the framework of the domain model's and of
        /// the code-behind project. Each failed check is shown to the user.
        /// </summary>
        public bool IsDataValid()
        {
            // Finds the domain model's project by the unique name the context recorded. A context
            // whose project is no longer in the solution counts as no source.
            IProject dalProject = this.selectedContext == null ? null : this.Projects.FirstOrDefault(p => p.UniqueName == this.selectedContext.ProjectUniqueName);
            // Read once, so all the checks below see the same placeholder instance when a new
            // library is chosen.
            IProject codeBehindProject = this.SelectedCodeBehindProject;
            if (dalProject == null)
            {
                SelectDomainModelAddInHelper.Instance.ShowNoSourceMessage(this.View);
                return false;
            }
            if (this.selectedWebOutputProject == null)
            {
                SelectDomainModelAddInHelper.Instance.ShowNoWebProjectSelected(this.View);
                return false;
            }
            if (codeBehindProject == null)
            {
                SelectDomainModelAddInHelper.Instance.ShowNoCodeBehindProjectSelected(this.View);
                return false;
            }
            // This check and the last framework check apply only to an existing code-behind
            // project; they are skipped when a new service library is created.
            if (!this.createServiceLibrary && codeBehindProject.Language != this.selectedWebOutputProject.Language)
            {
                SelectDomainModelAddInHelper.Instance.ShowLanguagesIncompatibleMessage(this.View);
                return false;
            }
            // The web project must target at least the domain model's framework. Example: web 4.0
            // against model 4.5 has equal majors, then minor 0 compared with 5 is negative, so the
            // step fails.
            if (Compare(this.selectedWebOutputProject.TargetFrameworkVersion, dalProject.TargetFrameworkVersion) < 0)
            {
                SelectDomainModelAddInHelper.Instance.ShowTargetFrameworkIncompatibleMessage(this.View, dalProject, this.selectedWebOutputProject);
                return false;
            }
            if (!this.createServiceLibrary && Compare(this.selectedWebOutputProject.TargetFrameworkVersion, codeBehindProject.TargetFrameworkVersion) < 0)
            {
                SelectDomainModelAddInHelper.Instance.ShowOutputServiceProjectFrameworkVersionIncompatibleMessage(this.View, this.selectedWebOutputProject, codeBehindProject);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Orders by Major, then by Minor; equal versions give 0. Callers use only the sign.
        /// </summary>
        private static int Compare(FrameworkVersion left, FrameworkVersion right)
        {
            return left.Major != right.Major ? left.Major.CompareTo(right.Major) : left.Minor.CompareTo(right.Minor);
        }

        private void LoadContexts()
        {
            // Starts from an empty list, so a failed or skipped load never keeps the previous
            // solution's contexts.
            this.contexts = new List<Context>();
            // Without a solution or a SolutionModelService nothing is loaded and no message is
            // shown.
            if (this.solution != null && this.SolutionModelService != null)
            {
                try
                {
                    this.contexts = this.ContextsProvider.GetContexts(this.SolutionModelService, this.solution);
                }
                catch (IncompatibleFluentContextException exception)
                {
                    SelectDomainModelAddInHelper.Instance.HandleIncompatibleFluentContextException(this.View, exception);
                }
                catch (Exception exception)
                {
                    SelectDomainModelAddInHelper.Instance.HandleLoadDomainModelsException(this.View, exception);
                }
            }

            // Prefers the context matching both the start context name and its project, otherwise
            // the first context, or null when none loaded. Going through the setter raises
            // SelectedContext.
            this.SelectedContext = this.contexts.FirstOrDefault(c => c.ContextInfo != null && c.ContextInfo.Name == this.SourceContextName && c.ProjectUniqueName == this.SourceProjectName)
                ?? this.contexts.FirstOrDefault();
            // Null when HostProjectName matches no project. Through the setter, a match may also
            // seed CodeBehindProjectFolder.
            this.SelectedWebOutputProject = this.Projects.FirstOrDefault(p => p.UniqueName == this.HostProjectName);
            this.OnPropertyChanged("Contexts");
        }
    }
}
