/*
 * Maps a web application DTE project to a VsWebApplicationProject, which also carries a port. When
 * building items, each top-level item is first tried as a web directory, found by its upper-cased
 * name, and the kind-based manager is used only when no directory manager matches. Saving splits
 * items the same way, by whether the model item is a VsWebDirectory. Property saving adds the port
 * to the namespace, output folder, assembly name and framework.
 */
namespace Telerik.OpenAccess.Extensibility
{
	using System;
	using Telerik.OpenAccess.Common.UI;
	using Telerik.OpenAccess.Extensibility.Contracts;
	using EnvDTE;

	public class VsWebApplicationProjectManager : VsProjectManager
	{
		protected override VsProject DoCreateProject(VsSolutionModelService service, Project dteProject)
		{
			// The port is read here along with the usual output settings.
			VsWebApplicationProject project = new VsWebApplicationProject(dteProject.Name, DteProjectUtility.GetOutputFileExtension(dteProject), DteProjectUtility.GetLanguage(dteProject), DteProjectUtility.GetTargetFrameworkVersion(dteProject))
			{
				FileName = PathUtility.Instance.GetFileName(dteProject.FullName),
                DefaultNamespace = DteProjectUtility.GetDefaultNamespace(dteProject),
                AssemblyName = DteProjectUtility.GetOutputAssemblyName(dteProject),
				OutputFolder = DteProjectUtility.GetOutputFolder(dteProject),
				Port = DteProjectUtility.GetPort(dteProject)
			};
			return project;
		}

		protected override void AddProjectItems(VsSolutionModelService service, Project dteProject, VsProject project)
		{
			if (dteProject.ProjectItems != null)
			{
				foreach (ProjectItem item in dteProject.ProjectItems)
				{
					// When the directory-name registry is absent, no item is added at all, not
					// even through the kind registry.
					if (item != null && RegisterContainer.DteProjectItemNameToVsWebDirectoryManager != null)
					{
						// Names are upper-cased with the invariant culture, so "Data" and "DATA"
						// select the same manager.
						IVsProjectItemManager manager = RegisterContainer.DteProjectItemNameToVsWebDirectoryManager.GetItem(item.Name.ToUpperInvariant());
						if (manager != null)
						{
							VsProjectItem projectItem = manager.Create(service, item);
							if (projectItem != null)
							{
								project.AddProjectItem(projectItem);
							}
						}
						else if (RegisterContainer.DteObjectKindToVsProjectItemManager != null)
						{
							manager = RegisterContainer.DteObjectKindToVsProjectItemManager.GetItem(item.Kind);
							if (manager != null)
							{
								VsProjectItem projectItem = manager.Create(service, item);
								if (projectItem != null)
								{
									project.AddProjectItem(projectItem);
								}
							}
						}
					}
				}
			}
		}

		protected override bool DoSaveProjectProperties(VsSolutionModelService service, Project originalProject, VsProject project)
		{
			VsWebApplicationProject webApplicationProject = project as VsWebApplicationProject;
			// Any other project type throws, and the message names both types.
			if (webApplicationProject == null)
			{
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to save project of type '{1}", this.GetType().ToString(), project.GetType().ToString()));
			}
            // Non-short-circuit |: every setter runs, and the result is true if any of them
            // reports a change. The framework goes last, as changing it can leave the DTE project
            // object stale.
            return DteProjectUtility.SetDefaultNamespace(originalProject, webApplicationProject.DefaultNamespace) |
            DteProjectUtility.SetOutputFolder(originalProject, webApplicationProject.OutputFolder) |
            DteProjectUtility.SetOutputAssemblyName(originalProject, webApplicationProject.AssemblyName) |
            DteProjectUtility.SetPort(originalProject, webApplicationProject.Port) |
            DteProjectUtility.SetTargetFrameworkVersion(originalProject, webApplicationProject.TargetFrameworkVersion);
		}

		protected override void SaveProjectItems(VsProject project, Project dteProject)
		{
			foreach (VsProjectItem item in project.ProjectItems)
			{
				if (item != null)
				{
					VsWebDirectory webDirectory = item as VsWebDirectory;
					// Web directories are saved only through the manager found by their
					// upper-cased name, never by Kind; a directory with no such manager is skipped
					// without saving.
					if (webDirectory != null)
					{
						if (RegisterContainer.DteProjectItemNameToVsWebDirectoryManager != null)
						{
							IVsProjectItemManager manager = RegisterContainer.DteProjectItemNameToVsWebDirectoryManager.GetItem(webDirectory.Name.ToUpperInvariant());
							if (manager != null)
							{
								manager.Save(dteProject.ProjectItems, webDirectory);
                DteProjectUtility.SafeSave(dteProject);
							}
						}
					}
					else if (RegisterContainer.ProjectItemKindToVsProjectItemManager != null)
					{
						IVsProjectItemManager manager = RegisterContainer.ProjectItemKindToVsProjectItemManager.GetItem(item.Kind);
						if (manager != null)
						{
							manager.Save(dteProject.ProjectItems, item);
              DteProjectUtility.SafeSave(dteProject);
						}
					}
				}
			}
		}
	}
}
