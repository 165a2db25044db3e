/*
 * Represents one project entry of a solution and reads its design-time settings from the project
 * file's XML. The constructor parses the solution line for the project name and path, then loads
 * properties from the Project/ProjectExtensions/VisualStudio/UserProperties element. Every read of
 * that path records the file's write time, and NeedReload compares against it. References reloads
 * the file on each access and wraps each Reference element of a matching ItemGroup in a
 * ProjectReference. The solution must be set before ParseLine runs, and configFile.Init is called
 * only after the properties are loaded.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

using Property = Telerik.OpenAccess.Sdk.Design.Property;
using UIBinding = Telerik.OpenAccess.Sdk.Design.UIBinding;

namespace Telerik.OpenAccess.Sdk.Design.VisualStudio {
	public class Project : IPropertyGridBinding, ISaveReload {

		private string name;
		private string fileName;
		private Solution solution;
		private DateTime lastChanged;
		private Property.ProjectProperties props = new Telerik.OpenAccess.Sdk.Design.Property.ProjectProperties();
		private ConfigurationFile configFile;

		public Project(string solutionFileLine, Solution solution) {
			this.solution = solution;
			configFile = new ConfigurationFile(this);
			ParseLine(solutionFileLine);
			props.Set(ReadProjectFile(), true);
			configFile.Init();
		}

		public Project(String fileName) {
			this.fileName = fileName;
		}

		/// <summary>
		/// For a line such as Project("{...}") = "MyApp", "MyApp\MyApp.csproj", "{...}", the text
		/// after '=' splits on commas; trimming and dropping the first and last characters gives
		/// MyApp and MyApp\MyApp.csproj.
		/// </summary>
		private void ParseLine(String solutionFileLine) {
			int pos = solutionFileLine.IndexOf('=');
			string projectFileInfo = solutionFileLine.Substring(pos+1);
			string [] infos = projectFileInfo.Split(',');
			name=infos[0].Trim();
			name = name.Substring(1, name.Length-2);
			fileName=infos[1].Trim();
			fileName = fileName.Substring(1, fileName.Length-2);
			// A relative path is joined to the solution directory with a backslash, so a solution
			// in C:\Src gives C:\Src\MyApp\MyApp.csproj.
			if (!Path.IsPathRooted(fileName)) {
				String path = solution.GetPath();
				fileName = path + "\\"+ fileName;
			}
		}
		
		public String Name {
			get {
				return name;
			}
		}

		public Property.ProjectProperties ReadProjectFile() {
			Property.ProjectProperties properties = new Telerik.OpenAccess.Sdk.Design.Property.ProjectProperties();
			XmlNode projectExtNode = GetProjectExtenderNode(false);
			properties.SetFromXml(projectExtNode);
			return properties;
		}

		/// <summary>
		/// With implicitlyCreate false, a missing element anywhere on the path gives null, because
		/// Find passes a null start straight through.
		/// </summary>
		private XmlNode GetProjectExtenderNode(bool implicitlyCreate) {
			if (fileName == null)
				return null;
			lastChanged = File.GetLastWriteTime(fileName);
			XmlDocument document = new XmlDocument();
			// With no resolver, Load does not fetch external resources the file refers to.
			document.XmlResolver = null;
			document.Load(fileName);
			XmlNode node = Find(document, "Project", document, implicitlyCreate);
			node = Find(node, "ProjectExtensions", document, implicitlyCreate);
			node = Find(node, "VisualStudio", document, implicitlyCreate);
			node = Find(node, "UserProperties", document, implicitlyCreate);
			return node;
		}

		/// <summary>
		/// Only direct children are searched, and the first one whose name matches wins.
		/// ProjectReference passes a null document, which is only safe because it also passes
		/// false.
		/// </summary>
		internal static XmlNode Find(XmlNode start, string name, XmlDocument document, bool implicitlyCreate) {
			if (start == null)
				return null;
			foreach (XmlNode node in start.ChildNodes) {
				if (node.Name == name) {
					return node;
				}
			}
			if (implicitlyCreate) {
				XmlNode node = document.CreateElement(name);
				start.AppendChild(node);
				return node;
			}
			return null;
		}

		/// <summary>
		/// Edited values are first pulled from the property table, so Dirty reflects pending UI
		/// changes.
		/// </summary>
		public bool IsDirty() {
			props.SetFromPropertyTable();
			return props.Dirty;
		}

		/// <summary>
		/// If ConfigFile is "app.config" and the project is C:\Src\A\A.csproj, the result is
		/// C:\Src\A\app.config. A null or empty setting gives "".
		/// </summary>
		public String GetConfigFile() {
			String configFile = props.ConfigFile;
			if (configFile != null && !configFile.Equals(""))
				if (Path.IsPathRooted(configFile))
					return configFile;
			    else
					return Path.GetDirectoryName(fileName)+"\\"+configFile;
			else
				return "";
		}

		/// <summary>
		/// An ItemGroup is matched only by its first child. A group whose first item has another
		/// name is skipped, even if it holds References later.
		/// </summary>
		private XmlNode GetItemGroup(String groupName, XmlNode projectNode) {
			if (projectNode == null)
				return null;
			foreach (XmlNode node in projectNode.ChildNodes) {
				if (node.Name == "ItemGroup" && node.ChildNodes.Count > 0 && node.ChildNodes[0].Name.Equals(groupName)) {
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// This reads the file fresh and does not update lastChanged. It returns null without a
		/// file name, and an empty list when no Reference group exists.
		/// </summary>
		public ArrayList References {
			get {
				if (fileName == null)
					return null;
				XmlDocument document = new XmlDocument();
				document.XmlResolver = null;
				document.Load(fileName);
				XmlNode projectNode = Find(document, "Project", document, false);
				XmlNode referenceContainter = GetItemGroup("Reference", projectNode);
				ArrayList result = new ArrayList();
				if (referenceContainter == null)
					return result;
				foreach (XmlNode node in referenceContainter.ChildNodes) {
					if (node.Name.Equals("Reference")) {
						result.Add(new ProjectReference(node));
					}
				}

				return result;
			}
		}

		public UIBinding.PropertyTable PropertyTable {
			get {
				return props.GetPropertyTable();
			}
		}

		public String Description {
			get {
				return Name+" Project Properties";
			}
		}

		public void Reload() {
			XmlNode projectExtNode = GetProjectExtenderNode(false);
			props.SetFromXml(projectExtNode);
		}

		public System.Collections.ArrayList NeedReload() {
			ArrayList result = new ArrayList(1);
			if (fileName != null) {
				if (!File.GetLastWriteTime(fileName).Equals(lastChanged))
					result.Add(this);
			}
			return result;
		}

		public String GetReloadText() {
			return "ProjectFile: "+fileName+" changed.";
		}

		public void Save() {
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Unlike IsDirty, this does not refresh from the property table first.
		/// </summary>
		public System.Collections.ArrayList NeedSave() {
			ArrayList result = new ArrayList(1);
			if (props.Dirty)
				result.Add(this);
			return result;
		}

		public String GetSaveText() {
			return GetReloadText();
		}
	}
}
