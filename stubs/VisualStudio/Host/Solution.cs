// Stand-in for Visual Studio's solution and project model (EnvDTE Solution, Project, ProjectItems,
// ProjectItem, Properties; VSLangProj references), built from a solution folder on disk: the .sln
// names the projects, each project file lists its items and references. What the code adds is
// written back to the project file when the project or the solution is saved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using EnvDTE;
using Microsoft.VisualStudio.Designer.Interfaces;
using VSLangProj;

namespace VisualStudioStandIn
{
    public class SolutionStandIn
    {
        private readonly Dte dte;
        private readonly List<Project> projects = new List<Project>();

        public SolutionStandIn(Dte dte, string folder)
        {
            this.dte = dte;
            this.Proxy = StandIn.Of<Solution>(this, typeof(EnvDTE80.Solution2));
            string sln = folder == null ? null : Directory.GetFiles(folder, "*.sln").FirstOrDefault();
            if (sln != null)
            {
                this.Open(sln);
            }
        }

        public Solution Proxy { get; }
        public string FullName { get; private set; } = "";
        public string FileName { get { return this.FullName; } }
        public bool IsOpen { get { return this.FullName.Length > 0; } }
        public Projects Projects { get { return StandIn.Of<Projects>(new ProjectsStandIn(this.projects)); } }
        public IList<Project> ProjectList { get { return this.projects; } }
        public DTE DTE { get { return this.dte.DTE; } }
        public Globals Globals { get { return StandIn.Of<Globals>(this.GlobalsObject); } }
        public GlobalsStandIn GlobalsObject { get; } = new GlobalsStandIn();
        public Properties Properties { get { return PropertiesStandIn.Of(new Dictionary<string, object> { { "Path", this.FullName }, { "Name", Path.GetFileNameWithoutExtension(this.FullName) } }); } }

        public void Open(string fileName)
        {
            this.FullName = Path.GetFullPath(fileName);
            this.projects.Clear();
            string folder = Path.GetDirectoryName(this.FullName);
            foreach (Match m in Regex.Matches(File.ReadAllText(this.FullName), "^Project\\(\"\\{([^}]*)\\}\"\\)\\s*=\\s*\"([^\"]*)\",\\s*\"([^\"]*)\"", RegexOptions.Multiline))
            {
                string path = Path.Combine(folder, m.Groups[3].Value.Replace('\\', Path.DirectorySeparatorChar));
                if (File.Exists(path))
                {
                    this.projects.Add(new ProjectStandIn(this, path, "{" + m.Groups[1].Value + "}").Proxy);
                }
            }
        }

        public void SaveAs(string fileName)
        {
            foreach (Project project in this.projects)
            {
                project.Save("");
            }
        }

        /// <summary>The .vstemplate of the named item template for a language, among the installed ones.</summary>
        public string GetProjectItemTemplate(string templateName, string language)
        {
            string folder = Path.Combine(this.dte.ItemTemplatesFolder ?? "", language, templateName);
            string template = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.vstemplate").FirstOrDefault() : null;
            if (template == null)
            {
                throw new FileNotFoundException("No item template " + templateName + " for " + language, templateName);
            }
            return template;
        }

        public ProjectItem FindProjectItem(string fileName)
        {
            return this.projects.Select(p => ((ProjectStandIn)StandIn.Target(p)).Find(fileName)).FirstOrDefault(i => i != null);
        }

        public bool Saved { get { return this.projects.All(p => p.Saved); } }
    }

