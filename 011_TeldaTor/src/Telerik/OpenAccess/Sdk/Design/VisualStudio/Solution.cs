/*
 * Loads a solution file, creates a Project for each project entry, and acts as the root of save
 * and reload tracking. Dirty, reload and save queries gather the answers of every project and then
 * add the solution itself. Without a file name it has no projects, is named "Solution1", and never
 * reports its own file as changed.
 */
using System;
using System.Collections;
using System.IO;

using UIBinding = Telerik.OpenAccess.Sdk.Design.UIBinding;


namespace Telerik.OpenAccess.Sdk.Design.VisualStudio {
	public class Solution : IPropertyGridBinding, ISaveReload{

		private string fileName;
		private DateTime readTimeStamp;
		private bool dirty;
		private ArrayList projects = new ArrayList();

		public Solution() {
			fileName = null;
		}

		public Solution(String fileName) {
			this.fileName = fileName;
			LoadSolution();
		}

		/// <summary>
		/// Each trimmed line that begins with "Project(" is parsed as one project entry.
		/// </summary>
		private void LoadSolution() {
			if (fileName == null)
				return;
			// The timestamp is taken when the file is opened, and Check and NeedReload compare
			// later write times against it.
			using (TextReader reader = new StreamReader(fileName)) {
				readTimeStamp = File.GetLastWriteTime(fileName);
				string line = reader.ReadLine();
				while (line != null) {
					line = line.Trim();
					if (line.StartsWith("Project(", StringComparison.Ordinal)) {
						projects.Add(new Project(line, this));
					}
					line = reader.ReadLine();
				} 
			}		
		}

		/// <summary>
		/// Returns true when there is no file or its write time still equals the time recorded at
		/// load.
		/// </summary>
		public bool Check() {
			return fileName == null || readTimeStamp.Equals(File.GetLastWriteTime(fileName));
		}

		internal String GetPath() {
			if (fileName == null)
				return null;
			return Path.GetDirectoryName(fileName);
		}

		public String Name {
			get {
				if (fileName == null)
					return "Solution1";
				return Path.GetFileNameWithoutExtension(fileName);
			}
		}

		public ArrayList Projects {
			get {
				return projects;
			}
		}

		public UIBinding.PropertyTable PropertyTable {
			get {
				return null;
			}
		}

		public string Description {
			get {
				return "";
			}
		}

		/// <summary>
		/// `|=` does not short-circuit, so every project refreshes its properties from its table,
		/// even after one is found dirty.
		/// </summary>
		public bool IsDirty() {
			bool result = false;
			foreach(Project project in projects) {
				result |= project.IsDirty();
			}
			return result;
		}

		/// <summary>
		/// A new list replaces the old one, so a list obtained earlier from Projects keeps the old
		/// Project objects.
		/// </summary>
		public void Reload() {
			projects = new ArrayList();
			LoadSolution();
		}

		/// <summary>
		/// Changed projects are listed first, and the solution is added last if its own file
		/// changed.
		/// </summary>
		public System.Collections.ArrayList NeedReload() {
			ArrayList result = new ArrayList();
			foreach(Project project in projects) {
				result.AddRange(project.NeedReload());
			}
			if (fileName != null) {
				DateTime timestamp = File.GetLastWriteTime(fileName);
				if (!timestamp.Equals(readTimeStamp))
					result.Add(this);
			}
			return result;
		}

		public String GetReloadText() {
			return "SolutionFile: "+fileName+" changed.";
		}
									
		public void Save() {
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Project entries come first, then the solution when its own dirty flag is set.
		/// </summary>
		public System.Collections.ArrayList NeedSave() {
			ArrayList result = new ArrayList();
			foreach(Project project in projects) {
				result.AddRange(project.NeedSave());
			}
			if (dirty)
				result.Add(this);
			return result;
		}

		public String GetSaveText() {
			return GetReloadText();
		}

	}
}
