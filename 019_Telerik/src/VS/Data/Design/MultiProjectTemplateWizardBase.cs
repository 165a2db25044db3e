/*
 * Visual Studio template wizards that pass values between the projects of a multi-project
 * template. The base class implements IWizard and forwards RunStarted and
 * ProjectFinishedGenerating to overridable action methods. Values travel through a static
 * GlobalDictionary shared by every wizard instance in the process. MultiProjectTemplateWizard must
 * run first to store the safe project name before a child wizard reads it. The child turns that
 * name and the assembly version into template tokens. FluentLibraryTemplateWizard also adds a
 * FluentModel item to the generated project.
 */
using Microsoft.VisualStudio.TemplateWizard;
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using System.IO;

namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// A wrapper wizard that determines its path relative to another project in the solution.
    /// </summary>
    public class MultiProjectTemplateWizardBase : IWizard
    {
        internal const string SafeProjectName = "$safeprojectname$";
        internal const string ConnectionString = "ConnectionString";
        internal const string ConnectionStringName = "ConnectionStringName";
        internal const string ConnectionProviderName = "ConnectionProviderName";

        /// <summary>
        /// Static, so it outlives a single wizard run. Nothing here removes entries, so a stored
        /// value stays until a later run overwrites it.
        /// </summary>
        private static Dictionary<string, string> globalDictionary = new Dictionary<string, string>();
        public static Dictionary<string, string> GlobalDictionary
        {
            get
            {
                return globalDictionary;
            }
        }

        #region IWizard Members

        public void BeforeOpeningFile(ProjectItem projectItem)
        {
            
        }

        public void ProjectFinishedGenerating(EnvDTE.Project project)
        {
            ProjectFinishedGeneratingAction(project);
        }

        public virtual void ProjectFinishedGeneratingAction(EnvDTE.Project project)
        {
        }

        public void ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
            
        }

        public void RunFinished()
        {
        }

        public void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            // Any exception from RunStartedAction is shown in a message box and swallowed, so
            // generation continues without the replacements that action would have made.
            try
            {
                RunStartedAction(replacementsDictionary);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        protected virtual void RunStartedAction(Dictionary<string, string> replacementsDictionary)
        { }

        public bool ShouldAddProjectItem(string filePath)
        {
            // Every project item in the template is added.
            return true;
        }

        #endregion
    }

    public class MultiProjectTemplateWizardChild : MultiProjectTemplateWizardBase
    {
        internal const string BaseSafeProjectPath = "$basesafeprojectpath$";
        internal const string ProductVersion = "$productversion$";

        protected override void RunStartedAction(Dictionary<string, string> replacementsDictionary)
        {
            // When no earlier wizard stored the name, "$basesafeprojectpath$" is not added to the
            // replacements.
            if (MultiProjectTemplateWizardBase.GlobalDictionary.ContainsKey(SafeProjectName))
            {
                replacementsDictionary[BaseSafeProjectPath] = MultiProjectTemplateWizardBase.GlobalDictionary[SafeProjectName];
            }


            System.Reflection.AssemblyName assemblyName = typeof (MultiProjectTemplateWizardChild).Assembly.GetName();
            if (assemblyName != null && assemblyName.Version != null)
            {
                replacementsDictionary[ProductVersion] = assemblyName.Version.ToString();
            }
        }

        protected string SafeGetValueFromGlobalDictionary(string key)
        {
            if (MultiProjectTemplateWizardBase.GlobalDictionary.ContainsKey(key))
            {
                return MultiProjectTemplateWizardBase.GlobalDictionary[key];
            }

            // A missing key yields an empty string instead of a KeyNotFoundException.
            return string.Empty;
        }
    }

    public class FluentLibraryTemplateWizard : MultiProjectTemplateWizardChild
    {
        public override void ProjectFinishedGeneratingAction(EnvDTE.Project project)
        {
            if (project == null)
                throw new ArgumentNullException("project", "The project has not been initialized and an domain model cannot be added.");

            string templatePath = string.Empty;
            string itemDefaultFileName = "FluentModel.zip";
            string extensionString = string.Empty;

            try
            {
                Solution2 services = ((EnvDTE._DTE)project.DTE).Solution as Solution2;

                string language = string.Empty;
                // Any other language GUID leaves both language and extension empty. The lookup
                // then runs with an empty language, and the item would be named "FluentModel.".
                switch (project.CodeModel.Language)
                {
                    case "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}":
                        language = "CSharp";
                        extensionString = "cs";
                        break;
                    case "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}":
                        language = "VisualBasic";
                        extensionString = "vb";
                        break;
                }
                
                templatePath = services.GetProjectItemTemplate(itemDefaultFileName, language);
            }
            catch (FileNotFoundException fex)
            {
                // Rethrown with the template file name, keeping the original exception as the
                // inner exception. Other exception types from the lookup pass up unchanged.
                throw new FileNotFoundException("Unable to load the required template.", itemDefaultFileName, fex);
            }

            try
            {
                project.ProjectItems.AddFromTemplate(templatePath, "FluentModel." + extensionString);
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                // The failure is only written to the console, so the wizard finishes without the
                // model item and no error reaches the caller.
                Console.WriteLine(exception.Message);
            }
        } 
    }
}
