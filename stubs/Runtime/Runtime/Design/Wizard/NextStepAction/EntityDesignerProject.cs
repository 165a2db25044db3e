// Stand-in for the data-access runtime's entity designer, namespace
// Telerik.OpenAccess.Design.Wizard.NextStepAction: the project side (reference manager, loaded
// models, the designer's extender provider) and the backend features.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telerik.OpenAccess.Design.Wizard.NextStepAction
{
	public interface IReferenceManager
	{
		string ModelDesignerName { get; }
		int ProjectItemCount { get; }
		string ProjectItemCollectionName { get; }
		string ProjectName { get; }
		string ProjectItemName { get; }
		Features BackendFeatures { get; }
	}

	// A designer collection of a project: its name and its folder.
	public class ProjectItemCollection
	{
		public string Name { get; private set; }
		public string FullPath { get; private set; }
	}

	public class LoadedModelManager
	{
		private static readonly LoadedModelManager instance = new LoadedModelManager();
		private readonly List<ProjectItemCollection> files = new List<ProjectItemCollection>();

		public static LoadedModelManager Instance { get { return instance; } }

		// The project file of the nearest folder at or above the given path that holds one.
		public string GetProjectFileName(string path)
		{
			for (string dir = path; !string.IsNullOrEmpty(dir); dir = Path.GetDirectoryName(dir))
			{
				if (Directory.Exists(dir))
				{
					string project = Directory.GetFiles(dir, "*.??proj").FirstOrDefault();
					if (project != null)
					{
						return project;
					}
				}
			}
			return null;
		}

		// The loaded collections that lie in the solution's folder.
		public IList<ProjectItemCollection> GetCurrentProjectFiles(string solutionFullPath)
		{
			string root = Path.GetDirectoryName(solutionFullPath) + Path.DirectorySeparatorChar;
			return this.files.Where(f => f.FullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase)).ToList();
		}
	}

	// Project items of the open solution, by project.
	public class ReferenceManagerMemberCache
	{
		private readonly Dictionary<string, List<string>> items = new Dictionary<string, List<string>>();

		public bool IsInitializing { get; set; }

		public void AddProjectItem(string projectName, string projectItemName)
		{
			List<string> list;
			if (!this.items.TryGetValue(projectName, out list))
			{
				this.items[projectName] = list = new List<string>();
			}
			if (!list.Contains(projectItemName))
			{
				list.Add(projectItemName);
			}
		}
	}

	public class PackageOpenAccessDesignerExtenderProvider
	{
		private static readonly PackageOpenAccessDesignerExtenderProvider instance = new PackageOpenAccessDesignerExtenderProvider();
		private static readonly ReferenceManagerMemberCache memberCache = new ReferenceManagerMemberCache();
		private readonly Hashtable activeCollections = new Hashtable();
		private readonly Hashtable activeCollectionNames = new Hashtable();

		public static PackageOpenAccessDesignerExtenderProvider Instance { get { return instance; } }
		public static ReferenceManagerMemberCache ReferenceManagerMemberCache { get { return memberCache; } }

		// Designer path (lower case) -> collection loaded when the designer opens.
		public IDictionary VSActiveCollections { get { return this.activeCollections; } }
		public IDictionary VSActiveCollectionNames { get { return this.activeCollectionNames; } }
	}

	public enum FeatureType
	{
		ReadingSchemaFromDatabase,
	}

	public enum FrameworkPlatform
	{
		CSharp,
		VisualBasic,
	}

	public class Feature
	{
		public FeatureType FeatureType { get; set; }
		public FrameworkPlatform Platform { get; set; }
	}

	// The features a backend supports.
	public class Features
	{
		private readonly List<Feature> supported;

		public Features(params Feature[] supported)
		{
			this.supported = supported.ToList();
		}

		public bool IsFeatureSupportedFor(Feature feature)
		{
			return this.supported.Any(f => f.FeatureType == feature.FeatureType && f.Platform == feature.Platform);
		}
	}

	public enum TargetFramework
	{
		DotNet20,
	}

	public static class PlatformNames
	{
		public const string NetPlatform = ".NET";
	}

	public class TargetFrameworkPlatform
	{
		public TargetFramework TargetFramework { get; set; }
		public string PlatformName { get; set; }
	}

	public class TargetFrameworkPlatformList : List<TargetFrameworkPlatform>
	{
	}
}
