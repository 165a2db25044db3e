// Stand-in for Visual Studio's web site projects (project type {E24C65DC-7377-472B-9ABA-BC803B73C61A}):
// a folder that the .sln lists, with no project file. Its settings are the lines of its
// ProjectSection(WebsiteProperties) in the .sln, its items the folder's files, and its Project.Object a
// VSWebSite whose references are the projects the section names, the assemblies in its Bin folder and
// those its web.config adds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using EnvDTE;
using VsWebSite;

namespace VisualStudioStandIn
{
    public class WebSiteStandIn : ProjectStandIn
    {
        public const string WebSiteKind = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";
        private readonly SolutionStandIn solution;
        private readonly string name;
        /// <summary>The values of the site's WebsiteProperties section, by name.</summary>
        private readonly Dictionary<string, string> properties;

        /// <summary>
        /// The site in <paramref name="folder"/>: a new one targets <paramref name="framework"/> in
        /// the language its template is filed under (<paramref name="language"/>, e.g. "CSharp");
        /// one the solution lists (framework null) has its section's settings.
        /// </summary>
        public WebSiteStandIn(SolutionStandIn solution, string folder, string name, string framework, string language)
            : this(solution, folder, name, framework == null ? Read(solution.FullName, name) : new Dictionary<string, string> { { "TargetFrameworkMoniker", ".NETFramework,Version%3Dv" + framework }, { "DefaultWebSiteLanguage", language == "VisualBasic" ? "Visual Basic" : "Visual C#" } })
        {
            // A new site's section is written when it is saved.
            this.Saved = framework == null;
        }

        private WebSiteStandIn(SolutionStandIn solution, string folder, string name, Dictionary<string, string> properties)
            : base(solution, folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, WebSiteKind, new XDocument(new XElement("Project", new XElement("TargetFrameworkVersion", Regex.Match((properties.ContainsKey("TargetFrameworkMoniker") ? properties["TargetFrameworkMoniker"] : "") + "Version%3Dv4.0", "Version%3D(v[0-9.]+)").Groups[1].Value))))
        {
            this.solution = solution;
            this.name = name;
            this.properties = properties;
            foreach (string path in Directory.GetDirectories(this.FullName, "*", SearchOption.AllDirectories))
            {
                this.Items.AddPath(path.Substring(this.FullName.Length), null, false);
            }
            foreach (string path in Directory.GetFiles(this.FullName, "*", SearchOption.AllDirectories))
            {
                this.Items.AddPath(path.Substring(this.FullName.Length), path.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) || path.EndsWith(".vb", StringComparison.OrdinalIgnoreCase) ? "Compile" : "Content", false);
            }
        }

        public override string Name { get { return this.name; } }
        /// <summary>The project's properties and the site's language.</summary>
        public override Properties Properties
        {
            get { return PropertiesStandIn.Of(new Dictionary<string, object> { { "CurrentWebsiteLanguage", this.properties.ContainsKey("DefaultWebSiteLanguage") ? this.properties["DefaultWebSiteLanguage"] : "Visual C#" } }, base.Properties.Cast<Property>().ToArray()); }
        }
        public override object Object { get { return StandIn.Of<VSWebSite>(new VSWebSiteStandIn(this)); } }
        public string BinFolder { get { return Path.Combine(this.FullName, "Bin"); } }
        public string WebConfig { get { return Directory.GetFiles(this.FullName).FirstOrDefault(f => string.Equals(Path.GetFileName(f), "web.config", StringComparison.OrdinalIgnoreCase)); } }

        /// <summary>The site's project references, as the section holds them: "{guid}|assembly file;" each.</summary>
        public string ProjectReferences
        {
            get { return this.properties.ContainsKey("ProjectReferences") ? this.properties["ProjectReferences"] : ""; }
            set
            {
                this.properties["ProjectReferences"] = value;
                this.Saved = false;
            }
        }

        private static Regex Block(string name)
        {
            return new Regex("^(Project\\(\"" + Regex.Escape(WebSiteKind) + "\"\\)\\s*=\\s*\"" + Regex.Escape(name) + "\",[^\\n]*\\n)(.*?)(^EndProject[ \\t]*\\r?$)", RegexOptions.Multiline | RegexOptions.Singleline | RegexOptions.IgnoreCase);
        }

        private static readonly Regex Section = new Regex("^[ \\t]*ProjectSection\\(WebsiteProperties\\)[^\\n]*\\n(.*?)^[ \\t]*EndProjectSection[^\\n]*\\n", RegexOptions.Multiline | RegexOptions.Singleline);

