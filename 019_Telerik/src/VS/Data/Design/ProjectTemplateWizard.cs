/*
 * Adds a domain model file named EntitiesModel.rlinq to a newly generated project by finding the
 * EntityDiagrams.zip item template for the project's code-model language and adding it to the
 * project's items.
 */
namespace Telerik.VS.Data.Design
 {
     using System;
     using System.IO;
     using EnvDTE;
     using EnvDTE80;

    /// <summary>
    /// This is the ProjectTemplateWizard class. It adds a RLinq file to the project being created from a project template.
    /// </summary>
    public class ProjectTemplateWizard : MultiProjectTemplateWizardChild
    {
        /// <summary>
        /// Code-model language identifiers that are compared with project.CodeModel.Language to
        /// choose the template's language folder.
        /// </summary>
        public const string CMLanguageCSharp = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
        public const string CMLanguageVB = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";

        public override void ProjectFinishedGeneratingAction(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The project has not been initialized and an domain model cannot be added.");
            }

            string pathToTemplate = string.Empty;
            string templateName = "EntityDiagrams.zip";

            try
            {
                Solution2 sol = project.DTE.Solution as Solution2;
                string pathToTemplates = string.Empty;
                
                // Any other language matches neither case, so an empty folder name is passed to
                // GetProjectItemTemplate.
                switch(project.CodeModel.Language)
                {
                    case CMLanguageCSharp:
                        pathToTemplates = "CSharp";
                        break;
                    case CMLanguageVB:
                        pathToTemplates = "VisualBasic";
                        break;
                }

                pathToTemplate = sol.GetProjectItemTemplate(templateName, pathToTemplates);
            }
            catch (FileNotFoundException ex)
            {
                // Rethrown with the template name attached, keeping the original exception as the
                // inner one.
                throw new FileNotFoundException("Unable to load the required template.", templateName, ex);
            }

            try
            {
                // A COMException here is only written to the console, so project creation goes on
                // without the model file.
                project.ProjectItems.AddFromTemplate(pathToTemplate, "EntitiesModel.rlinq");
            }
            catch (System.Runtime.InteropServices.COMException exc)
            {
                // should not happen as the path is on disk . . .
                System.Console.WriteLine(exc.Message);
            }
        }
    }
}
