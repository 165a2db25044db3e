using System;
using EnvDTE;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Generates a VS solution item based on a given DTE project and saves it back to the solution.
	/// </summary>
	public abstract class VsSolutionItemManager : IVsSolutionItemManager
	{
		#region IVsSolutionItemManager Members
		public VsSolutionItem Create(VsSolutionModelService service, Project dteProject)
		{
			if (service == null)
				throw new ArgumentNullException("service", "The given parameter cannot be null.");
			if (dteProject == null)
				throw new ArgumentNullException("dteProject", "The given parameter cannot be null.");

			VsSolutionItem solutionItem = DoCreateSolutionItem(service, dteProject);
			solutionItem.Service = service;
			return solutionItem;
		}

		/// <summary>
		/// A deleted item is removed from the DTE solution; any other item is saved by the manager.
		/// </summary>
		public void Save(VsSolutionModelService service, VsSolutionItem solutionItem)
		{
			if (service == null)
				throw new ArgumentNullException("service", "The given parameter cannot be null.");
			if (solutionItem == null)
				throw new ArgumentNullException("solutionItem", "The given parameter cannot be null.");

			if (solutionItem.State == SolutionModelState.Deleted)
			{
				Project dteProject = service.FindDteProject(solutionItem.UniqueName);
				if (dteProject != null)
				{
					service.DteSolution.Remove(dteProject);
					service.ResetDteProjectsCache();
				}
				return;
			}

			DoSave(service, solutionItem);
		}
		#endregion

		#region Virtual
		protected abstract VsSolutionItem DoCreateSolutionItem(VsSolutionModelService service, Project dteProject);
		protected abstract void DoSave(VsSolutionModelService service, VsSolutionItem solutionItem);
		#endregion
	}
}