    /// <summary>Named solution variables, kept for the session (the stand-in writes none into the solution file).</summary>
    public class GlobalsStandIn
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public bool get_VariableExists(string name) { return this.values.ContainsKey(name); }
        public object get_VariableValue(string name) { return this.values[name]; }
        public void set_VariableValue(string name, object value) { this.values[name] = value; }
        public void set_VariablePersists(string name, bool persists) { }
    }

    public class ProjectsStandIn
    {
        private readonly List<Project> projects;

        public ProjectsStandIn(List<Project> projects) { this.projects = projects; }

        public int Count { get { return this.projects.Count; } }
        public Project Item(object index) { return index is string ? this.projects.FirstOrDefault(p => p.Name == (string)index) : this.projects[(int)index - 1]; }
        public IEnumerator GetEnumerator() { return this.projects.GetEnumerator(); }
    }

    public class ProjectStandIn
    {
        private static readonly XNamespace Msb = "http://schemas.microsoft.com/developer/msbuild/2003";
        private readonly SolutionStandIn solution;
        private readonly XDocument document;
        private readonly ProjectItemsStandIn items;
        private readonly List<Reference> references = new List<Reference>();

        public ProjectStandIn(SolutionStandIn solution, string fileName, string kind)
        {
            this.solution = solution;
            this.FullName = fileName;
            this.Kind = kind;
            this.Proxy = StandIn.Of<Project>(this);
            this.document = XDocument.Load(fileName);
            this.items = new ProjectItemsStandIn(this, null, Path.GetDirectoryName(fileName));
            XNamespace ns = this.document.Root.Name.Namespace;
            foreach (XElement item in this.document.Descendants().Where(e => e.Name == ns + "Compile" || e.Name == ns + "Content" || e.Name == ns + "None" || e.Name == ns + "EmbeddedResource"))
            {
                this.items.AddPath((string)item.Attribute("Include"), item.Name.LocalName, false);
            }
            foreach (XElement reference in this.document.Descendants(ns + "Reference"))
            {
                this.references.Add(StandIn.Of<Reference>(new ReferenceStandIn(this, ((string)reference.Attribute("Include")).Split(',')[0], (string)reference.Element(ns + "HintPath"))));
            }
        }

        public Project Proxy { get; }
        public string FullName { get; }
        public string FileName { get { return this.FullName; } }
        public string Kind { get; }
        public string Name { get { return Path.GetFileNameWithoutExtension(this.FullName); } }
        public string UniqueName { get { return this.FullName.Substring(Path.GetDirectoryName(this.solution.FullName).Length + 1); } }
        public bool Saved { get; set; } = true;
        public DTE DTE { get { return this.solution.DTE; } }
        public Projects Collection { get { return this.solution.Projects; } }
        public ProjectItems ProjectItems { get { return this.items.Proxy; } }
        public ProjectItemsStandIn Items { get { return this.items; } }
        public List<Reference> ReferenceList { get { return this.references; } }
        public object Object { get { return StandIn.Of<VSProject>(new VSProjectStandIn(this)); } }
        public CodeModel CodeModel { get { return StandIn.Of<CodeModel>(new CodeModelStandIn(this.FullName.EndsWith(".vbproj", StringComparison.OrdinalIgnoreCase) ? CodeModelLanguageConstants.vsCMLanguageVB : CodeModelLanguageConstants.vsCMLanguageCSharp)); } }

        /// <summary>The active configuration with the output paths the project file gives.</summary>
        public ConfigurationManager ConfigurationManager
        {
            get
            {
                Properties properties = PropertiesStandIn.Of(new Dictionary<string, object> { { "OutputPath", this.Get("OutputPath") ?? @"bin\Debug\" }, { "IntermediatePath", this.Get("IntermediateOutputPath") ?? @"obj\Debug\" } });
                return StandIn.Of<ConfigurationManager>(new ConfigurationManagerStandIn(StandIn.Of<Configuration>(new ConfigurationStandIn(properties))));
            }
        }
        public object ExtenderNames { get { return new object[0]; } }

        public Properties Properties
        {
            get
            {
                string folder = Path.GetDirectoryName(this.FullName) + Path.DirectorySeparatorChar;
                string assemblyName = this.Get("AssemblyName") ?? this.Name;
                string framework = this.Get("TargetFrameworkVersion") ?? "v4.0";
                Dictionary<string, object> properties = new Dictionary<string, object>
                {
                    { "FullPath", folder }, { "LocalPath", folder }, { "FileName", Path.GetFileName(this.FullName) },
                    { "RootNamespace", this.Get("RootNamespace") ?? this.Name }, { "DefaultNamespace", this.Get("RootNamespace") ?? this.Name },
                    { "AssemblyName", assemblyName },
                    { "OutputFileName", assemblyName + (this.Get("OutputType") == "Exe" || this.Get("OutputType") == "WinExe" ? ".exe" : ".dll") },
                    { "OutputType", this.Get("OutputType") == "Exe" ? 1 : this.Get("OutputType") == "WinExe" ? 0 : 2 },
                    { "TargetFrameworkMoniker", ".NETFramework,Version=" + framework },
                    { "TargetFramework", (uint)(new Version(framework.TrimStart('v')).Major << 16 | new Version(framework.TrimStart('v')).Minor << 8) },
                };
                // The properties that add-ins' extenders keep in the project file.
                foreach (XAttribute attribute in this.document.Descendants().Where(e => e.Name.LocalName == "UserProperties").Attributes())
                {
                    properties[attribute.Name.LocalName] = attribute.Value;
                }
                return PropertiesStandIn.Of(properties);
            }
        }

        public string Get(string property)
        {
            return this.document.Descendants().Where(e => e.Name.LocalName == property).Select(e => e.Value).FirstOrDefault();
        }

        public ProjectItem Find(string fileName)
        {
            return this.items.All().FirstOrDefault(i => string.Equals(((ProjectItemStandIn)StandIn.Target(i)).FullPath, Path.GetFullPath(fileName), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Writes the project file with the items and references the code added.</summary>
        public void Save(string fileName)
        {
            XNamespace ns = this.document.Root.Name.Namespace;
            string folder = Path.GetDirectoryName(this.FullName) + Path.DirectorySeparatorChar;
            HashSet<string> listed = new HashSet<string>(this.document.Descendants().Select(e => (string)e.Attribute("Include")).Where(i => i != null), StringComparer.OrdinalIgnoreCase);
            XElement group = null;
            foreach (ProjectItemStandIn item in this.items.All().Select(i => (ProjectItemStandIn)StandIn.Target(i)).Where(i => !i.IsFolder))
            {
                string include = item.FullPath.Substring(folder.Length).Replace('/', '\\');
                if (listed.Add(include))
                {
                    if (group == null)
                    {
                        group = new XElement(ns + "ItemGroup");
                        this.document.Root.Add(group);
                    }
                    group.Add(new XElement(ns + item.ItemType, new XAttribute("Include", include)));
                }
            }
            foreach (ReferenceStandIn reference in this.references.Select(r => (ReferenceStandIn)StandIn.Target(r)))
            {
                if (listed.Add(reference.Name))
                {
                    XElement element = new XElement(ns + "Reference", new XAttribute("Include", reference.Name));
                    if (reference.Path != null)
                    {
                        element.Add(new XElement(ns + "HintPath", reference.Path));
                    }
                    this.document.Root.Add(new XElement(ns + "ItemGroup", element));
                }
            }
            this.document.Save(string.IsNullOrEmpty(fileName) ? this.FullName : fileName);
            this.Saved = true;
        }
    }

    public class ProjectItemsStandIn
    {
        private readonly ProjectStandIn project;
        private readonly ProjectItemStandIn parent;
        private readonly string folder;
        private readonly List<ProjectItem> items = new List<ProjectItem>();

        public ProjectItemsStandIn(ProjectStandIn project, ProjectItemStandIn parent, string folder)
        {
            this.project = project;
            this.parent = parent;
            this.folder = folder;
            this.Proxy = StandIn.Of<ProjectItems>(this);
        }

        public ProjectItems Proxy { get; }
        public int Count { get { return this.items.Count; } }
        public Project ContainingProject { get { return this.project.Proxy; } }
        public object Parent { get { return this.parent != null ? (object)this.parent.Proxy : this.project.Proxy; } }
        public string Kind { get { return Constants.vsProjectItemKindPhysicalFolder; } }

        public IEnumerator GetEnumerator() { return this.items.GetEnumerator(); }

        public ProjectItem Item(object index)
        {
            return index is string ? this.items.FirstOrDefault(i => string.Equals(i.Name, (string)index, StringComparison.OrdinalIgnoreCase)) : this.items[(int)index - 1];
        }

        public IEnumerable<ProjectItem> All()
        {
            return this.items.SelectMany(i => new[] { i }.Concat(((ProjectItemStandIn)StandIn.Target(i)).Children.All()));
        }

        /// <summary>Adds the item at a path relative to this folder, with the folders on the way.</summary>
        public ProjectItem AddPath(string relativePath, string itemType, bool changed)
        {
            string[] steps = relativePath.Replace('\\', '/').Split(new[] { '/' }, 2);
            ProjectItem item = this.Item(steps[0]);
            if (item == null)
            {
                item = new ProjectItemStandIn(this.project, this, Path.Combine(this.folder, steps[0]), steps.Length > 1 ? null : itemType).Proxy;
                this.items.Add(item);
                this.project.Saved &= !changed;
            }
            return steps.Length > 1 ? ((ProjectItemStandIn)StandIn.Target(item)).Children.AddPath(steps[1], itemType, changed) : item;
        }

        public ProjectItem AddFromFile(string fileName)
        {
            string full = Path.GetFullPath(fileName);
            string root = Path.GetDirectoryName(this.project.FullName) + Path.DirectorySeparatorChar;
            string type = full.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) || full.EndsWith(".vb", StringComparison.OrdinalIgnoreCase) ? "Compile" : "Content";
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                ? this.project.Items.AddPath(full.Substring(root.Length), type, true)
                : this.AddPath(Path.GetFileName(full), type, true);
        }

        public ProjectItem AddFromTemplate(string fileName, string name)
        {
            string target = Path.Combine(this.folder, name);
            if (fileName.EndsWith(".vstemplate", StringComparison.OrdinalIgnoreCase))
            {
                // An item template: the file of its item, under the name given.
                XElement item = XDocument.Load(fileName).Descendants().First(e => e.Name.LocalName == "ProjectItem");
                fileName = Path.Combine(Path.GetDirectoryName(fileName), item.Value.Trim());
            }
            File.Copy(fileName, target, true);
            return this.AddFromFile(target);
        }

        public ProjectItem AddFolder(string name, string kind)
        {
            Directory.CreateDirectory(Path.Combine(this.folder, name));
            return this.AddPath(name, null, true);
        }

        internal void Remove(ProjectItemStandIn item)
        {
            this.items.RemoveAll(i => StandIn.Target(i) == item);
            this.project.Saved = false;
        }
    }

    public class ProjectItemStandIn
    {
        private readonly ProjectStandIn project;
        private readonly ProjectItemsStandIn owner;

        public ProjectItemStandIn(ProjectStandIn project, ProjectItemsStandIn owner, string fullPath, string itemType)
        {
            this.project = project;
            this.owner = owner;
            this.FullPath = Path.GetFullPath(fullPath);
            this.ItemType = itemType;
            this.Proxy = StandIn.Of<ProjectItem>(this, typeof(IServiceProvider));
            this.Children = new ProjectItemsStandIn(project, this, this.FullPath);
        }

        public ProjectItem Proxy { get; }
        public string FullPath { get; }
        public string ItemType { get; }
        public bool IsFolder { get { return this.ItemType == null; } }
        public ProjectItemsStandIn Children { get; }
        public string Name { get { return Path.GetFileName(this.FullPath); } }
        public short FileCount { get { return 1; } }
        public string Kind { get { return this.IsFolder ? Constants.vsProjectItemKindPhysicalFolder : Constants.vsProjectItemKindPhysicalFile; } }
        public Project ContainingProject { get { return this.project.Proxy; } }
        public ProjectItems Collection { get { return this.owner.Proxy; } }
        public ProjectItems ProjectItems { get { return this.Children.Proxy; } }
        public DTE DTE { get { return this.project.DTE; } }
        public object Object { get { return null; } }
        public Project SubProject { get { return null; } }
        public Document Document { get { return null; } }
        public FileCodeModel FileCodeModel { get { return null; } }

        public Properties Properties
        {
            get
            {
                return PropertiesStandIn.Of(new Dictionary<string, object>
                {
                    { "FullPath", this.FullPath }, { "LocalPath", this.FullPath }, { "FileName", this.Name },
                    { "Extension", Path.GetExtension(this.FullPath) }, { "ItemType", this.ItemType }, { "BuildAction", this.ItemType == "Compile" ? 1 : 2 },
                    { "CustomTool", "" }, { "CustomToolNamespace", "" },
                });
            }
        }

        public string get_FileNames(short index) { return this.FullPath; }
        public Window Open(string viewKind) { return StandIn.Of<Window>(new WindowStandIn(null)); }
        public void Save(string fileName) { this.project.Save(""); }
        public void Remove() { this.owner.Remove(this); }

        /// <summary>
        /// The site of the item's custom tool: the item itself, the project's code provider, and
        /// the services of Visual Studio.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(ProjectItem))
            {
                return this.Proxy;
            }
            if (serviceType == typeof(IVSMDCodeDomProvider))
            {
                return new CodeDomProviderStandIn(this.project.FullName.EndsWith(".vbproj", StringComparison.OrdinalIgnoreCase) ? "vb" : "cs");
            }
            return ((IServiceProvider)this.DTE).GetService(serviceType);
        }

        public void Delete()
        {
            this.owner.Remove(this);
            if (File.Exists(this.FullPath))
            {
                File.Delete(this.FullPath);
            }
        }
    }

    /// <summary>The code provider of a project's language.</summary>
    public class CodeDomProviderStandIn : IVSMDCodeDomProvider
    {
        public CodeDomProviderStandIn(string language)
        {
            this.CodeDomProvider = System.CodeDom.Compiler.CodeDomProvider.CreateProvider(language);
        }

        public object CodeDomProvider { get; }
    }

    /// <summary>A property bag of a solution, project or item, read by name.</summary>
    public class PropertiesStandIn
    {
        private readonly List<Property> properties;

        private PropertiesStandIn(Dictionary<string, object> values)
        {
            this.properties = values.Select(v => StandIn.Of<Property>(new PropertyStandIn(v.Key, v.Value))).ToList();
        }

        public static Properties Of(Dictionary<string, object> values)
        {
            return StandIn.Of<Properties>(new PropertiesStandIn(values));
        }

        public int Count { get { return this.properties.Count; } }

        public Property Item(object index)
        {
            Property property = index is string ? this.properties.FirstOrDefault(p => p.Name == (string)index) : this.properties[(int)index - 1];
            if (property == null)
            {
                throw new ArgumentException("The parameter is incorrect: no property " + index);
            }
            return property;
        }

        public IEnumerator GetEnumerator() { return this.properties.GetEnumerator(); }
    }

    public class PropertyStandIn
    {
        public PropertyStandIn(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; }
        public object Value { get; set; }
    }

    public class VSProjectStandIn
    {
        private readonly ProjectStandIn project;

        public VSProjectStandIn(ProjectStandIn project) { this.project = project; }

        public Project Project { get { return this.project.Proxy; } }
        public References References { get { return StandIn.Of<References>(new ReferencesStandIn(this.project)); } }
    }

    public class ReferencesStandIn
    {
        private readonly ProjectStandIn project;

        public ReferencesStandIn(ProjectStandIn project) { this.project = project; }

        public int Count { get { return this.project.ReferenceList.Count; } }
        public IEnumerator GetEnumerator() { return this.project.ReferenceList.ToList().GetEnumerator(); }
        public Reference Find(string identity) { return this.project.ReferenceList.FirstOrDefault(r => string.Equals(r.Identity, identity, StringComparison.OrdinalIgnoreCase)); }

        public Reference Add(string path)
        {
            string name = File.Exists(path) ? System.Reflection.AssemblyName.GetAssemblyName(path).Name : path.Split(',')[0];
            Reference reference = this.Find(name);
            if (reference == null)
            {
                reference = StandIn.Of<Reference>(new ReferenceStandIn(this.project, name, File.Exists(path) ? path : null));
                this.project.ReferenceList.Add(reference);
                this.project.Saved = false;
            }
            return reference;
        }

        public Reference AddProject(Project project)
        {
            return this.Add(project.Name);
        }
    }

    public class ReferenceStandIn
    {
        private readonly ProjectStandIn project;

        public ReferenceStandIn(ProjectStandIn project, string name, string path)
        {
            this.project = project;
            this.Name = name;
            this.Path = path;
        }

        public string Name { get; }
        public string Identity { get { return this.Name; } }
        public string Path { get; }
        public string Version { get { return this.Path != null && File.Exists(this.Path) ? System.Reflection.AssemblyName.GetAssemblyName(this.Path).Version.ToString() : "0.0.0.0"; } }
        public bool CopyLocal { get; set; }
        public prjReferenceType Type { get { return prjReferenceType.prjReferenceTypeAssembly; } }
        public Project SourceProject { get { return this.project.Proxy.Collection.Cast<Project>().FirstOrDefault(p => p.Name == this.Name); } }
        public Project ContainingProject { get { return this.project.Proxy; } }

        public void Remove()
        {
            this.project.ReferenceList.RemoveAll(r => StandIn.Target(r) == this);
            this.project.Saved = false;
        }
    }
}

namespace VisualStudioStandIn
{
    public class CodeModelStandIn
    {
        public CodeModelStandIn(string language) { this.Language = language; }

        public string Language { get; }
    }

    public class ConfigurationManagerStandIn
    {
        public ConfigurationManagerStandIn(Configuration active) { this.ActiveConfiguration = active; }

        public Configuration ActiveConfiguration { get; }
    }

    public class ConfigurationStandIn
    {
        public ConfigurationStandIn(Properties properties) { this.Properties = properties; }

        public string ConfigurationName { get { return "Debug"; } }
        public Properties Properties { get; }
    }
}
