/*
 * Maps a Silverlight DTE project to a VsSilverlightProject and writes its settings back. Creation
 * reads name, output extension, language, framework, file name, default namespace, assembly name
 * and output folder from the DTE project. Saving pushes namespace, output folder, assembly name
 * and framework back and reports whether any of them changed.
 */
namespace Telerik.OpenAccess.Extensibility
{
	using System;
	using Telerik.OpenAccess.Common.UI;
	using Telerik.OpenAccess.Extensibility.Contracts;
	using EnvDTE;

	public class VsSilverlightProjectManager : VsProjectManager
	{
		protected override VsProject DoCreateProject(VsSolutionModelService service, Project dteProject)
		{
			// The unique name, service and items are not set here; the base class adds them after
			// this returns.
			VsSilverlightProject project = new VsSilverlightProject(dteProject.Name, DteProjectUtility.GetOutputFileExtension(dteProject), DteProjectUtility.GetLanguage(dteProject), DteProjectUtility.GetTargetFrameworkVersion(dteProject))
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
			VsSilverlightProject silverlightProject = project as VsSilverlightProject;
			// Saving any other project type with this manager throws, and the message names both
			// the manager type and the project type.
			if (silverlightProject == null)
			{
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to save project of type '{1}", this.GetType().ToString(), project.GetType().ToString()));
			}
			 
			// The | does not short-circuit, so every setter is called in this save, even after one
			// returns true.
			return DteProjectUtility.SetDefaultNamespace(originalProject, silverlightProject.DefaultNamespace) |
            DteProjectUtility.SetOutputFolder(originalProject, silverlightProject.OutputFolder) |
            DteProjectUtility.SetOutputAssemblyName(originalProject, silverlightProject.AssemblyName) |
            DteProjectUtility.SetTargetFrameworkVersion(originalProject, silverlightProject.TargetFrameworkVersion);
		}
	}
}
