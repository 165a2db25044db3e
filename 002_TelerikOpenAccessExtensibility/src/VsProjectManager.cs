/*
 * Turns a DTE project into a typed VsProject model and writes that model back through DTE.
 * Creation asks the subclass for the typed project, stamps the service and the DTE unique name on
 * it, and builds each item with the manager registered for the DTE item's Kind. Saving first gets
 * the DTE project, adding it to the solution when the model is New or finding it by unique name
 * otherwise. It then lets the subclass push its properties, and finally saves each model item
 * through the manager for its Kind, saving the project after every item.
 */
namespace Telerik.OpenAccess.Extensibility
{
	using System;
	using EnvDTE;
	using Telerik.OpenAccess.Common.UI;
	using Telerik.OpenAccess.Extensibility.Contracts;

	public abstract class VsProjectManager : VsSolutionItemManager
	{
		/// <summary>
		/// Returns the typed model for a DTE project; the caller sets Service, UniqueName and the
		/// items afterwards.
		/// </summary>
		protected abstract VsProject DoCreateProject(VsSolutionModelService service, Project dteProject);

    /// <summary>
    /// This method should return true if the project propertiy has been changed
    /// and project should be saved.
    /// </summary>
		protected abstract bool DoSaveProjectProperties(VsSolutionModelService service, Project originalProject, VsProject project);

		protected override VsSolutionItem DoCreateSolutionItem(VsSolutionModelService service, Project dteProject)
		{
			VsProject project = this.DoCreateProject(service, dteProject);
			project.Service = service;
			project.UniqueName = dteProject.UniqueName;
			this.AddProjectItems(service, dteProject, project);
			return project;
		}

		protected virtual void AddProjectItems(VsSolutionModelService service, Project dteProject, VsProject project)
		{
			if (dteProject.ProjectItems != null)
			{
				foreach (ProjectItem item in dteProject.ProjectItems)
				{
					// Items with no manager registered for their Kind, or whose manager returns
					// null, are left out of the model without error.
					if (item != null && RegisterContainer.DteObjectKindToVsProjectItemManager != null)
					{
						IVsProjectItemManager manager = RegisterContainer.DteObjectKindToVsProjectItemManager.GetItem(item.Kind);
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

		protected override void DoSave(VsSolutionModelService service, VsSolutionItem solutionItem)
		{
			VsProject project = solutionItem as VsProject;
			if (project == null)
			{
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to save solution item of type '{1}", this.GetType().ToString(), solutionItem.GetType().ToString()));
			}
			Project dteProject = null;
			switch (solutionItem.State)
			{
				case SolutionModelState.New:
					{
						if (solutionItem.SolutionDirectory != null)
						{
              Project parentDteItem = service.FindDteProject(solutionItem.SolutionDirectory.UniqueName);
							throw new NotImplementedException("Adding new project to a solution directory is not implemented yet.");
						}
						else
						{
						  // The project is created from its template in the directory part of the
						  // model's full path, and the model then takes the file name and unique
						  // name DTE assigned, which every later lookup by unique name relies on.
						  dteProject = DteSolutionUtility.AddProject(service.DteSolution, project.TemplateName, project.Name, PathUtility.Instance.GetSafeDirectoryName(project.FullPath), project.Language, project.TargetFrameworkVersion);
              // We have to save the project immediatelly in order to be possible to add project items
              DteProjectUtility.SafeSave(dteProject);
              DteSolutionUtility.SafeSave(service.DteSolution);
							project.FileName = PathUtility.Instance.GetFileName(dteProject.FullName);
							project.UniqueName = dteProject.UniqueName;
						}
					}
					break;
				case SolutionModelState.Saved:
				case SolutionModelState.Opened:
					{
						dteProject = service.FindDteProject(project.UniqueName);
					}
					break;
				default:
					break;
			}

			if (DoSaveProjectProperties(service, dteProject, project))
			{
        // After a property change the cached DTE project object is dropped and looked up again by
        // unique name before saving, so items are written into the current project object.
        service.ResetDteProjectsCache();
        dteProject = service.FindDteProject(project.UniqueName);
        DteProjectUtility.SafeSave(dteProject);
			}

			SaveProjectItems(project, dteProject);
		}

		protected virtual void SaveProjectItems(VsProject project, Project dteProject)
		{
			foreach (VsProjectItem item in project.ProjectItems)
			{
				if (item != null && RegisterContainer.ProjectItemKindToVsProjectItemManager != null)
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
