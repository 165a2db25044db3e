/*
 * Reads and writes the assembly entries at the root of a resource file's XML. DoLoadModels turns
 * every assembly element with a non-empty name attribute into an AssemblyName of a new
 * ResourceFileModel and sets that model on the file. DoSaveModels runs only when the file's
 * content comes from its model, and appends an element for each model assembly that no existing
 * element matches. Both go through GetFile, which throws for project files that are not resource
 * files.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Reads the assembly names of a resource (.resx) file into its <see cref="ResourceFileModel"/>
	/// and adds the assemblies the file lacks.
	/// </summary>
	public class VsResourceFileModelsManager : VsProjectFileModelsManager
	{
		public override void DoLoadModels(VsProjectFile projectFile)
		{
			VsResourceFile file = this.GetFile(projectFile);
			ResourceFileModel model = new ResourceFileModel();
			XDocument document = XDocument.Load(file.FullPath);
			foreach (XElement assembly in document.Root.Elements("assembly"))
			{
				string name = (string)assembly.Attribute("name");
				if (!string.IsNullOrEmpty(name))
					model.AssemblyNames.Add(new AssemblyName(name));
			}

			file.InternalSetModel(model);
		}

		public override void DoSaveModels(VsProjectFile projectFile)
		{
			VsResourceFile file = this.GetFile(projectFile);
			// A file whose content is not model-driven, or that has no model yet, is left
			// untouched.
			if (file.DefaultContentSource != DefaultContentSource.Model || file.Model == null)
				return;

			XDocument document = XDocument.Load(file.FullPath);
			var present = document.Root.Elements("assembly").Select(a => (string)a.Attribute("name")).ToList();
			bool changed = false;
			foreach (AssemblyName assemblyName in file.Model.AssemblyNames)
			{
				// Elements without a name attribute never count as a match; a model assembly with
				// no matching element gets a new element with its simple name as alias and its
				// full name as name.
				if (!present.Any(p => p != null && AssemblyName.ReferenceMatchesDefinition(new AssemblyName(p), assemblyName)))
				{
					document.Root.Add(new XElement("assembly", new XAttribute("alias", assemblyName.Name), new XAttribute("name", assemblyName.FullName)));
					changed = true;
				}
			}

			// The file is written only when an element was added, so an unchanged file is not
			// touched on disk.
			if (changed)
				document.Save(file.FullPath);
		}

		private VsResourceFile GetFile(VsProjectFile projectFile)
		{
			VsResourceFile file = projectFile as VsResourceFile;
			if (file == null)
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to initialize project item of type '{1}", this.GetType().ToString(), projectFile.GetType().ToString()));
			return file;
		}
	}
}
