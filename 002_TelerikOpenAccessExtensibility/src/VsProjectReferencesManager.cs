using System;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using Telerik.OpenAccess.Extensibility.Contracts;
using VSLangProj;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Reads and writes the references of projects whose DTE object is a <see cref="VSProject"/>.
	/// </summary>
	public class VsProjectReferencesManager : IVsProjectReferencesManager
	{
		#region IVsProjectReferencesManager Members
		/// <summary>
		/// A reference to a project of the solution points at that project's model; any other
		/// reference is kept by name.
		/// </summary>
		public void Populate(VsSolutionModelService service, Project dteProject, VsProject project, IList<VsProject> solutionProjects)
		{
			if (dteProject == null)
				throw new ArgumentNullException("dteProject", "The given parameter cannot be null.");
			if (project == null)
				throw new ArgumentNullException("project", "The given parameter cannot be null.");

			foreach (ReferenceItem reference in DoGetReferences(dteProject))
			{
				VsProject referencedProject = reference.ProjectUniqueName == null ? null :
					solutionProjects.FirstOrDefault(p => p != null && string.Equals(p.UniqueName, reference.ProjectUniqueName, StringComparison.OrdinalIgnoreCase));
				VsProjectReference projectReference = referencedProject != null ? new VsProjectReference(referencedProject) : new VsProjectReference(reference.Name);
				if (!project.ProjectReferences.Any(r => string.Equals(r.Name, projectReference.Name, StringComparison.OrdinalIgnoreCase)))
				{
					project.AddProjectReference(projectReference);
				}
			}
		}

		/// <summary>
		/// New references are added to the DTE project and deleted ones removed from it.
		/// </summary>
		public void Save(VsSolutionModelService service, VsProject project, Project dteProject)
		{
			if (project == null)
				throw new ArgumentNullException("project", "The given parameter cannot be null.");
			if (dteProject == null)
				throw new ArgumentNullException("dteProject", "The given parameter cannot be null.");

			foreach (VsProjectReference reference in project.ProjectReferences.OfType<VsProjectReference>().ToList())
			{
				if (reference.State == SolutionModelState.New)
				{
					Project referencedDteProject = reference.ReferencedProject != null ? service.FindDteProject(reference.ReferencedProject.UniqueName) : null;
					DoAddReference(dteProject, reference.Name, referencedDteProject);
				}
				else if (reference.State == SolutionModelState.Deleted)
				{
					DoRemoveReference(dteProject, reference.Name);
				}
			}
		}
		#endregion

		#region Virtual
		protected virtual IEnumerable<ReferenceItem> DoGetReferences(Project dteProject)
		{
			VSProject vsProject = dteProject.Object as VSProject;
			if (vsProject == null || vsProject.References == null)
				yield break;

			foreach (Reference reference in vsProject.References)
			{
				if (reference != null)
					yield return new ReferenceItem(reference.Name, reference.SourceProject != null ? reference.SourceProject.UniqueName : null);
			}
		}

		protected virtual void DoAddReference(Project dteProject, string name, Project referencedDteProject)
		{
			VSProject vsProject = dteProject.Object as VSProject;
			if (vsProject == null)
				return;

			if (referencedDteProject != null)
				vsProject.References.AddProject(referencedDteProject);
			else
				vsProject.References.Add(name);
		}

		protected virtual void DoRemoveReference(Project dteProject, string name)
		{
			VSProject vsProject = dteProject.Object as VSProject;
			if (vsProject == null)
				return;

			Reference reference = vsProject.References.Cast<Reference>().FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
			if (reference != null)
				reference.Remove();
		}
		#endregion

		/// <summary>
		/// A reference as read from a DTE project: its name and, for a project reference, the
		/// unique name of the referenced project.
		/// </summary>
		protected class ReferenceItem
		{
			public ReferenceItem(string name, string projectUniqueName)
			{
				Name = name;
				ProjectUniqueName = projectUniqueName;
			}

			public string Name { get; private set; }
			public string ProjectUniqueName { get; private set; }
		}
	}
}
