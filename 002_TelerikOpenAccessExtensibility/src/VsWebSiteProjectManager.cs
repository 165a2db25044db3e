/*
 * Maps a web site DTE project to a VsWebSiteProject, which carries a port and the web server in
 * use but no file name, namespace, assembly name or output folder. Items are built and saved with
 * the web directory split: a top-level item whose upper-cased name has a directory manager is
 * handled by that manager, and the rest go through the kind registries. Property saving writes
 * back only the port and framework.
 */
namespace Telerik.OpenAccess.Extensibility
{
	using System;
	using Telerik.OpenAccess.Extensibility.Contracts;
	using EnvDTE;

	public class VsWebSiteProjectManager : VsProjectManager
	{
		protected override VsProject DoCreateProject(VsSolutionModelService service, Project dteProject)
		{
			// The constructor takes no output extension, and only port and server are read besides
			// name, language and framework.
			VsWebSiteProject project = new VsWebSiteProject(dteProject.Name, DteProjectUtility.GetLanguage(dteProject), DteProjectUtility.GetTargetFrameworkVersion(dteProject))
			{
				Port = DteProjectUtility.GetPort(dteProject),
        WebServerUsed = DteProjectUtility.GetServer(dteProject)
			};
			return project;
		}

		protected override void AddProjectItems(VsSolutionModelService service, Project dteProject, VsProject project)
		{
			if (dteProject.ProjectItems != null)
			{
				foreach (ProjectItem item in dteProject.ProjectItems)
				{
					// When the directory-name registry is absent, every item is skipped, so none
					// are added through the kind registry either.
					if (item != null && RegisterContainer.DteProjectItemNameToVsWebDirectoryManager != null)
					{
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
			VsWebSiteProject webSiteProject = project as VsWebSiteProject;
			// Any other project type throws, and the message names both types.
			if (webSiteProject == null)
			{
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to save project of type '{1}", this.GetType().ToString(), project.GetType().ToString()));
			}
			// Non-short-circuit |: both setters run in this save. The framework goes last, as
			// changing it can leave the DTE project object stale.
			return DteProjectUtility.SetPort(originalProject, webSiteProject.Port) |
			DteProjectUtility.SetTargetFrameworkVersion(originalProject, webSiteProject.TargetFrameworkVersion);
		}

		protected override void SaveProjectItems(VsProject project, Project dteProject)
		{
			foreach (VsProjectItem item in project.ProjectItems)
			{
				if (item != null)
				{
					VsWebDirectory webDirectory = item as VsWebDirectory;
					if (webDirectory != null)
					{
						if (RegisterContainer.DteProjectItemNameToVsWebDirectoryManager != null)
						{
							// The directory's model name is upper-cased the same way as on
							// creation, so the manager that built it is the one that saves it.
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
