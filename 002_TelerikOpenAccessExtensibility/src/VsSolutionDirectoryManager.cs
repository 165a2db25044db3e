/*
 * Builds and saves the model of a solution folder, which DTE exposes as a Project. Each item in it
 * either wraps a nested project (SubProject), handed to the solution item manager registered for
 * that project's kind, or is a plain item, kept only when a project item manager turns it into a
 * VsProjectFile. Saving looks the folder up by unique name, then saves each child solution item
 * through the manager for its model Kind, then each loose file into the folder's ProjectItems,
 * saving the solution after every step.
 */
namespace Telerik.OpenAccess.Extensibility
{
	using System;
  using Telerik.OpenAccess.Extensibility.Contracts;
	using EnvDTE;

	public class VsSolutionDirectoryManager : VsSolutionItemManager
	{
		protected override VsSolutionItem DoCreateSolutionItem(VsSolutionModelService service, Project dteProject)
		{
			VsSolutionDirectory solutionDirectory = new VsSolutionDirectory(dteProject.Name);
			solutionDirectory.Service = service;

      if (dteProject.ProjectItems != null)
      {
        foreach (ProjectItem item in dteProject.ProjectItems)
        {
          if (item != null)
          {
            if (item.SubProject != null)
            {
              // The nested project's own kind selects the manager, not the Kind of the item that
              // wraps it.
              string kind = DteProjectUtility.GetKind(item.SubProject);
              if (!string.IsNullOrEmpty(kind) && RegisterContainer.DteObjectKindToVsSolutionItemManager != null)
              {
                IVsSolutionItemManager manager = RegisterContainer.DteObjectKindToVsSolutionItemManager.GetItem(kind);
                if (manager != null)
                {
                  VsSolutionItem solutionItem = manager.Create(service, item.SubProject);
                  if (solutionItem != null)
                  {
                    solutionDirectory.AddSolutionItem(solutionItem);
                  }
                }
              }
            }
            else if (RegisterContainer.DteObjectKindToVsProjectItemManager != null)
            {
              IVsProjectItemManager manager = RegisterContainer.DteObjectKindToVsProjectItemManager.GetItem(item.Kind);
              if (manager != null)
              {
                VsProjectItem projectItem = manager.Create(service, item);
                if (projectItem != null)
                {
                  // Items whose manager yields anything other than a VsProjectFile are dropped
                  // from the folder model.
                  VsProjectFile projectFile = projectItem as VsProjectFile;
                  if (projectFile != null)
                  {
                    solutionDirectory.AddProjectFile(projectFile);
                  }
                }
              }
            }
          }
        }
			}
			
			return solutionDirectory;
		}

		protected override void DoSave(VsSolutionModelService service, VsSolutionItem solutionItem)
		{
			VsSolutionDirectory solutionDirectory = solutionItem as VsSolutionDirectory;
			if (solutionDirectory == null)
			{
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to save solution item of type '{1}", this.GetType().ToString(), solutionItem.GetType().ToString()));
			}
			EnvDTE.Project dteProject = null;
			// A New folder throws in either branch, so only folders that already exist in the
			// solution reach the lookup below.
			switch (solutionItem.State)
			{
				case SolutionModelState.New:
					{
						if (solutionItem.SolutionDirectory != null)
						{
                            EnvDTE.Project parentDteItem = service.FindDteProject(solutionItem.SolutionDirectory.UniqueName);
							throw new NotImplementedException("Adding new solution directory to a solution directory is not implemented yet.");
						}
						else
						{
							throw new NotImplementedException("Adding new solution directory to a solution is not implemented yet.");
						}
					}
			}
			dteProject = service.FindDteProject(solutionDirectory.UniqueName);

			foreach (VsSolutionItem item in solutionDirectory.SolutionItems)
			{
				// Children that are null or have no manager for their Kind are skipped, and the
				// solution is not saved for them.
				if (item != null && RegisterContainer.SolutionItemKindToVsSolutionItemManager != null)
				{
					IVsSolutionItemManager manager = RegisterContainer.SolutionItemKindToVsSolutionItemManager.GetItem(item.Kind);
					if (manager != null)
					{
						manager.Save(service, item);
            DteSolutionUtility.SafeSave(service.DteSolution);
					}
				}
			}

            // Loose files are saved after all child items, into the folder's own ProjectItems, and
            // the solution rather than a project is saved after each one.
            foreach (VsProjectFile item in solutionDirectory.ProjectFiles)
            {
            if (item != null && RegisterContainer.ProjectItemKindToVsProjectItemManager != null)
                {
                    IVsProjectItemManager manager = RegisterContainer.ProjectItemKindToVsProjectItemManager.GetItem(item.Kind);
                    if (manager != null)
                    {
                        manager.Save(dteProject.ProjectItems, item);
                      DteSolutionUtility.SafeSave(service.DteSolution);
                    }
                }
            }
		}
	}
}
