/*
 * Builds a tree of project item models from a DTE project item and writes such a tree back. Create
 * wraps the item through the subclass, attaches the solution model service, and recurses into each
 * child through the manager registered for its DTE kind. Save deletes items marked Removed;
 * otherwise it saves the item through the subclass and recurses into the children through the
 * manager registered for the model kind. Children without a registered manager, or with no
 * registry at all, are skipped in both directions.
 */
using System;
using System.Linq.Expressions;
using EnvDTE;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Generates a VS project item based on a given DTE (Visual Studio DTE) object.
	/// Provides functionality for loading all project item specific data.
	/// </summary>
	public abstract class VsProjectItemManager : IVsProjectItemManager
	{
		#region IVsProjectItemManager Members
		public VsProjectItem Create(VsSolutionModelService service, ProjectItem dteProjectItem)
		{
			if (service == null)
				throw new ArgumentNullException("service", "The given parameter cannot be null.");
			if (dteProjectItem == null)
				throw new ArgumentNullException("dteProjectItem", "The given parameter cannot be null.");

			VsProjectItem projectItem = DoCreateProjectItem(dteProjectItem);
			projectItem.Service = service;

			if (dteProjectItem.ProjectItems != null)
			{
				foreach (ProjectItem dteChildProjectItem in dteProjectItem.ProjectItems)
				{
					if (dteChildProjectItem != null && RegisterContainer.DteObjectKindToVsProjectItemManager != null)
					{
						IVsProjectItemManager projectItemManager = RegisterContainer.DteObjectKindToVsProjectItemManager.GetItem(dteChildProjectItem.Kind);
						if (projectItemManager != null)
						{
							// The same service object is passed into every child's Create, so the
							// whole tree shares one service.
							var childProjectItem = projectItemManager.Create(service, dteChildProjectItem);
							if (childProjectItem != null)
							{
								projectItem.AddProjectItem(childProjectItem);
							}
						}
					}
				}
			}

			return projectItem;
		}

		public void Save(ProjectItems dteProjectItems, VsProjectItem projectItem)
		{
			if (dteProjectItems == null)
				throw new ArgumentNullException("dteProjectItems", "The given parameter cannot be null. \r\nThis can happen if you try to add project items to another project item(file) in unmodeled projects like WebSite, Database .. etc.\r\nIf you use WebSite project, please use CodeFolders property in order to add code-behind files.");
			if (projectItem == null)
				throw new ArgumentNullException("projectItem", "The given parameter cannot be null.");

			// A Removed item is deleted by name from its parent collection, and its children are
			// not visited.
			if (projectItem.State == SolutionModelState.Removed)
			{
				dteProjectItems.Item(projectItem.Name).Delete();
				return;
			}

			ProjectItem dteProjectItem = DoSave(dteProjectItems, projectItem);
			// When the subclass returns null there is no collection to save the children into, so
			// they are skipped.
			if (dteProjectItem != null)
			{
				foreach (VsProjectItem childProjectItem in projectItem.ProjectItems)
				{
					if (childProjectItem != null && RegisterContainer.ProjectItemKindToVsProjectItemManager != null)
					{
						IVsProjectItemManager projectItemManager = RegisterContainer.ProjectItemKindToVsProjectItemManager.GetItem(childProjectItem.Kind);
						if (projectItemManager != null)
						{
							// Children are saved into the collection of the DTE item returned by
							// DoSave, which is how a nested folder receives its own files.
							projectItemManager.Save(dteProjectItem.ProjectItems, childProjectItem);
						}
					}
				}
			}
		}
		#endregion

		#region Virtual
		protected abstract VsProjectItem DoCreateProjectItem(ProjectItem dteProjectItem);
		protected abstract ProjectItem DoSave(ProjectItems dteProjectItems, VsProjectItem projectItem);
		#endregion
	}
}
