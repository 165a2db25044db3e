/*
 * Maps a WCF DTE project to a VsWcfProject and writes its settings back. Creation reads name,
 * output extension, language, framework, file name, default namespace, assembly name and output
 * folder. Saving pushes namespace, output folder, assembly name and framework back and reports
 * whether any changed.
 */
namespace Telerik.OpenAccess.Extensibility
{
	using System;
	using Telerik.OpenAccess.Common.UI;
	using Telerik.OpenAccess.Extensibility.Contracts;
	using EnvDTE;

	public class VsWcfProjectManager : VsProjectManager
	{
		protected override VsProject DoCreateProject(VsSolutionModelService service, Project dteProject)
		{
			// The unique name, service and items are filled in afterwards by the base class, not
			// here.
			VsWcfProject project = new VsWcfProject(dteProject.Name, DteProjectUtility.GetOutputFileExtension(dteProject), DteProjectUtility.GetLanguage(dteProject), DteProjectUtility.GetTargetFrameworkVersion(dteProject))
			{
				FileName = PathUtility.Instance.GetFileName(dteProject.FullName),
                DefaultNamespace = DteProjectUtility.GetDefaultNamespace(dteProject),
                AssemblyName = DteProjectUtility.GetOutputAssemblyName(dteProject),
                OutputFolder = DteProjectUtility.GetOutputFolder(dteProject)
			};
			return project;
		}

		protected override bool DoSaveProjectProperties(VsSolutionModelService service, Project originalProject, VsProject project)
		{
			VsWcfProject wcfProject = project as VsWcfProject;
			// Saving any other project type with this manager throws, and the message names both
			// types.
			if (wcfProject == null)
			{
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to save project of type '{1}", this.GetType().ToString(), project.GetType().ToString()));
			}
            // Non-short-circuit |: every setter runs in this save, and the result is true
            // if any of them returned true.
            return DteProjectUtility.SetDefaultNamespace(originalProject, wcfProject.DefaultNamespace) |
            DteProjectUtility.SetOutputFolder(originalProject, wcfProject.OutputFolder) |
            DteProjectUtility.SetOutputAssemblyName(originalProject, wcfProject.AssemblyName) |
            DteProjectUtility.SetTargetFrameworkVersion(originalProject, wcfProject.TargetFrameworkVersion);
		}
	}
}