        private static Dictionary<string, string> Read(string solutionFile, string name)
        {
            Match section = Section.Match(Block(name).Match(File.ReadAllText(solutionFile)).Groups[2].Value);
            return Regex.Matches(section.Groups[1].Value, "^[ \\t]*([^=\\r\\n]*?)\\s*=\\s*\"?(.*?)\"?\\s*$", RegexOptions.Multiline).Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        }

        /// <summary>The GUID that the solution file gives a project, or a project that it lists under a GUID.</summary>
        public string GuidOf(Project project)
        {
            return this.Entries().Where(e => string.Equals(e.Groups[2].Value, project.UniqueName.Replace('/', '\\'), StringComparison.OrdinalIgnoreCase)).Select(e => e.Groups[3].Value).FirstOrDefault();
        }

        public Project ProjectOf(string guid)
        {
            string uniqueName = this.Entries().Where(e => string.Equals(e.Groups[3].Value, guid, StringComparison.OrdinalIgnoreCase)).Select(e => e.Groups[2].Value).FirstOrDefault();
            return this.solution.ProjectList.FirstOrDefault(p => string.Equals(p.UniqueName.Replace('/', '\\'), uniqueName, StringComparison.OrdinalIgnoreCase));
        }

        private IEnumerable<Match> Entries()
        {
            return Regex.Matches(File.ReadAllText(this.solution.FullName), "^Project\\(\"[^\"]*\"\\)\\s*=\\s*\"([^\"]*)\",\\s*\"([^\"]*)\",\\s*\"([^\"]*)\"", RegexOptions.Multiline).Cast<Match>();
        }

