using System;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using Telerik.OpenAccess.Common.UI;
using VsWebSite;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Reads and writes the references of web site projects, whose DTE object is a <see cref="VSWebSite"/>.
	/// </summary>
	public class VsWebSiteReferencesManager : VsProjectReferencesManager
	{
		protected override IEnumerable<ReferenceItem> DoGetReferences(Project dteProject)
		{
			VSWebSite webSite = dteProject.Object as VSWebSite;
			if (webSite == null || webSite.References == null)
				yield break;

			foreach (AssemblyReference reference in webSite.References)
			{
				if (reference != null)
					yield return new ReferenceItem(reference.Name, reference.ReferencedProject != null ? reference.ReferencedProject.UniqueName : null);
			}
		}

		/// <summary>
		/// A name that is a path is added as a file reference, any other name from the GAC.
		/// </summary>
		protected override void DoAddReference(Project dteProject, string name, Project referencedDteProject)
		{
			VSWebSite webSite = dteProject.Object as VSWebSite;
			if (webSite == null)
				return;

			if (referencedDteProject != null)
				webSite.References.AddFromProject(referencedDteProject);
			else if (PathUtility.Instance.ExistsFile(name))
				webSite.References.AddFromFile(name);
			else
				webSite.References.AddFromGAC(name);
		}

		protected override void DoRemoveReference(Project dteProject, string name)
		{
			VSWebSite webSite = dteProject.Object as VSWebSite;
			if (webSite == null)
				return;

			AssemblyReference reference = webSite.References.Cast<AssemblyReference>().FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
			if (reference != null)
				reference.Remove();
		}
	}
}
