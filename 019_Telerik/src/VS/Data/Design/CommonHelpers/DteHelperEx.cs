using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using EnvDTE80;
using VSLangProj;
using VSLangProj80;
using VsWebSite;
using Property = EnvDTE.Property;
using CodeNamespace = EnvDTE.CodeNamespace;
using System.ComponentModel.Design;

using System.Runtime.Serialization;
using System.Reflection;
using Telerik.VS.Data.Design.Properties;
using System.Linq;
using System.Diagnostics;

namespace Telerik.VS.Data.Design.CommonHelpers
{
	/// <summary>
	/// defines the DTE helper class.
	/// </summary>
	public static class DteHelperEx
	{
		/// <summary>
		/// the current website language property item.
		/// </summary>
		private const string CurrentWebsiteLanguagePropertyItem = "CurrentWebsiteLanguage";
		/// <summary>
		/// the current website language property value.
		/// </summary>
		private const string CurrentWebsiteLanguagePropertyValue = "Visual C#";

		/// <summary>
		/// Finds the containing project item.
		/// </summary>
		/// <param name="dte">The DTE.</param>
		/// <param name="type">The code type.</param>
		/// <returns>the project item</returns>
		public static ProjectItem FindContainingProjectItem(_DTE dte, CodeType type)
		{
			// The search is by full name, ignoring case, and only looks at members placed directly
			// inside a top-level namespace. Types outside any namespace, nested namespaces and
			// nested types are not found. The first matching item wins.
			foreach (Project project in new ProjectIterator(dte))
			{
				// Only items directly under each project are searched, not items in folders.
				foreach (ProjectItem projectItem in project.ProjectItems)
				{
					if (projectItem.FileCodeModel != null)
					{
						foreach (CodeElement codeElement in projectItem.FileCodeModel.CodeElements)
						{
							if (codeElement.Kind == vsCMElement.vsCMElementNamespace)
							{
								foreach (CodeElement element in ((CodeNamespace)codeElement).Members)
								{
									if (element.Kind == type.Kind &&
										element.FullName.Equals(type.FullName, StringComparison.InvariantCultureIgnoreCase))
									{
										return projectItem;
									}
								}
							}
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the item by name.
		/// </summary>
		/// <param name="collection">The collection.</param>
		/// <param name="name">The name.</param>
		/// <param name="recursive">if set to <c>true</c> [recursive].</param>
		/// <returns>the project item</returns>
		public static ProjectItem FindItemByName(ProjectItems collection, string name, bool recursive)
		{
			if (collection != null)
			{
				foreach (ProjectItem item in collection)
				{
					// Names are compared without regard to case. Each item is checked before its
					// children, so a match near the top wins over a deeper one.
					if (item.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
					{
						return item;
					}

					if (recursive)
					{
						ProjectItem result = FindItemByName(item.ProjectItems, name, recursive);
						if (result != null)
						{
							return result;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the project.
		/// </summary>
		/// <param name="vs">The VS.</param>
		/// <param name="match">The match delegate.</param>
		/// <returns>the project</returns>
		public static Project FindProject(_DTE vs, Predicate<Project> match)
		{
			try
			{
				foreach (Project project in vs.Solution.Projects)
				{
					if (match(project))
					{
						return project;
					}

					// Projects nested under a top-level entry are searched depth-first before
					// moving on to the next top-level project, so the first match in that order
					// wins.
					Project result = FindProjectInternal(project.ProjectItems, match);
					if (result != null)
					{
						return result;
					}
				}
			}
			catch (SerializationException ex)
			{
				throw new Exception(Resources.InvalidProjectInSolution, ex);
			}
			return null;
		}

		/// <summary>
		/// Finds the name of the project by.
		/// </summary>
		/// <param name="items">The items.</param>
		/// <param name="name">The name.</param>
		/// <returns>the project</returns>
		private static Project FindProjectByName(EnvDTE.ProjectItems items, string name)
		{
			foreach (ProjectItem item in items)
			{
				// Only items whose Object is a Project are matched; the recursion still descends
				// into every item that has children.
				if (item.Object is Project && ((Project)item.Object).Name.Contains(name))
				{
					return item.Object as Project;
				}

				if (item.ProjectItems != null)
				{
					Project foundProject = FindProjectByName(item.ProjectItems, name);
					if (foundProject != null)
					{
						return foundProject;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Finds the name of the project by.
		/// </summary>
		/// <param name="dte">The dte.</param>
		/// <param name="name">The name.</param>
		/// <param name="isWeb">if set to <c>true</c> [is web].</param>
		/// <returns>the project</returns>
		public static Project FindProjectByName(DTE dte, string name, bool isWeb)
		{
			// Web lookups match on a substring of the name, so "Web" also finds "MyWebApp";
			// non-web lookups need an exact, case-sensitive name.
			if(isWeb)
			{
				foreach (Project project in dte.Solution.Projects)
				{
					if (project.Name.Contains(name))
					{
						return project;
					}

					if (project.ProjectItems != null)
					{
						Project foundProject = FindProjectByName(project.ProjectItems, name);
						if (foundProject != null)
						{
							return foundProject;
						}
					}
				}
				return null;
			}
			else
				return FindProject((_DTE)dte, internalProject => internalProject.Name == name);

		}

		/// <summary>
		/// Finds the project internal.
		/// </summary>
		/// <param name="items">The items.</param>
		/// <param name="match">The match.</param>
		/// <returns>the project</returns>
		private static Project FindProjectInternal(ProjectItems items, Predicate<Project> match)
		{
			if (items != null)
			{
				foreach (ProjectItem item in items)
				{
					// SubProject covers items that wrap a loaded project; Object covers items
					// whose object is itself a Project, as inside solution folders.
					Project subProject = item.SubProject ?? item.Object as Project;
					if (subProject != null)
					{
						if (match(subProject))
						{
							return subProject;
						}

						subProject = FindProjectInternal(subProject.ProjectItems, match);
						if (subProject != null)
						{
							return subProject;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the code DOM provider.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <returns>code DOM provider</returns>
		public static CodeDomProvider GetCodeDomProvider(Project project)
		{
			if (project != null)
			{
				// The provider language comes from the file extension, so web sites get C# or VB
				// from their language property and other projects get it from DteHelper2.
				return CodeDomProvider.CreateProvider(CodeDomProvider.GetLanguageFromExtension(GetDefaultExtension(project)));
			}

			// With no project, C# is the default.
			return CodeDomProvider.CreateProvider("C#");
		}

		/// <summary>
		/// Gets the default extension.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <returns>the extension of the project</returns>
		public static string GetDefaultExtension(Project project)
		{
			// Any web site whose language property is not "Visual C#" is treated as VB.
			if (DteHelper2.IsWebProject(project))
			{
				if (IsWebCSharpProject(project))
				{
					return ".cs";
				}
				
				return ".vb";
			}

			return DteHelper2.GetDefaultExtension(project);
		}

		/// <summary>
		/// Gets the pane.
		/// </summary>
		/// <param name="outputWindow">The output window.</param>
		/// <param name="panelName">Name of the panel.</param>
		/// <returns>the pane containing the window</returns>
		private static OutputWindowPane GetPane(OutputWindow outputWindow, string panelName)
		{
			// A null or empty name writes to whichever pane is active.
			if (string.IsNullOrEmpty(panelName))
			{
				return outputWindow.ActivePane;
			}

			foreach (OutputWindowPane pane in outputWindow.OutputWindowPanes)
			{
				if (pane.Name.Equals(panelName, StringComparison.InvariantCultureIgnoreCase))
				{
					return pane;
				}
			}

			// Pane names match case-insensitively; if none matches, a new pane with that name is
			// created and returned.
			return outputWindow.OutputWindowPanes.Add(panelName);
		}

		/// <summary>
		/// Gets the project extension.
		/// </summary>
		/// <param name="language">The language.</param>
		/// <returns>the project extension</returns>
		private static string GetProjectExtension(ProjectKind language)
		{
			switch (language)
			{
				case ProjectKind.CSharp:
					return ".csproj";
				case ProjectKind.VisualBasic:
					return ".vbproj";
			}
			// Any other language falls back to the C# project extension.
			return ".csproj";
		}

		/// <summary>
		/// Determines whether [is web C sharp project] [the specified target].
		/// </summary>
		/// <param name="target">The target.</param>
		/// <returns>
		/// 	<c>true</c> if [is web C sharp project] [the specified target]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsWebCSharpProject(object target)
		{
			Project project = null;
			if (target is Project)
			{
				project = (Project)target;
			}
			else if (target is ProjectItem)
			{
				project = ((ProjectItem)target).ContainingProject;
			}

			if (project != null && DteHelper2.IsWebProject(project))
			{
				if (project.Properties != null)
				{
					try
					{
						// Item throws when the property is missing, so the exception is traced and
						// the project counts as not C#.
						Property property = project.Properties.Item(CurrentWebsiteLanguagePropertyItem);
						return property.Value != null &&
							   property.Value.ToString().Equals(CurrentWebsiteLanguagePropertyValue, StringComparison.InvariantCultureIgnoreCase);
					}
					catch (Exception e)
					{
						Trace.TraceError(e.ToString());
						return false;
					}
					
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether [is project loaded] [the specified solution].
		/// </summary>
		/// <param name="solution">The solution.</param>
		/// <param name="projectName">Name of the project.</param>
		/// <param name="language">The language.</param>
		/// <returns>
		/// 	<c>true</c> if [is project loaded] [the specified solution]; otherwise, <c>false</c>.
		/// </returns>
		public static bool ProjectExists(Solution solution, string projectName, ProjectKind language)
		{
			bool result = false;
			// The solution's Path property is the .sln file, so its directory is the root
			// searched.
			object prop = solution.Properties.Item("Path").Value;
			string path = Path.GetDirectoryName(prop.ToString());
			if (Directory.Exists(path))
			{
				string extension = projectName + GetProjectExtension(language);

				// The search covers every subfolder below the solution directory for a file named
				// projectName plus the extension, e.g. "Model" becomes "Model.csproj". A file on
				// disk counts even if it is not loaded in the solution.
				result = Directory.GetFiles(path, extension, SearchOption.AllDirectories).Length > 0;
			}
			return result;
		}

		/// <summary>
		/// Shows the message in output window.
		/// </summary>
		/// <param name="dte">The DTE.</param>
		/// <param name="message">The message.</param>
		public static void ShowMessageInOutputWindow(DTE dte, string message)
		{
			ShowMessageInOutputWindow(dte, message, null);
		}

		/// <summary>
		/// Shows the message in output window.
		/// </summary>
		/// <param name="dte">The DTE.</param>
		/// <param name="message">The message.</param>
		/// <param name="paneName">Name of the pane.</param>
		public static void ShowMessageInOutputWindow(DTE dte, string message, string paneName)
		{
			OutputWindow outputWindow = ((DTE2)dte).ToolWindows.OutputWindow;
			OutputWindowPane pane = GetPane(outputWindow, paneName);

			// send the message to the output window
			pane.OutputString(message);
			// OutputString does not add a line break, so each message is ended explicitly.
			pane.OutputString(Environment.NewLine);
			pane.Activate();
			// Activating the pane alone does not bring the Output window forward, so its parent
			// window is activated too.
			outputWindow.Parent.Activate();
		}

		/// <summary>
		/// Adds the missing references.
		/// </summary>
		/// <param name="projectItem">The project item.</param>
		/// <param name="referencesFromTemplateForProject">The references from template for project.</param>
		/// <param name="discoveryPath">The discovery path.</param>
		public static void AddMissingReferences(ProjectItem projectItem, ICollection<string> referencesFromTemplateForProject, string discoveryPath)
		{
			// Nothing is done for an empty list or an item with no project object. A project that
			// is neither a VSProject2 nor a web site is skipped silently.
			if (referencesFromTemplateForProject.Count > 0 &&
				projectItem.ContainingProject != null &&
				projectItem.ContainingProject.Object != null)
			{
				VSProject2 standardProject = projectItem.ContainingProject.Object as VSProject2;
				VSWebSite webSiteProject = projectItem.ContainingProject.Object as VSWebSite;
				if (standardProject != null)
				{
					AddMissingReferencesForProject(standardProject, referencesFromTemplateForProject);
				}
				else if (webSiteProject != null)
				{
					AddMissingReferencesForWebsite(webSiteProject, referencesFromTemplateForProject, discoveryPath);
				}
			}
		}

		/// <summary>
		/// Determines whether [is assembly referenced] [the specified standard project].
		/// </summary>
		/// <param name="standardProject">The standard project.</param>
		/// <param name="shortAsssemblyName">Short name of the asssembly.</param>
		/// <returns>
		/// 	<c>true</c> if [is assembly referenced] [the specified standard project]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsAssemblyReferenced(VSProject2 standardProject, string shortAsssemblyName)
		{
			Reference reference = standardProject.References.Find(shortAsssemblyName);
			return reference != null;
		}

		/// <summary>
		/// Adds the reference for project.
		/// </summary>
		/// <param name="standardProject">The standard project.</param>
		/// <param name="fullAssemblyName">Full name of the assembly.</param>
		public static void AddReferenceForProject(VSProject2 standardProject, string fullAssemblyName)
		{
			standardProject.References.Add(fullAssemblyName);
		}

		/// <summary>
		/// Adds the missing references for project.
		/// </summary>
		/// <param name="standardProject">The standard project.</param>
		/// <param name="referenceFileNames">The reference file names.</param>
		public static void AddMissingReferencesForProject(VSProject2 standardProject, ICollection<string> referenceFileNames)
		{
			foreach (string referenceFilename in referenceFileNames)
			{
				// Find is called with the same string that is added, so this works only when the
				// caller's names are what References.Find accepts.
				Reference reference = standardProject.References.Find(referenceFilename);
				if (reference == null)
				{
					standardProject.References.Add(referenceFilename);
				}
			}
		}

		/// <summary>
		/// Adds the missing references for website.
		/// </summary>
		/// <param name="webSiteProject">The web site project.</param>
		/// <param name="referenceFileNames">The reference file names.</param>
		/// <param name="discoveryPath">The discovery path.</param>
		public static void AddMissingReferencesForWebsite(VSWebSite webSiteProject, ICollection<string> referenceFileNames, string discoveryPath)
		{
			// Only assembly references are collected; names are compared case-sensitively through
			// the default HashSet comparer.
			HashSet<string> projectReferences = new HashSet<string>();
			foreach (var reference in webSiteProject.References)
			{
				var binaryReference = reference as AssemblyReference;
				if (binaryReference != null)
				{
					projectReferences.Add(binaryReference.Name);
				}
			}
			foreach (var referenceFilename in referenceFileNames)
			{
				if (!projectReferences.Contains(referenceFilename))
				{
					// Names are tried in the GAC first, then in the v3.5 reference assemblies
					// folder under Program Files, then in the discovery path. Only a
					// FileNotFoundException moves on to the next place; the last failure reaches
					// the caller.
					try
					{
						webSiteProject.References.AddFromGAC(referenceFilename);
					}
					catch (FileNotFoundException)
					{
						try
						{
							string path = Path.Combine(
								Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
								@"Reference Assemblies\Microsoft\Framework\v3.5");
							webSiteProject.References.AddFromFile(Path.Combine(path, referenceFilename));
						}
						catch (FileNotFoundException)
						{
							try
							{
								webSiteProject.References.AddFromFile(Path.Combine(discoveryPath, referenceFilename));
							}
							catch (FileNotFoundException)
							{
								throw;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the types visible in project.
		/// </summary>
		/// <param name="activeProject">The active project.</param>
		/// <param name="serviceProvider">The service provider.</param>
		/// <param name="baseType">Type of the base.</param>
		/// <returns>list with unique types</returns>
		public static IEnumerable<Type> GetTypesVisibleInProject(Project activeProject, IServiceProvider serviceProvider, Type baseType)
		{
			// Returns null, not an empty sequence, when the discovery service is missing or the
			// project is neither a VSProject nor a web site.
			ITypeDiscoveryService typeDiscoveryService = serviceProvider.GetService(typeof(ITypeDiscoveryService)) as ITypeDiscoveryService;
			if (typeDiscoveryService != null)
			{
				VSProject vsProject = activeProject.Object as VSProject;
				VSWebSite vsWebSite = activeProject.Object as VSWebSite;
				if (vsProject != null)
				{
					return GetTypesVisibleInProject(vsProject, typeDiscoveryService, baseType);
				}
				else if (vsWebSite != null)
				{
					return GetTypesVisibleInWebSite(vsWebSite, typeDiscoveryService, baseType);
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the types visible in web site.
		/// </summary>
		/// <param name="vsWebSite">The Web Site.</param>
		/// <param name="typeDiscoveryService">The type discovery service.</param>
		/// <param name="baseType">Type of the base.</param>
		/// <returns>list with visible types</returns>
		public static IEnumerable<Type> GetTypesVisibleInWebSite(VSWebSite vsWebSite, ITypeDiscoveryService typeDiscoveryService, Type baseType)
		{
			// Because this is an iterator, the null checks and the discovery call run only when
			// the result is first enumerated.
			if (vsWebSite == null || typeDiscoveryService == null)
			{
				yield break;
			}

			List<AssemblyReference> references = new List<AssemblyReference>();
			foreach (AssemblyReference reference in vsWebSite.References)
			{
				if (reference != null && !string.IsNullOrEmpty(reference.Name))
				{
					references.Add(reference);
				}
			}

			// The second argument excludes GAC types from discovery.
			ICollection discoveredTypes = typeDiscoveryService.GetTypes(baseType, true);

			foreach (Type discoveredType in discoveredTypes)
			{
				if (IsTypeVisibleInWebSite(discoveredType, vsWebSite, references) && !TypeIsFromOpenAccessAssembly(discoveredType))
				{
					yield return discoveredType;
				}
			}
		}

		/// <summary>
		/// Gets the types visible in project.
		/// </summary>
		/// <param name="vsProject">The VS project.</param>
		/// <param name="typeDiscoveryService">The type discovery service.</param>
		/// <param name="baseType">Type of the base.</param>
		/// <returns>list with unique class items</returns>
		public static IEnumerable<Type> GetTypesVisibleInProject(VSProject vsProject, ITypeDiscoveryService typeDiscoveryService, Type baseType)
		{
			if (vsProject == null || typeDiscoveryService == null)
			{
				yield break;
			}

			List<Reference> references = new List<Reference>();
			foreach (Reference reference in vsProject.References)
			{
				// Only assembly references take part; project and COM references are skipped,
				// which leaves types from referenced projects only to the output-folder check.
				if (reference != null && !string.IsNullOrEmpty(reference.Name) && reference.Type == prjReferenceType.prjReferenceTypeAssembly)
				{
					references.Add(reference);
				}
			}

			ICollection discoveredTypes = typeDiscoveryService.GetTypes(baseType, true);

			foreach (Type discoveredType in discoveredTypes)
			{
				if (IsTypeVisibleInProject(discoveredType, vsProject, references) && !TypeIsFromOpenAccessAssembly(discoveredType))
				{
					yield return discoveredType;
				}
			}
		}

		/// <summary>
		/// Types from the OpenAccess runtime and extension assemblies are left out of both project
		/// and web site results by exact assembly name.
		/// </summary>
		internal static bool TypeIsFromOpenAccessAssembly(Type type)
		{
			var assemblyName = type.Assembly.GetName().Name;
			bool is35 = "Telerik.OpenAccess.35.Extensions".Equals(assemblyName);
			bool is40 = "Telerik.OpenAccess.40.Extensions".Equals(assemblyName);
			bool itOAPE = "Telerik.OpenAccess".Equals(assemblyName);
			return is35 || is40 || itOAPE;
		}

		/// <summary>
		/// Determines whether [is type visible in project] [the specified standard project].
		/// </summary>
		/// <param name="t">The t.</param>
		/// <param name="vsProject">The VS project.</param>
		/// <param name="projectReferences">The project references.</param>
		/// <returns>
		/// 	<c>true</c> if [is type visible in project] [the specified standard project]; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsTypeVisibleInProject(Type t, VSProject vsProject, IEnumerable<Reference> projectReferences)
		{
			// Missing inputs make the type count as visible rather than filtered out, so a null
			// type or reference list lets everything through.
			if (t == null || vsProject == null || projectReferences == null)
			{
				return true;
			}

			Assembly typesAssembly = t.Assembly;
			string typesAssemblyName = typesAssembly.GetName().Name;

			Project project = vsProject.Project;

			// A type from the project's own assembly is always visible; this compare is ordinal
			// and case-sensitive, unlike the reference compare further down.
			string projectAssemblyName = (string)project.Properties.Item("AssemblyName").Value;
			if (typesAssemblyName.Equals(projectAssemblyName, StringComparison.Ordinal))
			{
				return true;
			}
			// Assemblies built into the project's intermediate folder for the active configuration
			// count as the project's own output, even when their name differs from the
			// AssemblyName property.
			string intermediatePath = project.ConfigurationManager.ActiveConfiguration.Properties.Item("IntermediatePath").Value as string;
			string outputDirectory = Path.Combine(Path.GetDirectoryName(project.FullName), intermediatePath);

			if (typesAssembly.Location.StartsWith(outputDirectory, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			foreach (Reference reference in projectReferences)
			{
				string referenceAssemblyName = reference.Identity;
				// Reference.Identity may end in a NUL character; it is trimmed so the
				// case-insensitive compare with the assembly's simple name can succeed.
				if (referenceAssemblyName.EndsWith(char.ToString('\0'), StringComparison.Ordinal))
				{
					referenceAssemblyName = referenceAssemblyName.Substring(0, referenceAssemblyName.Length - 1);
				}

				if (referenceAssemblyName.Equals(typesAssemblyName, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether [is type visible in web site] [the specified standard web site].
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="vsWebSite">The VS web site.</param>
		/// <param name="projectReferences">The project references.</param>
		/// <returns>
		/// 	<c>true</c> if [is type visible in web site] [the specified standard web site]; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsTypeVisibleInWebSite(Type type, VSWebSite vsWebSite, IEnumerable<AssemblyReference> projectReferences)
		{
			// As in the project check, missing inputs count as visible.
			if (type == null || vsWebSite == null || projectReferences == null)
			{
				return true;
			}

			Assembly typeAssembly = type.Assembly;
			string typeAssemblyName = typeAssembly.GetName().Name;
			foreach (AssemblyReference reference in projectReferences)
			{
				string referenceAssemblyName = reference.Name;
				if (referenceAssemblyName.Equals(typeAssemblyName, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}

			// Types compiled from the site's code folders have no assembly reference, so they
			// match when a top-level namespace in a code folder has the same full name as the
			// type's namespace. Only top-level code elements are compared, so a type in a nested
			// namespace is not found this way.
			if (vsWebSite.CodeFolders != null)
			{
				foreach (CodeFolder codeFolder in vsWebSite.CodeFolders)
				{
					CodeModel codeModel = codeFolder.CodeModel;
					if (codeModel != null && codeModel.CodeElements != null)
					{
						foreach (CodeElement codeElement in codeModel.CodeElements)
						{
							CodeNamespace codeNamespace = codeElement as CodeNamespace;
							if (codeNamespace != null &&
								codeNamespace.FullName == type.Namespace)
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}
		/// <summary>
		/// Gets the hierarchy.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="serviceProvider">The service provider.</param>
		/// <returns>containing hierarchy</returns>
		private static IVsHierarchy GetVsHierarchy(EnvDTE.Project project, IServiceProvider serviceProvider)
		{
			IVsSolution soln = serviceProvider.GetService(typeof(SVsSolution)) as IVsSolution;
			IVsHierarchy hierarchy = null;
			// The hierarchy stays null when the lookup fails, so both return paths give the same
			// value.
			if (soln.GetProjectOfUniqueName(project.UniqueName, out hierarchy) == VSConstants.S_OK)
			{
				return hierarchy;
			}

			return hierarchy;
		}

		/// <summary>
		/// Iterator class. This class supports the Iterator pattern that is provided by the 
		/// IEnumerable and IEnumerator interfaces. It will walk through all the CodeElements 
		/// contained in the CodeElement.  Using the .NET Framework 2.0 and C#
		/// </summary>
		public class CodeElementsIterator : IEnumerable<CodeElement>
		{
			/// <summary>
			/// A collection of CodeElements that can be interated over.
			/// </summary>
			private CodeElements elements;

			/// <summary>
			/// initializes a new instance of the CodeElementsIterator class.
			/// </summary>
			/// <param name="projectItem">The codeElements of the project item.</param>
			public CodeElementsIterator(ProjectItem projectItem)
			{
				// An item without a code model, such as a folder or a non-code file, yields an
				// empty sequence.
				if (projectItem.FileCodeModel != null)
				{
					this.elements = projectItem.FileCodeModel.CodeElements;
				}
			}

			/// <summary>
			/// initializes a new instance of the CodeElementsIterator class.
			/// </summary>
			/// <param name="codeElement">The codeElement.</param>
			public CodeElementsIterator(CodeElement codeElement)
			{
				this.elements = codeElement.Children;
			}

			/// <summary>
			/// Must be implemented in order to define collection that can be iterated over with
			/// the foreach statement.
			/// </summary>
			/// <returns>Returns an iterator object.</returns>
			public IEnumerator<CodeElement> GetEnumerator()
			{
				if (this.elements != null)
				{
					foreach (var element in this.EnumerateCodeElements(this.elements))
					{
						yield return element;
					}
				}
			}

			/// <summary>
			/// Enumerates the code elements.
			/// </summary>
			/// <param name="codeElements">The code elements.</param>
			/// <returns>returns iterator over the collection of code elements</returns>
			private IEnumerable<CodeElement> EnumerateCodeElements(CodeElements codeElements)
			{
				// Elements come depth-first: each parent is returned before all of its
				// descendants.
				foreach (CodeElement element in codeElements)
				{
					yield return element;
					foreach (CodeElement subElement in this.EnumerateCodeElements(element.Children))
					{
						yield return subElement;
					}
				}
			}

			/// <summary>
			/// Must be implemented in order to define collection that can be iterated over with
			/// the foreach statement.
			/// </summary>
			/// <returns>Returns an iterator object.</returns>
			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}

		/// <summary>
		/// Iterator class. This class supports the Iterator pattern that is provided by the 
		/// IEnumerable and IEnumerator interfaces. It will walk through all the ProjectItems 
		/// contained in the ProjectItems, Project, and Solution levels. It will also walk through
		/// the sub ProjectItems of all the ProjectItems contained in the ProjectItems, Project,
		/// and Solution levels. This is accomplished using recursive programming and the yield 
		/// keyword that is now available in the .NET Framework 2.0 and C#
		/// </summary>
		public class ProjectItemIterator : IEnumerable<ProjectItem>
		{
			/// <summary>
			/// Holds the ProjectItem for which we will iterate over, if any.
			/// </summary>
			private ProjectItem projectItem;
			/// <summary>
			/// Holds the Project for which we will iterate over, if any.
			/// </summary>
			private Project project;

			/// <summary>
			/// initializes a new instance of the ProjectItemIterator class.
			/// </summary>
			/// <param name="project">The specific instance of the Solution for which we will iterate over.</param>
			public ProjectItemIterator(Project project)
			{
				this.project = project;
			}

			/// <summary>
			/// initializes a new instance of the ProjectItemIterator class.
			/// </summary>
			/// <param name="projectItem">The specific instance of the ProjectItem for which we will iterate over.</param>
			public ProjectItemIterator(ProjectItem projectItem)
			{
				this.projectItem = projectItem;
			}

			/// <summary>
			/// Must be implemented in order to define collection that can be iterated over with
			/// the foreach statement.
			/// </summary>
			/// <returns>Returns an iterator object.</returns>
			public IEnumerator<ProjectItem> GetEnumerator()
			{
				// For a project, every item is returned along with all its descendants. For a
				// single item, only its descendants are returned and not the item itself.
				if (this.project != null)
				{
					foreach (ProjectItem item in this.project.ProjectItems)
					{
						yield return item;
						foreach (ProjectItem subItem in this.EnumerateProjectItem(item))
						{
							yield return subItem;
						}
					}
				}
				else if (this.projectItem != null)
				{
					foreach (ProjectItem subItem in this.EnumerateProjectItem(this.projectItem))
					{
						yield return subItem;
					}
				}
			}

			/// <summary>
			/// Enumerates the project item.
			/// </summary>
			/// <param name="item">The item.</param>
			/// <returns>returns iterator over project items in a project</returns>
			private IEnumerable<ProjectItem> EnumerateProjectItem(ProjectItem item)
			{
				if (item.ProjectItems != null)
				{
					foreach (ProjectItem projectItem in item.ProjectItems)
					{
						yield return projectItem;

						// Retrieve all sub-project items
						foreach (ProjectItem subItem in this.EnumerateProjectItem(projectItem))
						{
							yield return subItem;
						}
					}
				}
			}

			/// <summary>
			/// Must be implemented in order to define collection that can be iterated over with
			/// the foreach statement.
			/// </summary>
			/// <returns>Returns an iterator object.</returns>
			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}

		/// <summary>
		/// Iterator class. This class supports the Iterator pattern that is provided by the 
		/// IEnumerable and IEnumerator interfaces. It will walk through all the Projects 
		/// contained in the Solution level and the ProjectItems contained in the Solution level.
		/// It will also walk through the sub Project and sub ProjectItems of all the Projects 
		/// and ProjectItems contained in the Solution level. This is accomplished using recursive
		/// programming and the yield keyword that is now available in the .NET Framework 2.0 and C#
		/// </summary>
		public class ProjectIterator : IEnumerable<Project>
		{
			/// <summary>
			/// Holds the DTE for which we will iterate over.
			/// </summary>
			private _DTE dte;

			/// <summary>
			/// initializes a new instance of the ProjectIterator class.
			/// </summary>
			/// <param name="dte">The specific instance of the Solution for which we will iterate over.</param>
			public ProjectIterator(_DTE dte)
			{
				this.dte = dte;
			}

			/// <summary>
			/// Must be implemented in order to define collection that can be iterated over with
			/// the foreach statement.
			/// </summary>
			/// <returns>Returns an iterator object.</returns>
			public IEnumerator<Project> GetEnumerator()
			{
				if (this.dte != null)
				{
					foreach (Project project in this.dte.Solution.Projects)
					{
						yield return project;
						foreach (Project subProject in this.GetSubprojects(project))
						{
							yield return subProject;
						}
					}
				}
			}

			/// <summary>
			/// Gets the subprojects.
			/// </summary>
			/// <param name="project">The project.</param>
			/// <returns>returns iterator over the subprojects</returns>
			private IEnumerable<Project> GetSubprojects(EnvDTE.Project project)
			{
				if (project.ProjectItems != null)
				{
					// Only items that wrap a project or whose object is a Project are returned;
					// ordinary file items are skipped.
					foreach (ProjectItem item in project.ProjectItems)
					{
						EnvDTE.Project pjSub = item.SubProject ?? item.Object as EnvDTE.Project;
						if (pjSub == null)
						{
							continue;
						}

						yield return pjSub;

						foreach (var result in this.GetSubprojects(pjSub))
						{
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// Must be implemented in order to define collection that can be iterated over with
			/// the foreach statement.
			/// </summary>
			/// <returns>Returns an iterator object.</returns>
			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}

		/// <summary>
		/// Iterator class. This class supports the Iterator pattern that is provided by the 
		/// IEnumerable and IEnumerator interfaces. It will walk through all the Projects 
		/// referenced by the specific Project instance.
		/// </summary>
		public class ProjectReferencesIterator : IEnumerable<Project>
		{
			/// <summary>
			/// Holds the Project we will iterate over.
			/// </summary>
			private Project project;

			/// <summary>
			/// initializes a new instance of the ProjectReferencesIterator class.
			/// </summary>
			/// <param name="project">The specific instance of the Project for which we will iterate over.</param>
			public ProjectReferencesIterator(Project project)
			{
				this.project = project;
			}

			/// <summary>
			/// Must be implemented in order to define collection that can be iterated over with
			/// the foreach statement.
			/// </summary>
			/// <returns>Returns an iterator object.</returns>
			public IEnumerator<Project> GetEnumerator()
			{
				// The project object is cast directly, so a project that is neither a web site nor
				// a VSProject throws an invalid cast.
				if (DteHelper2.IsWebProject(this.project))
				{
					return this.IterateWebProjectReferences((VSWebSite)this.project.Object);
				}
				else
				{
					return this.IterateProjectReferences((VSProject)this.project.Object);
				}
			}

			/// <summary>
			/// Iterates the project references.
			/// </summary>
			/// <param name="vsProject">The VS project.</param>
			/// <returns>returns interator over the project references</returns>
			private IEnumerator<Project> IterateProjectReferences(VSProject vsProject)
			{
				if (vsProject.References != null)
				{
					foreach (Reference reference in vsProject.References)
					{
						// Only references that point at a project in the solution are returned;
						// assembly references are skipped.
						if (reference.SourceProject != null)
						{
							yield return reference.SourceProject;
						}
					}
				}
			}

			/// <summary>
			/// Iterates the web project references.
			/// </summary>
			/// <param name="vsWebSite">The VS web site.</param>
			/// <returns>returns interator over the website references</returns>
			private IEnumerator<Project> IterateWebProjectReferences(VSWebSite vsWebSite)
			{
				if (vsWebSite.References != null)
				{
					foreach (AssemblyReference reference in vsWebSite.References)
					{
						if (reference.ReferencedProject != null)
						{
							yield return reference.ReferencedProject;
						}
					}
				}
			}

			/// <summary>
			/// Must be implemented in order to define collection that can be iterated over with
			/// the foreach statement.
			/// </summary>
			/// <returns>Returns an iterator object.</returns>
			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
	}
}