        /// <summary>Writes the site's section into the solution file, as Visual Studio does when it saves the solution.</summary>
        public override void Save(string fileName)
        {
            string text = File.ReadAllText(this.solution.FullName);
            string newLine = text.Contains("\r\n") ? "\r\n" : "\n";
            string section = "\tProjectSection(WebsiteProperties) = preProject" + newLine + string.Concat(this.properties.Where(p => p.Value.Length > 0).Select(p => "\t\t" + p.Key + " = \"" + p.Value + "\"" + newLine)) + "\tEndProjectSection" + newLine;
            text = Block(this.name).Replace(text, m => m.Groups[1].Value + (Section.IsMatch(m.Groups[2].Value) ? Section.Replace(m.Groups[2].Value, section, 1) : section + m.Groups[2].Value) + m.Groups[3].Value, 1);
            File.WriteAllText(this.solution.FullName, text);
            this.Saved = true;
        }
    }

    /// <summary>A web site's automation object.</summary>
    public class VSWebSiteStandIn
    {
        private readonly WebSiteStandIn site;

        public VSWebSiteStandIn(WebSiteStandIn site) { this.site = site; }

        public AssemblyReferences References { get { return StandIn.Of<AssemblyReferences>(new AssemblyReferencesStandIn(this.site)); } }

        /// <summary>The site's code folder, App_Code, whose code is the site's own.</summary>
        public CodeFolders CodeFolders
        {
            get
            {
                return StandIn.Of<CodeFolders>(new CodeFoldersStandIn(Directory.Exists(Path.Combine(this.site.FullName, "App_Code")) ? new[] { StandIn.Of<CodeFolder>(new CodeFolderStandIn(this.site)) } : new CodeFolder[0]));
            }
        }
    }

    public class CodeFoldersStandIn
    {
        private readonly CodeFolder[] folders;

        public CodeFoldersStandIn(CodeFolder[] folders) { this.folders = folders; }

        public IEnumerator GetEnumerator() { return this.folders.GetEnumerator(); }
    }

    public class CodeFolderStandIn
    {
        private readonly WebSiteStandIn site;

        public CodeFolderStandIn(WebSiteStandIn site) { this.site = site; }

        public CodeModel CodeModel { get { return this.site.CodeModel; } }
    }

    /// <summary>
    /// A web site's references: the projects its section names (their output is copied to Bin on a
    /// build), the assemblies in Bin (a file reference: the file copied there with a .refresh file
    /// naming its source) and the assemblies its web.config's compilation adds (from the GAC).
    /// </summary>
    public class AssemblyReferencesStandIn
    {
        private readonly WebSiteStandIn site;

        public AssemblyReferencesStandIn(WebSiteStandIn site) { this.site = site; }

        public IEnumerator GetEnumerator()
        {
            List<AssemblyReference> references = new List<AssemblyReference>();
            string[] projects = this.site.ProjectReferences.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string[] entry in projects.Select(p => p.Split('|')))
            {
                references.Add(StandIn.Of<AssemblyReference>(new AssemblyReferenceStandIn(this.site, Path.GetFileNameWithoutExtension(entry[1]), Path.Combine(this.site.BinFolder, entry[1]), entry[0])));
            }
            if (Directory.Exists(this.site.BinFolder))
            {
                foreach (string file in Directory.GetFiles(this.site.BinFolder, "*.dll").Where(f => !projects.Any(p => p.EndsWith("|" + Path.GetFileName(f), StringComparison.OrdinalIgnoreCase))))
                {
                    references.Add(StandIn.Of<AssemblyReference>(new AssemblyReferenceStandIn(this.site, Path.GetFileNameWithoutExtension(file), file, null)));
                }
            }
            foreach (XElement add in this.Assemblies().Elements("add"))
            {
                references.Add(StandIn.Of<AssemblyReference>(new AssemblyReferenceStandIn(this.site, ((string)add.Attribute("assembly")).Split(',')[0], null, null)));
            }
            return references.GetEnumerator();
        }

        /// <summary>The web.config's configuration/system.web/compilation/assemblies element.</summary>
        internal XElement Assemblies()
        {
            XDocument config = this.site.WebConfig == null ? new XDocument(new XElement("configuration")) : XDocument.Load(this.site.WebConfig);
            XElement node = config.Root;
            foreach (string name in new[] { "system.web", "compilation", "assemblies" })
            {
                XElement child = node.Element(name);
                if (child == null)
                {
                    node.Add(child = new XElement(name));
                }
                node = child;
            }
            return node;
        }

        public AssemblyReference AddFromGAC(string assemblyName)
        {
            XElement assemblies = this.Assemblies();
            assemblies.Add(new XElement("add", new XAttribute("assembly", assemblyName)));
            assemblies.Document.Save(this.site.WebConfig ?? Path.Combine(this.site.FullName, "Web.config"));
            return StandIn.Of<AssemblyReference>(new AssemblyReferenceStandIn(this.site, assemblyName.Split(',')[0], null, null));
        }

        public AssemblyReference AddFromFile(string path)
        {
            string target = Path.Combine(this.site.BinFolder, Path.GetFileName(path));
            Directory.CreateDirectory(this.site.BinFolder);
            File.Copy(path, target, true);
            File.WriteAllText(target + ".refresh", Uri.UnescapeDataString(new Uri(this.site.FullName).MakeRelativeUri(new Uri(Path.GetFullPath(path))).ToString()).Replace('/', '\\'));
            this.site.Items.AddPath("Bin/" + Path.GetFileName(target), "Content", false);
            this.site.Items.AddPath("Bin/" + Path.GetFileName(target) + ".refresh", "Content", false);
            return StandIn.Of<AssemblyReference>(new AssemblyReferenceStandIn(this.site, Path.GetFileNameWithoutExtension(target), target, null));
        }

        public AssemblyReference AddFromProject(Project project)
        {
            string guid = this.site.GuidOf(project);
            string file = (string)project.Properties.Item("OutputFileName").Value;
            if (!this.site.ProjectReferences.Split(';').Any(p => p.StartsWith(guid + "|", StringComparison.OrdinalIgnoreCase)))
            {
                this.site.ProjectReferences += guid + "|" + file + ";";
            }
            return StandIn.Of<AssemblyReference>(new AssemblyReferenceStandIn(this.site, Path.GetFileNameWithoutExtension(file), Path.Combine(this.site.BinFolder, file), guid));
        }
    }

    public class AssemblyReferenceStandIn
    {
        private readonly WebSiteStandIn site;
        private readonly string projectGuid;

        public AssemblyReferenceStandIn(WebSiteStandIn site, string name, string fullPath, string projectGuid)
        {
            this.site = site;
            this.Name = name;
            this.FullPath = fullPath;
            this.projectGuid = projectGuid;
        }

        public string Name { get; }
        public string FullPath { get; }
        public Project ReferencedProject { get { return this.projectGuid == null ? null : this.site.ProjectOf(this.projectGuid); } }

        /// <summary>Takes the reference out where it is held: the section's list, the Bin folder or the web.config.</summary>
        public void Remove()
        {
            if (this.projectGuid != null)
            {
                this.site.ProjectReferences = string.Concat(this.site.ProjectReferences.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Where(p => !p.StartsWith(this.projectGuid + "|", StringComparison.OrdinalIgnoreCase)).Select(p => p + ";"));
            }
            else if (this.FullPath != null)
            {
                File.Delete(this.FullPath);
                File.Delete(this.FullPath + ".refresh");
            }
            else
            {
                XElement assemblies = new AssemblyReferencesStandIn(this.site).Assemblies();
                assemblies.Elements("add").Where(a => ((string)a.Attribute("assembly")).Split(',')[0] == this.Name).Remove();
                assemblies.Document.Save(this.site.WebConfig);
            }
        }
    }
}
