/*
 * Implements the Visual Studio template wizard interface by forwarding each explicit interface
 * call to a protected virtual method, so subclasses override only the steps they need. Generated
 * items pass through ProjectItemFinishedGenerating, which keeps the last one accepted by
 * ChangeProjectItem in newItem. Subclasses fill the shared fields dte, activeSolutionProject and
 * applicationType during the run. Static helpers look up services and end a run with E_ABORT.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Helpers;
using Telerik.OpenAccess.Metadata;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TemplateWizard;
using IServiceProvider = System.IServiceProvider;

namespace Telerik.VS.Data.Design
{
    public class TemplateItemWizardBase : IWizard
    {
        /// <summary>
        /// This field is static and shared by every wizard class, and each wizard's static
        /// constructor overwrites it.
        /// </summary>
        protected internal static string WizardTypeName = "TemplateItemWizardBase";
        protected internal static readonly string ItemTypePropertyName = "ItemType";
        /// <summary>
        /// On Windows this is '.\App_Code\'.
        /// </summary>
        protected internal static readonly string AppCodeFolderName = "." + Path.DirectorySeparatorChar + "App_Code" + Path.DirectorySeparatorChar;

        protected EnvDTE.Project activeSolutionProject;
        protected VisualStudioProjectSystem applicationType;
        protected DTE2 dte;
        protected ProjectItem newItem;

        public TemplateItemWizardBase()
        {
            this.activeSolutionProject = null;
            this.applicationType = VisualStudioProjectSystem.NotSpecified;
            this.dte = null;
        }

        protected virtual void BeforeOpeningFile(ProjectItem projectItem)
        {
        }

        void IWizard.BeforeOpeningFile(ProjectItem projectItem)
        {
            this.BeforeOpeningFile(projectItem);
        }

        protected virtual void ProjectFinishedGenerating(Project project)
        {
        }

        void IWizard.ProjectFinishedGenerating(Project project)
        {
            this.ProjectFinishedGenerating(project);
        }

        public virtual bool ChangeProjectItem(ProjectItem projectItem)
        {
            return true;
        }

        protected virtual void ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
            try
            {
                TraceUtils.Initialize(this.activeSolutionProject);
                if (TraceUtils.TraceVerbose)
                {
                    TraceUtils.TraceMessage(string.Format("{0}.ProjectItemFinishedGenerating(): starting", WizardTypeName));
                }

                // Each accepted item replaces the previous one, so with the default
                // ChangeProjectItem the last generated item is kept.
                if (this.ChangeProjectItem(projectItem))
                    this.newItem = projectItem;

                if (TraceUtils.TraceVerbose)
                {
                    TraceUtils.TraceMessage(string.Format("{0}.ProjectItemFinishedGenerating(): ending", WizardTypeName));
                }
            }
            finally
            {
                TraceUtils.Uninitialize();
            }
        }

        void IWizard.ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
            this.ProjectItemFinishedGenerating(projectItem);
        }

        protected virtual void RunFinished()
        {
        }

        void IWizard.RunFinished()
        {
            this.RunFinished();
        }

        protected virtual void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
        }

        void IWizard.RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            this.RunStarted(automationObject, replacementsDictionary, runKind, customParams);
        }

        protected virtual bool ShouldAddProjectItem(string filePath)
        {
            return true;
        }

        bool IWizard.ShouldAddProjectItem(string filePath)
        {
            return this.ShouldAddProjectItem(filePath);
        }

        /// <summary>
        /// Requires dte to be set. If reading ActiveSolutionProjects throws, Solution Explorer is
        /// activated and the read is repeated; a second failure propagates.
        /// </summary>
        protected void InitializeActiveProject()
        {
            Array activeProjects = null;
            // This can throw an exception - by design. 
            try
            {
                activeProjects = this.dte.ActiveSolutionProjects as Array;
            }
            catch
            {
                this.dte.ToolWindows.SolutionExplorer.Parent.Activate();
                activeProjects = this.dte.ActiveSolutionProjects as Array;
            }

            // The first active project is used. With none active, the first project of the
            // solution is used instead, since DTE collections are indexed from 1.
            if (activeProjects.Length > 0)
                this.activeSolutionProject = (EnvDTE.Project)activeProjects.GetValue(0);
            else
                this.activeSolutionProject = this.dte.Solution.Projects.Item(1);            
        }

        #region Static Methods
        /// <summary>
        /// Asks the given provider first. A null provider or a missing service falls back to the
        /// global service of the same type, and null is returned if both fail.
        /// </summary>
        public static T GetService<T>(IServiceProvider provider) where T : class
        {
            Type serviceType = typeof(T);
            T service = provider == null ? default(T) : provider.GetService(serviceType) as T;

            if (service == null)
            {
                service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(serviceType) as T;
            }

            return service;
        }

        protected static void ThrowAbort()
        {
            // The COM HRESULT E_ABORT, turned into an exception, ends the wizard run.
            System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(Microsoft.VisualStudio.VSConstants.E_ABORT);
        }
        #endregion
    }
}
