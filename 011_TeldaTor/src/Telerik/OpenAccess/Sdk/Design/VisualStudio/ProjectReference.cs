/*
 * Wraps one Reference element of a project file. The Include attribute is split into at most five
 * comma-separated parts, and the first part is the reference name. Optional child elements fill
 * the hint path, fusion name, aliases, friendly name and two flags. Equality and hashing use the
 * name alone, and Equals also accepts a plain string.
 */
using System;
using System.Xml;

namespace Telerik.OpenAccess.Sdk.Design.VisualStudio {
	public class ProjectReference {

		private string[] name = new string [5];
		private String hintPath;
		private String fusionName;
		private bool specificVersion;
		private String aliases;
		private bool isPrivate;
		private String friendlyName;

		public String HintPath {
			get {
				return hintPath;
			}
		}

		public String FusionName {
			get {
				return fusionName;
			}
		}

		public bool SpecificVersion {
			get {
				return specificVersion;
			}
		}

		public String Aliases {
			get {
				return aliases;
			}
		}

		public bool IsPrivate {
			get {
				return isPrivate;
			}
		}

		public String Name {
			get {
				return name[0];
			}
		}

		public String FriendlyName {
			get {
				return friendlyName;
			}
		}

		public ProjectReference(XmlNode referenceNode) {
			if (!referenceNode.Name.Equals("Reference"))
				throw new ArgumentException("'Reference' node not used to initialize instance", "referenceNode");
			
			XmlAttribute attr = referenceNode.Attributes["Include"];
			if (attr == null)
				throw new ArgumentException("Invalid 'Reference' node in project file."+
					"Missing 'Include' attribute!");
			name = attr.Value.Split(new char[] { ',' }, 5);
			// Each child is optional. When it is absent, the field keeps its default of null or
			// false.
			XmlNode node = Project.Find(referenceNode, "HintPath", null, false);
			if (node != null)
				this.hintPath = node.InnerText;
			node = Project.Find(referenceNode, "FusionName", null, false);
			if (node != null)
				this.fusionName = node.InnerText;
			node = Project.Find(referenceNode, "SpecificVersion", null, false);
			// The comparison ignores case. Any text other than "true" gives false.
			if (node != null)
				this.specificVersion = node.InnerText.ToLower().Equals("true");
			node = Project.Find(referenceNode, "Aliases", null, false);
			if (node != null)
				this.aliases = node.InnerText;
			node = Project.Find(referenceNode, "Private", null, false);
			if (node != null)
				this.isPrivate = node.InnerText.ToLower().Equals("true");
			node = Project.Find(referenceNode, "Name", null, false);
			if (node != null)
				this.friendlyName = node.InnerText;
		}

		/// <summary>
		/// The string comparison is ordinal and case-sensitive, so "foo" does not equal a reference
		/// named "Foo".
		/// </summary>
		public override bool Equals(object obj) {
			if (obj == null)
				return false;
			if (!(obj is String) && !(obj is ProjectReference))
				return false;
			if (obj is String)
				return name[0].Equals(obj);
			ProjectReference objRef = obj as ProjectReference;
			return name[0].Equals(objRef.Name);
		}

		public override string ToString() {
			return name[0];
		}

		public override int GetHashCode() {
			if (name[0] == null)
				return 0;
			return name[0].GetHashCode();
		}
	}
}
