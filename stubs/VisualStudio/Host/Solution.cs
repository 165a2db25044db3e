// Stand-in for Visual Studio's solution and project model (EnvDTE Solution, Project, ProjectItems,
// ProjectItem, Properties; VSLangProj references), built from a solution folder on disk: the .sln
// names the projects, each project file lists its items and references. What the code adds or removes is
// written back to the project file when the project or the solution is saved (an item's build action
// and custom tool as its entry's name and Generator). An item opens in the editor that a loaded package
// registered for its extension, else as text; that editor is told when an item is added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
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
        public GlobalsStandIn GlobalsObject { get; private set; } = new GlobalsStandIn(new Dictionary<string, string>(), null);
        public Properties Properties { get { return PropertiesStandIn.Of(new Dictionary<string, object> { { "Path", this.FullName }, { "Name", Path.GetFileNameWithoutExtension(this.FullName) } }, this.startupProject); } }
        /// <summary>Visual Studio's installed project templates, in its own folder: one folder per language, each template unpacked in a folder named after its file.</summary>
        public string ProjectTemplatesFolder { get; } = Path.Combine(Path.GetDirectoryName(typeof(SolutionStandIn).Assembly.Location), "ProjectTemplates");
        /// <summary>The project that starts on F5, kept for the session as Visual Studio keeps it in the user's options.</summary>
        private readonly Property startupProject = StandIn.Of<Property>(new PropertyStandIn("StartupProject", ""));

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
                else if (Directory.Exists(path) && string.Equals("{" + m.Groups[1].Value + "}", WebSiteStandIn.WebSiteKind, StringComparison.OrdinalIgnoreCase))
                {
                    this.projects.Add(new WebSiteStandIn(this, path, m.Groups[2].Value, null, null).Proxy);
                }
            }
            // The solution's persisted globals: the lines of its ExtensibilityGlobals section.
            Match section = GlobalsSection.Match(File.ReadAllText(this.FullName));
            this.GlobalsObject = new GlobalsStandIn(Regex.Matches(section.Groups[1].Value, "^[ \\t]*([^=\\r\\n]*?)\\s*=\\s*(.*?)\\s*$", RegexOptions.Multiline).Cast<Match>()
                .ToDictionary(g => g.Groups[1].Value, g => g.Groups[2].Value), this.WriteGlobals);
            // Visual Studio tells its dynamic type service, the advised sinks and the automation event's handlers.
            TypeDiscoveryStandIn.Opened(this);
            this.dte.VsSolution.Opened();
            if (this.dte.Events != null)
            {
                ((SolutionEventsStandIn)StandIn.Target(this.dte.Events.SolutionEvents)).RaiseOpened();
            }
        }

        private static readonly Regex GlobalsSection = new Regex("^[ \\t]*GlobalSection\\(ExtensibilityGlobals\\)[^\\n]*\\n(.*?)^[ \\t]*EndGlobalSection[^\\n]*\\n", RegexOptions.Multiline | RegexOptions.Singleline);

        /// <summary>Writes the persisted globals into the solution file, as Visual Studio does when it saves the solution.</summary>
        private void WriteGlobals(IDictionary<string, string> values)
        {
            string text = File.ReadAllText(this.FullName);
            string newLine = text.Contains("\r\n") ? "\r\n" : "\n";
            string section = "\tGlobalSection(ExtensibilityGlobals) = postSolution" + newLine + string.Concat(values.Select(v => "\t\t" + v.Key + " = " + v.Value + newLine)) + "\tEndGlobalSection" + newLine;
            text = GlobalsSection.IsMatch(text) ? GlobalsSection.Replace(text, section, 1) : new Regex("^EndGlobal", RegexOptions.Multiline).Replace(text, section + "EndGlobal", 1);
            File.WriteAllText(this.FullName, text);
        }

        public void SaveAs(string fileName)
        {
            foreach (Project project in this.projects)
            {
                project.Save("");
            }
        }

        /// <summary>Visual Studio's own item templates, in its own folder, laid out as its project templates.</summary>
        public string OwnItemTemplatesFolder { get; } = Path.Combine(Path.GetDirectoryName(typeof(SolutionStandIn).Assembly.Location), "ItemTemplates");
        /// <summary>The language of the projects of a kind (C#, Visual Basic, and their web applications).</summary>
        private static readonly Dictionary<string, string> KindLanguages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", "CSharp" }, { "{349C5853-65DF-11DA-9384-00065B846F21}", "CSharp" },
            { "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", "VisualBasic" }, { "{349C5854-65DF-11DA-9384-00065B846F21}", "VisualBasic" },
        };

        /// <summary>
        /// The .vstemplate of the named item template for a language, or for a project kind the
        /// language of its projects, among the installed ones and then Visual Studio's own.
        /// </summary>
        public string GetProjectItemTemplate(string templateName, string language)
        {
            string kindLanguage;
            return FindTemplate("item", templateName, KindLanguages.TryGetValue(language, out kindLanguage) ? kindLanguage : language, this.dte.ItemTemplatesFolder ?? "", this.OwnItemTemplatesFolder);
        }

        /// <summary>The .vstemplate of the named project template for a language, among the installed ones.</summary>
        public string GetProjectTemplate(string templateName, string language)
        {
            return FindTemplate("project", templateName, language, this.ProjectTemplatesFolder);
        }

        /// <summary>The .vstemplate of the named template (its folder's name, with or without ".zip") for a language, in the first of the folders that has it.</summary>
        private static string FindTemplate(string kind, string templateName, string language, params string[] folders)
        {
            string template = folders.Select(f => Path.Combine(f, language.Replace('\\', Path.DirectorySeparatorChar))).Where(Directory.Exists)
                .SelectMany(d => Directory.GetDirectories(d, "*", SearchOption.AllDirectories)).Where(d => Path.GetFileName(d) == templateName || Path.GetFileName(d) == templateName + ".zip")
                .SelectMany(d => Directory.GetFiles(d, "*.vstemplate")).FirstOrDefault();
            if (template == null)
            {
                throw new FileNotFoundException("No " + kind + " template " + templateName + " for " + language, templateName);
            }
            return template;
        }

        /// <summary>
        /// Creates a project from a project template ("path|$parameter$=value|..."), as Visual
        /// Studio does: the template's wizard (its WizardExtension) starts with the replacements,
        /// the project file and its items are written into the destination under the project's
        /// name, their parameters replaced where the template asks so, the project joins the
        /// solution, and the wizard hears of the project and the end. A cancelled wizard creates
        /// nothing and fails the call as Visual Studio's does (E_ABORT). Like Visual Studio's, it
        /// returns no project: the caller finds it in the solution.
        /// </summary>
        public Project AddFromTemplate(string fileName, string destination, string projectName, bool exclusive)
        {
            string[] parts = fileName.Split('|');
            XDocument template = XDocument.Load(parts[0]);
            XElement content = template.Descendants().First(e => e.Name.LocalName == "Project");
            Dictionary<string, string> replacements = new Dictionary<string, string>
            {
                { "$projectname$", projectName }, { "$safeprojectname$", projectName }, { "$destinationdirectory$", destination },
                { "$solutiondirectory$", Path.GetDirectoryName(this.FullName) }, { "$guid1$", Guid.NewGuid().ToString().ToUpperInvariant() },
                { "$wizarddata$", string.Concat(template.Descendants().Where(e => e.Name.LocalName == "WizardData").Nodes()) },
            };
            foreach (XElement parameter in template.Descendants().Where(e => e.Name.LocalName == "CustomParameter"))
            {
                replacements[(string)parameter.Attribute("Name")] = (string)parameter.Attribute("Value");
            }
            foreach (string[] parameter in parts.Skip(1).Select(p => p.Split(new[] { '=' }, 2)))
            {
                replacements[parameter[0]] = parameter[1];
            }
            Microsoft.VisualStudio.TemplateWizard.IWizard wizard = ProjectItemsStandIn.TemplateWizard(template);
            ProjectItemsStandIn.RunStarted(wizard, this.dte.Proxy, replacements, Microsoft.VisualStudio.TemplateWizard.WizardRunKind.AsNewProject, parts[0]);
            string projectFile = Path.Combine(destination, projectName + Path.GetExtension((string)content.Attribute("File")));
            Directory.CreateDirectory(destination);
            // A web site's template (of the project type "Web") makes a folder with no project file.
            bool site = template.Descendants().Any(e => e.Name.LocalName == "ProjectType" && e.Value.Trim() == "Web");
            if (!site)
            {
                ProjectItemsStandIn.WriteTemplateFile(Path.Combine(Path.GetDirectoryName(parts[0]), (string)content.Attribute("File")), projectFile, content, replacements);
            }
            foreach (XElement item in content.Elements().Where(e => e.Name.LocalName == "ProjectItem"))
            {
                string target = Path.Combine(destination, (string)item.Attribute("TargetFileName") ?? item.Value.Trim());
                if (wizard == null || wizard.ShouldAddProjectItem(target))
                {
                    ProjectItemsStandIn.WriteTemplateFile(Path.Combine(Path.GetDirectoryName(parts[0]), item.Value.Trim()), target, item, replacements);
                }
            }
            // The solution file lists the new project at once, with the type of its language.
            string kind = projectFile.EndsWith(".vbproj", StringComparison.OrdinalIgnoreCase) ? "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}" : "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
            string version;
            ProjectStandIn project = site
                ? new WebSiteStandIn(this, destination, projectName, replacements.TryGetValue("$targetframeworkversion$", out version) ? version : "4.0", template.Descendants().Where(e => e.Name.LocalName == "ProjectSubType").Select(e => e.Value.Trim()).FirstOrDefault())
                : new ProjectStandIn(this, projectFile, kind);
            string text = File.ReadAllText(this.FullName);
            string newLine = text.Contains("\r\n") ? "\r\n" : "\n";
            string entry = "Project(\"" + project.Kind + "\") = \"" + projectName + "\", \"" + project.UniqueName.Replace('/', '\\') + "\", \"" + (project.Get("ProjectGuid") ?? "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}") + "\"" + newLine + "EndProject" + newLine;
            File.WriteAllText(this.FullName, new Regex("^Global", RegexOptions.Multiline).Replace(text, entry + "Global", 1));
            this.projects.Add(project.Proxy);
            if (wizard != null)
            {
                wizard.ProjectFinishedGenerating(project.Proxy);
                wizard.RunFinished();
            }
            return null;
        }

        public ProjectItem FindProjectItem(string fileName)
        {
            return this.projects.Select(p => ((ProjectStandIn)StandIn.Target(p)).Find(fileName)).FirstOrDefault(i => i != null);
        }

        public bool Saved { get { return this.projects.All(p => p.Saved); } }

        /// <summary>The solution's build; one per solution, so that its last result can be read after the build.</summary>
        public SolutionBuild SolutionBuild { get { return this.solutionBuild ?? (this.solutionBuild = StandIn.Of<SolutionBuild>(new SolutionBuildStandIn(this.dte, this))); } }
        private SolutionBuild solutionBuild;

        /// <summary>Saves the open documents and the projects that changed, as Visual Studio's Save All does (and before a build, by its default).</summary>
        public void SaveAll()
        {
            foreach (ProjectItemStandIn item in this.projects.SelectMany(p => ((ProjectStandIn)StandIn.Target(p)).Items.All()).Select(i => (ProjectItemStandIn)StandIn.Target(i)).Where(i => i.IsDirty))
            {
                item.Save("");
            }
            foreach (Project project in this.projects.Where(p => !p.Saved))
            {
                project.Save("");
            }
        }

        /// <summary>Closes the solution; <paramref name="saveFirst"/> saves its changed projects first, as a yes to Visual Studio's prompt does.</summary>
        public void Close(bool saveFirst)
        {
            if (saveFirst)
            {
                this.SaveAll();
            }
            this.projects.Clear();
            this.FullName = "";
        }
    }

    /// <summary>
    /// Builds as Visual Studio does: its default first (save all changes), then the build events
    /// around each project, which xbuild builds in its Debug configuration; LastBuildInfo is the
    /// number of projects that failed.
    /// </summary>
    public class SolutionBuildStandIn
    {
        private readonly Dte dte;
        private readonly SolutionStandIn solution;

        public SolutionBuildStandIn(Dte dte, SolutionStandIn solution)
        {
            this.dte = dte;
            this.solution = solution;
        }

        public int LastBuildInfo { get; private set; }
        public SolutionConfiguration ActiveConfiguration { get { return StandIn.Of<SolutionConfiguration>(new SolutionConfigurationStandIn()); } }

        public void Build(bool waitForBuildToFinish)
        {
            this.Run(vsBuildScope.vsBuildScopeSolution, this.solution.ProjectList.ToList());
        }

        public void BuildProject(string solutionConfiguration, string projectUniqueName, bool waitForBuildToFinish)
        {
            this.Run(vsBuildScope.vsBuildScopeProject, this.solution.ProjectList.Where(p => p.UniqueName == projectUniqueName).ToList());
        }

        private void Run(vsBuildScope scope, IList<Project> projects)
        {
            BuildEventsStandIn events = (BuildEventsStandIn)StandIn.Target(this.dte.Events.BuildEvents);
            this.solution.SaveAll();
            this.LastBuildInfo = 0;
            events.RaiseOnBuildBegin(scope, vsBuildAction.vsBuildActionBuild);
            foreach (Project project in projects)
            {
                events.RaiseOnBuildProjConfigBegin(project.UniqueName, "Debug", "Any CPU", "Debug");
                System.Diagnostics.Process build = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xbuild", "/nologo /v:q /p:Configuration=Debug \"" + project.FullName + "\"") { UseShellExecute = false });
                build.WaitForExit();
                Console.WriteLine("build of " + project.UniqueName + ": " + (build.ExitCode == 0 ? "succeeded" : "failed"));
                this.LastBuildInfo += build.ExitCode == 0 ? 0 : 1;
                events.RaiseOnBuildProjConfigDone(project.UniqueName, "Debug", "Any CPU", "Debug", build.ExitCode == 0);
            }
            events.RaiseOnBuildDone(scope, vsBuildAction.vsBuildActionBuild);
        }
    }

    public class SolutionConfigurationStandIn
    {
        public string Name { get { return "Debug"; } }
    }

    /// <summary>Named variables of a solution or project; those that persist are written back through the owner and read at the next start.</summary>
    public class GlobalsStandIn
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly HashSet<string> persisted;
        private readonly Action<IDictionary<string, string>> write;

        public GlobalsStandIn(IDictionary<string, string> stored, Action<IDictionary<string, string>> write)
        {
            foreach (KeyValuePair<string, string> value in stored)
            {
                this.values[value.Key] = value.Value;
            }
            this.persisted = new HashSet<string>(stored.Keys);
            this.write = write;
        }

        public bool get_VariableExists(string name) { return this.values.ContainsKey(name); }
        public object get_VariableValue(string name) { return this.values[name]; }

        public void set_VariableValue(string name, object value)
        {
            this.values[name] = value;
            this.Write();
        }

        public void set_VariablePersists(string name, bool persists)
        {
            if (persists ? this.persisted.Add(name) : this.persisted.Remove(name))
            {
                this.Write();
            }
        }

        private void Write()
        {
            if (this.write != null)
            {
                this.write(this.persisted.Where(this.values.ContainsKey).ToDictionary(n => n, n => Convert.ToString(this.values[n])));
            }
        }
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
        private CodeModelStandIn codeModel;

        public ProjectStandIn(SolutionStandIn solution, string fileName, string kind) : this(solution, fileName, kind, XDocument.Load(fileName))
        {
        }

        /// <summary>A project whose settings <paramref name="document"/> holds in the form of a project file.</summary>
        protected ProjectStandIn(SolutionStandIn solution, string fileName, string kind, XDocument document)
        {
            this.solution = solution;
            this.FullName = fileName;
            this.Kind = kind;
            this.Proxy = StandIn.Of<Project>(this);
            this.document = document;
            this.items = new ProjectItemsStandIn(this, null, Path.GetDirectoryName(fileName));
            XNamespace ns = this.document.Root.Name.Namespace;
            // Every file item of the project file, of any item type (e.g. OpenAccessDeploy), as Visual Studio lists
            // them, and its folder entries (e.g. an empty folder) as folders; references are not items. An item that
            // depends on another of its folder is listed under it once that one is listed (a chain nests in order);
            // one whose item the folder does not hold stays at its own path.
            List<XElement> pending = this.document.Root.Elements(ns + "ItemGroup").Elements().Where(e => e.Attribute("Include") != null && !e.Name.LocalName.EndsWith("Reference")).ToList();
            Func<XElement, string> path = e => ((string)e.Attribute("Include")).TrimEnd('\\');
            Func<XElement, string> named = e => e.Element(ns + "DependentUpon") == null ? null : path(e).Substring(0, path(e).LastIndexOf('\\') + 1) + (string)e.Element(ns + "DependentUpon");
            HashSet<string> includes = new HashSet<string>(pending.Select(path), StringComparer.OrdinalIgnoreCase);
            Dictionary<string, ProjectItem> listed = new Dictionary<string, ProjectItem>(StringComparer.OrdinalIgnoreCase);
            while (pending.Count > 0)
            {
                XElement item = pending.FirstOrDefault(e => named(e) == null || listed.ContainsKey(named(e)) || !includes.Contains(named(e))) ?? pending[0];
                pending.Remove(item);
                string include = path(item);
                ProjectItem dependsOn;
                ProjectItem added = named(item) != null && listed.TryGetValue(named(item), out dependsOn)
                    ? ((ProjectItemStandIn)StandIn.Target(dependsOn)).Children.AddPath(include.Substring(include.LastIndexOf('\\') + 1), item.Name.LocalName, false)
                    : this.items.AddPath(include, item.Name == ns + "Folder" ? null : item.Name.LocalName, false);
                listed[include] = added;
                ((ProjectItemStandIn)StandIn.Target(added)).CustomTool = (string)item.Element(ns + "Generator") ?? "";
                ((ProjectItemStandIn)StandIn.Target(added)).Element = item;
            }
            this.GlobalsObject = new GlobalsStandIn(this.UserProperties(false).Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value), this.WriteGlobals);
            foreach (XElement reference in this.document.Descendants().Where(e => e.Name == ns + "Reference" || e.Name == ns + "ProjectReference"))
            {
                // Visual Studio gives a reference's full path; the project file holds it relative to the project,
                // or names a framework assembly, found in the framework's folder; a project reference is named by its project.
                string hintPath = (string)reference.Element(ns + "HintPath");
                string name = reference.Name == ns + "ProjectReference" ? Path.GetFileNameWithoutExtension(((string)reference.Attribute("Include")).Replace('\\', '/')) : ((string)reference.Attribute("Include")).Split(',')[0];
                string framework = Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), name + ".dll");
                this.references.Add(StandIn.Of<Reference>(new ReferenceStandIn(this, name, hintPath == null ? (File.Exists(framework) ? framework : null) : Path.GetFullPath(Path.Combine(Path.GetDirectoryName(fileName), hintPath.Replace('\\', Path.DirectorySeparatorChar)))) { Element = reference }));
            }
        }

        public Project Proxy { get; }
        public string FullName { get; }
        public string FileName { get { return this.FullName; } }
        public string Kind { get; }
        public virtual string Name { get { return Path.GetFileNameWithoutExtension(this.FullName); } }
        public string UniqueName { get { return this.FullName.Substring(Path.GetDirectoryName(this.solution.FullName).Length + 1); } }
        public bool Saved { get; set; } = true;
        public DTE DTE { get { return this.solution.DTE; } }
        public Projects Collection { get { return this.solution.Projects; } }
        public ProjectItems ProjectItems { get { return this.items.Proxy; } }
        public ProjectItemsStandIn Items { get { return this.items; } }
        public List<Reference> ReferenceList { get { return this.references; } }
        public virtual object Object { get { return StandIn.Of<VSProject>(new VSProjectStandIn(this)); } }
        public CodeModel CodeModel { get { return this.CodeModelObject.Proxy; } }
        public CodeModelStandIn CodeModelObject { get { return this.codeModel ?? (this.codeModel = new CodeModelStandIn(this, this.FullName.EndsWith(".vbproj", StringComparison.OrdinalIgnoreCase) ? CodeModelLanguageConstants.vsCMLanguageVB : CodeModelLanguageConstants.vsCMLanguageCSharp)); } }

        /// <summary>The active configuration with the output paths the project file gives.</summary>
        public ConfigurationManager ConfigurationManager
        {
            get
            {
                Properties properties = PropertiesStandIn.Of(new Dictionary<string, object> { { "OutputPath", (this.Get("OutputPath") ?? @"bin\Debug\").Replace("$(Configuration)", "Debug") }, { "IntermediatePath", this.Get("IntermediateOutputPath") ?? @"obj\Debug\" } });
                return StandIn.Of<ConfigurationManager>(new ConfigurationManagerStandIn(StandIn.Of<Configuration>(new ConfigurationStandIn(properties))));
            }
        }
        public GlobalsStandIn GlobalsObject { get; }
        public Globals Globals { get { return StandIn.Of<Globals>(this.GlobalsObject); } }
        /// <summary>A web application project (its type GUIDs name one) carries the WebApplication extender.</summary>
        public bool IsWebApplication { get { return (this.Get("ProjectTypeGuids") ?? "").IndexOf("349C5851-65DF-11DA-9384-00065B846F21", StringComparison.OrdinalIgnoreCase) >= 0; } }
        /// <summary>The category of the project's browse object, by its language, under which extender providers register.</summary>
        public string ExtenderCATID { get { return this.FullName.EndsWith(".vbproj", StringComparison.OrdinalIgnoreCase) ? PrjBrowseObjectCATID.prjCATIDVBProjectBrowseObject : PrjBrowseObjectCATID.prjCATIDCSharpProjectBrowseObject; } }
        private ObjectExtendersStandIn Extenders { get { return (ObjectExtendersStandIn)StandIn.Target(this.DTE.ObjectExtenders); } }
        public object ExtenderNames { get { return (this.IsWebApplication ? new[] { "WebApplication" } : new string[0]).Concat(this.Extenders.Names(this.ExtenderCATID, this.Proxy)).ToArray<object>(); } }
        public object get_Extender(string extenderName) { return this.Extenders.GetExtender(this.ExtenderCATID, extenderName, this.Proxy, this.DTE); }

        /// <summary>The project file's ProjectExtensions/VisualStudio/UserProperties, where Visual Studio keeps a project's persisted globals.</summary>
        private XElement UserProperties(bool create)
        {
            XNamespace ns = this.document.Root.Name.Namespace;
            XElement node = this.document.Root;
            foreach (string name in new[] { "ProjectExtensions", "VisualStudio", "UserProperties" })
            {
                XElement child = node.Element(ns + name);
                if (child == null && create)
                {
                    node.Add(child = new XElement(ns + name));
                }
                if ((node = child) == null)
                {
                    return new XElement(ns + "UserProperties");
                }
            }
            return node;
        }

        private void WriteGlobals(IDictionary<string, string> values)
        {
            XElement properties = this.UserProperties(true);
            properties.RemoveAttributes();
            properties.Add(values.Select(v => new XAttribute(v.Key, v.Value)));
            this.Save("");
        }

        public virtual Properties Properties
        {
            get
            {
                string folder = Path.GetDirectoryName(this.FullName) + Path.DirectorySeparatorChar;
                string assemblyName = this.Get("AssemblyName") ?? this.Name;
                string framework = this.Get("TargetFrameworkVersion") ?? "v4.0";
                Dictionary<string, object> values = this.UserProperties(false).Attributes().ToDictionary(a => a.Name.LocalName, a => (object)a.Value);
                if (this.IsWebApplication)
                {
                    values["WebApplication.DevelopmentServerPort"] = int.Parse(this.Get("DevelopmentServerPort") ?? "0");
                }
                return PropertiesStandIn.Of(new Dictionary<string, object>(values)
                {
                    { "FullPath", folder }, { "LocalPath", folder }, { "FileName", Path.GetFileName(this.FullName) },
                    { "RootNamespace", this.Get("RootNamespace") ?? this.Name }, { "DefaultNamespace", this.Get("RootNamespace") ?? this.Name },
                    { "AssemblyName", assemblyName },
                    { "OutputFileName", assemblyName + (this.Get("OutputType") == "Exe" || this.Get("OutputType") == "WinExe" ? ".exe" : ".dll") },
                    { "OutputType", this.Get("OutputType") == "Exe" ? 1 : this.Get("OutputType") == "WinExe" ? 0 : 2 },
                    { "TargetFrameworkMoniker", ".NETFramework,Version=" + framework },
                    { "TargetFramework", (uint)(new Version(framework.TrimStart('v')).Major << 16 | new Version(framework.TrimStart('v')).Minor << 8) },
                });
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

        /// <summary>Writes the project file with the items the code added and the references it added and removed.</summary>
        public virtual void Save(string fileName)
        {
            XNamespace ns = this.document.Root.Name.Namespace;
            string folder = Path.GetDirectoryName(this.FullName) + Path.DirectorySeparatorChar;
            HashSet<XElement> held = new HashSet<XElement>(this.references.Select(r => ((ReferenceStandIn)StandIn.Target(r)).Element));
            this.document.Descendants(ns + "Reference").Where(e => !held.Contains(e)).Remove();
            HashSet<string> listed = new HashSet<string>(this.document.Descendants().Select(e => (string)e.Attribute("Include")).Where(i => i != null), StringComparer.OrdinalIgnoreCase);
            XElement group = null;
            foreach (ProjectItemStandIn item in this.items.All().Select(i => (ProjectItemStandIn)StandIn.Target(i)).Where(i => !i.IsFolder))
            {
                string include = item.FullPath.Substring(folder.Length).Replace('/', '\\');
                if (item.Element == null && listed.Add(include))
                {
                    if (group == null)
                    {
                        group = new XElement(ns + "ItemGroup");
                        this.document.Root.Add(group);
                    }
                    item.Element = new XElement(ns + item.ItemType, new XAttribute("Include", include));
                    if (item.DependsOn != null)
                    {
                        item.Element.Add(new XElement(ns + "DependentUpon", item.DependsOn.Name));
                    }
                    group.Add(item.Element);
                }
                // The item's build action is its entry's name, its custom tool the entry's Generator.
                if (item.Element != null)
                {
                    item.Element.Name = ns + item.ItemType;
                    item.Element.SetElementValue(ns + "Generator", item.CustomTool.Length > 0 ? item.CustomTool : null);
                }
            }
            // As Visual Studio writes an added reference: the assembly's full name and its path relative to the project (a project of the solution by its project file), among the other references.
            XElement references = this.document.Descendants(ns + "Reference").Select(e => e.Parent).FirstOrDefault();
            foreach (ReferenceStandIn reference in this.references.Select(r => (ReferenceStandIn)StandIn.Target(r)).Where(r => r.Element == null))
            {
                bool file = reference.Path != null && File.Exists(reference.Path) && reference.Path != Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), reference.Name + ".dll");
                Project source = file ? null : reference.SourceProject;
                reference.Element = source != null
                    ? new XElement(ns + "ProjectReference", new XAttribute("Include", Uri.UnescapeDataString(new Uri(folder).MakeRelativeUri(new Uri(source.FullName)).ToString()).Replace('/', '\\')), new XElement(ns + "Name", source.Name))
                    : new XElement(ns + "Reference", new XAttribute("Include", file ? System.Reflection.AssemblyName.GetAssemblyName(reference.Path).FullName : reference.Name));
                if (file)
                {
                    reference.Element.Add(new XElement(ns + "HintPath", Uri.UnescapeDataString(new Uri(folder).MakeRelativeUri(new Uri(reference.Path)).ToString()).Replace('/', '\\')));
                }
                if (references == null)
                {
                    this.document.Root.Add(references = new XElement(ns + "ItemGroup"));
                }
                references.Add(reference.Element);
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
        internal ProjectItemStandIn ParentItem { get { return this.parent; } }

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
            return this.Add(fileName, (uint)Microsoft.VisualStudio.Shell.Interop.__EFNFLAGS.EFN_ItemAdded);
        }

        /// <summary>
        /// Adds a file as an item and, as the project system does, tells the editor that a loaded
        /// package registered for its extension how the item came (<paramref name="howAdded"/>, an
        /// EFN flag: an existing file added, or one cloned from a template).
        /// </summary>
        public ProjectItem Add(string fileName, uint howAdded)
        {
            string full = Path.GetFullPath(fileName);
            string root = Path.GetDirectoryName(this.project.FullName) + Path.DirectorySeparatorChar;
            string type = full.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) || full.EndsWith(".vb", StringComparison.OrdinalIgnoreCase) ? "Compile" : "Content";
            // An item's collection takes the file as a dependent item of it, as Visual Studio does.
            ProjectItem added = full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && (this.parent == null || this.parent.IsFolder)
                ? this.project.Items.AddPath(full.Substring(root.Length), type, true)
                : this.AddPath(Path.GetFileName(full), type, true);
            Microsoft.VisualStudio.Shell.Interop.IVsHierarchy hierarchy;
            uint itemId;
            Microsoft.VisualStudio.Shell.Interop.IVsEditorFactoryNotify notify = ((ProjectItemStandIn)StandIn.Target(added)).Editor(out hierarchy, out itemId) as Microsoft.VisualStudio.Shell.Interop.IVsEditorFactoryNotify;
            if (notify != null)
            {
                notify.NotifyItemAdded(howAdded, hierarchy, itemId, full);
            }
            return added;
        }

        public ProjectItem AddFromTemplate(string fileName, string name)
        {
            string target = Path.Combine(this.folder, name);
            if (!fileName.EndsWith(".vstemplate", StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(fileName, target, true);
                return this.Add(target, (uint)Microsoft.VisualStudio.Shell.Interop.__EFNFLAGS.EFN_ClonedFromTemplate);
            }
            // An item template: the template's wizard (its WizardExtension) starts with the
            // replacements, the file of its item is written under the name given, its parameters
            // replaced where the template asks so, and the wizard hears of the item and the end.
            XDocument template = XDocument.Load(fileName);
            XElement item = template.Descendants().First(e => e.Name.LocalName == "ProjectItem");
            string root = Path.GetFileNameWithoutExtension(name);
            Dictionary<string, string> replacements = new Dictionary<string, string>
            {
                { "$rootname$", name }, { "$itemname$", name }, { "$safeitemname$", root }, { "$safeitemrootname$", root }, { "$fileinputname$", root },
                { "$fileinputextension$", Path.GetExtension(name) }, { "$rootnamespace$", this.project.Get("RootNamespace") ?? this.project.Name },
                { "$projectname$", this.project.Name }, { "$safeprojectname$", this.project.Name }, { "$destinationdirectory$", this.folder },
                { "$targetframeworkversion$", (this.project.Get("TargetFrameworkVersion") ?? "v4.0").TrimStart('v') },
                { "$wizarddata$", string.Concat(template.Descendants().Where(e => e.Name.LocalName == "WizardData").Nodes()) },
            };
            // The template's own parameters join the replacements.
            foreach (XElement parameter in template.Descendants().Where(e => e.Name.LocalName == "CustomParameter"))
            {
                replacements[(string)parameter.Attribute("Name")] = (string)parameter.Attribute("Value");
            }
            Microsoft.VisualStudio.TemplateWizard.IWizard wizard = TemplateWizard(template);
            RunStarted(wizard, this.project.DTE, replacements, Microsoft.VisualStudio.TemplateWizard.WizardRunKind.AsNewItem, fileName);
            WriteTemplateFile(Path.Combine(Path.GetDirectoryName(fileName), item.Value.Trim()), target, item, replacements);
            ProjectItem added = this.Add(target, (uint)Microsoft.VisualStudio.Shell.Interop.__EFNFLAGS.EFN_ClonedFromTemplate);
            if (wizard != null)
            {
                wizard.ProjectItemFinishedGenerating(added);
                wizard.RunFinished();
            }
            return added;
        }

        /// <summary>Starts a template's wizard, if it has one; a cancelled wizard fails the template's call as in Visual Studio, with E_ABORT.</summary>
        internal static void RunStarted(Microsoft.VisualStudio.TemplateWizard.IWizard wizard, object automationObject, Dictionary<string, string> replacements, Microsoft.VisualStudio.TemplateWizard.WizardRunKind runKind, string template)
        {
            try
            {
                if (wizard != null)
                {
                    wizard.RunStarted(automationObject, replacements, runKind, new object[] { template });
                }
            }
            catch (Microsoft.VisualStudio.TemplateWizard.WizardCancelledException e)
            {
                throw new COMException(e.Message, unchecked((int)0x80004004));
            }
        }

        /// <summary>Writes a file of a template, its parameters replaced where the template's element asks so.</summary>
        internal static void WriteTemplateFile(string source, string target, XElement element, Dictionary<string, string> replacements)
        {
            string text = File.ReadAllText(source);
            if ((string)element.Attribute("ReplaceParameters") == "true")
            {
                text = replacements.Aggregate(text, (t, r) => t.Replace(r.Key, r.Value));
            }
            File.WriteAllText(target, text);
        }

        /// <summary>The IWizard that a template's WizardExtension names, from its assembly or, where that is not found by name, from the loaded ones.</summary>
        internal static Microsoft.VisualStudio.TemplateWizard.IWizard TemplateWizard(XDocument template)
        {
            XElement extension = template.Descendants().FirstOrDefault(e => e.Name.LocalName == "WizardExtension");
            if (extension == null)
            {
                return null;
            }
            string className = extension.Elements().First(e => e.Name.LocalName == "FullClassName").Value.Trim();
            string assembly = extension.Elements().First(e => e.Name.LocalName == "Assembly").Value.Trim();
            Type type = Type.GetType(className + ", " + assembly) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
            return (Microsoft.VisualStudio.TemplateWizard.IWizard)Activator.CreateInstance(type);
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
            // A folder's items are in it; a file's dependent items are beside it.
            this.Children = new ProjectItemsStandIn(project, this, itemType == null ? this.FullPath : Path.GetDirectoryName(this.FullPath));
        }

        public ProjectItem Proxy { get; }
        public string FullPath { get; }
        public string ItemType { get; private set; }
        /// <summary>The item's custom tool: the Generator of its project file entry.</summary>
        public string CustomTool { get; set; } = "";
        /// <summary>The item's entry in the project file; null until the project is saved after the item was added.</summary>
        public XElement Element { get; set; }
        /// <summary>The file item this one depends on, or null.</summary>
        public ProjectItemStandIn DependsOn { get { return this.owner.ParentItem != null && !this.owner.ParentItem.IsFolder ? this.owner.ParentItem : null; } }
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
        /// <summary>
        /// The open editor's text; null until the item is opened. As in Visual Studio, a buffer that
        /// nobody edited follows its file when the file changes on disk; only an edit makes it dirty.
        /// </summary>
        public string Buffer
        {
            get
            {
                if (this.buffer != null && File.Exists(this.FullPath))
                {
                    string text = File.ReadAllText(this.FullPath);
                    if (this.buffer == this.unedited || this.buffer == text)
                    {
                        this.buffer = this.unedited = text;
                    }
                }
                return this.buffer;
            }
            set { this.buffer = value; }
        }
        private string buffer;
        /// <summary>The file's text that the buffer last agreed with.</summary>
        private string unedited;
        public Document Document { get { return this.Buffer == null ? null : StandIn.Of<Document>(new DocumentStandIn(this)); } }
        public bool IsDirty { get { return this.Buffer != null && this.Buffer != this.unedited; } }
        public FileCodeModel FileCodeModel { get { return this.ItemType == "Compile" && this.FullPath.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) ? StandIn.Of<FileCodeModel>(new FileCodeModelStandIn(this.project.CodeModelObject, this), typeof(EnvDTE80.FileCodeModel2)) : null; } }

        public Properties Properties
        {
            get
            {
                return PropertiesStandIn.Of(new Dictionary<string, object>
                {
                    { "FullPath", this.FullPath }, { "LocalPath", this.FullPath }, { "FileName", this.Name },
                    { "Extension", Path.GetExtension(this.FullPath) }, { "BuildAction", this.ItemType == "Compile" ? 1 : 2 }, { "CustomToolNamespace", "" },
                },
                // As Visual Studio's: setting the build action or the custom tool changes the item, written when the project is saved.
                StandIn.Of<Property>(new PropertyStandIn("ItemType", this.ItemType, v => { this.ItemType = (string)v; this.project.Saved = false; })),
                StandIn.Of<Property>(new PropertyStandIn("CustomTool", this.CustomTool, v => { this.CustomTool = (string)v; this.project.Saved = false; })));
            }
        }

        public string get_FileNames(short index) { return this.FullPath; }

        /// <summary>The document data of the package's editor that opened the item; null where a text editor did.</summary>
        public object DocData { get; private set; }

        /// <summary>
        /// The editor that a loaded package registered for the item's extension (null if none), with
        /// the project's hierarchy and the item's id in it, as the shell hands them to the editor.
        /// </summary>
        internal Microsoft.VisualStudio.Shell.Interop.IVsEditorFactory Editor(out Microsoft.VisualStudio.Shell.Interop.IVsHierarchy hierarchy, out uint itemId)
        {
            Dte dte = (Dte)StandIn.Target(this.DTE);
            Guid guid;
            Microsoft.VisualStudio.Shell.Interop.IVsEditorFactory editor;
            hierarchy = null;
            itemId = 0;
            if (!dte.Shell.EditorExtensions.TryGetValue(Path.GetExtension(this.FullPath), out guid) || !dte.Shell.EditorFactories.TryGetValue(guid, out editor))
            {
                return null;
            }
            dte.VsSolution.GetProjectOfUniqueName(this.project.Proxy.UniqueName, out hierarchy);
            hierarchy.ParseCanonicalName(this.FullPath, out itemId);
            return editor;
        }

        public Window Open(string viewKind)
        {
            if (!this.IsFolder && this.Buffer == null)
            {
                this.Buffer = File.ReadAllText(this.FullPath);
                // As the shell opens a file: with the editor that a loaded package registered for its
                // extension, given the project's hierarchy and the item's id in it.
                Microsoft.VisualStudio.Shell.Interop.IVsHierarchy hierarchy;
                uint itemId;
                Microsoft.VisualStudio.Shell.Interop.IVsEditorFactory editor = this.Editor(out hierarchy, out itemId);
                if (editor != null)
                {
                    IntPtr view, data;
                    string caption;
                    Guid commandUI;
                    int flags;
                    int hr = editor.CreateEditorInstance(0, this.FullPath, string.Empty, hierarchy, itemId, IntPtr.Zero, out view, out data, out caption, out commandUI, out flags);
                    if (hr == 0)
                    {
                        // The modeling editor hands out no pointers: the view it made is the current one.
                        this.DocData = ((Microsoft.VisualStudio.Modeling.Shell.ModelingDocView)new Microsoft.VisualStudio.Modeling.Shell.MonitorSelectionService().CurrentDocumentView).DocData;
                    }
                    // As Visual Studio's, an item the editor failed to open fails the call.
                    Marshal.ThrowExceptionForHR(hr);
                }
            }
            FormsDesigner designer = viewKind == Constants.vsViewKindDesigner ? FormsDesigner.Of(this, true) : null;
            return designer != null ? designer.Window : StandIn.Of<Window>(new WindowStandIn(null) { Item = this });
        }

        public void Save(string fileName)
        {
            if (this.Buffer != null)
            {
                File.WriteAllText(string.IsNullOrEmpty(fileName) ? this.FullPath : fileName, this.Buffer);
            }
            this.project.Save("");
        }
        public void Remove() { this.owner.Remove(this); }

        /// <summary>
        /// Runs the item's custom tool as the project system does when the item is saved: the
        /// single-file generator that a loaded package registers under the tool's name, sited on
        /// the item, writes its output beside the item (the extension is the generator's), which
        /// the project lists as an item depending on this one; the generator's errors go to the
        /// Error List through the project system's progress.
        /// </summary>
        public void RunCustomTool()
        {
            Type type;
            if (!((Dte)StandIn.Target(this.DTE)).Shell.CodeGenerators.TryGetValue(this.CustomTool, out type))
            {
                return;
            }
            Microsoft.VisualStudio.Shell.Interop.IVsSingleFileGenerator generator = (Microsoft.VisualStudio.Shell.Interop.IVsSingleFileGenerator)Activator.CreateInstance(type);
            ((Microsoft.VisualStudio.OLE.Interop.IObjectWithSite)generator).SetSite(this.Proxy);
            string extension;
            generator.DefaultExtension(out extension);
            IntPtr[] output = new IntPtr[1];
            uint size;
            generator.Generate(this.FullPath, File.ReadAllText(this.FullPath), this.project.Get("RootNamespace") ?? this.project.Name, output, out size, StandIn.Of<Microsoft.VisualStudio.Shell.Interop.IVsGeneratorProgress>(this));
            byte[] bytes = new byte[size];
            Marshal.Copy(output[0], bytes, 0, (int)size);
            Marshal.FreeCoTaskMem(output[0]);
            string target = Path.ChangeExtension(this.FullPath, extension);
            File.WriteAllBytes(target, bytes);
            this.Children.AddPath(Path.GetFileName(target), target.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) || target.EndsWith(".vb", StringComparison.OrdinalIgnoreCase) ? "Compile" : "None", true);
        }

        /// <summary>An error of the item's custom tool, listed in the Error List at the item.</summary>
        public int GeneratorError(int fWarning, uint dwLevel, string bstrError, uint dwLine, uint dwColumn)
        {
            new Microsoft.VisualStudio.Shell.ErrorListProvider((IServiceProvider)this.Proxy).Tasks.Add(new Microsoft.VisualStudio.Shell.ErrorTask
            {
                ErrorCategory = fWarning != 0 ? Microsoft.VisualStudio.Shell.TaskErrorCategory.Warning : Microsoft.VisualStudio.Shell.TaskErrorCategory.Error,
                Text = bstrError,
                Document = this.FullPath,
                Line = (int)dwLine,
                Column = (int)dwColumn
            });
            return 0;
        }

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

    /// <summary>An item's open document: its text, read and edited between points of the buffer.</summary>
    public partial class DocumentStandIn
    {
        private readonly ProjectItemStandIn item;

        public DocumentStandIn(ProjectItemStandIn item) { this.item = item; }

        public string FullName { get { return this.item.FullPath; } }
        /// <summary>The document's folder, with its trailing separator.</summary>
        public string Path { get { return System.IO.Path.GetDirectoryName(this.item.FullPath) + System.IO.Path.DirectorySeparatorChar; } }
        public ProjectItem ProjectItem { get { return this.item.Proxy; } }
        public bool Saved { get { return !this.item.IsDirty; } }
        /// <summary>The automation object that the editor's document data gives for the kind; a text editor's document is a TextDocument.</summary>
        public object Object(string modelKind)
        {
            object automation = StandIn.Of<TextDocument>(this);
            Microsoft.VisualStudio.Shell.Interop.IVsExtensibleObject data = this.item.DocData as Microsoft.VisualStudio.Shell.Interop.IVsExtensibleObject;
            if (data != null)
            {
                data.GetAutomationObject(modelKind, out automation);
            }
            return automation;
        }
        public TextPoint StartPoint { get { return StandIn.Of<EditPoint>(new PointStandIn(this.item, 0), typeof(TextPoint)); } }
        public TextPoint EndPoint { get { return StandIn.Of<EditPoint>(new PointStandIn(this.item, this.item.Buffer.Length), typeof(TextPoint)); } }
    }

    public partial class PointStandIn
    {
        private readonly ProjectItemStandIn item;

        public PointStandIn(ProjectItemStandIn item, int offset)
        {
            this.item = item;
            this.Offset = offset;
        }

        public int Offset { get; private set; }
        public EditPoint CreateEditPoint() { return StandIn.Of<EditPoint>(new PointStandIn(this.item, this.Offset), typeof(TextPoint)); }

        public string GetText(object point)
        {
            int end = Math.Min(((PointStandIn)StandIn.Target(point)).Offset, this.item.Buffer.Length);
            return this.item.Buffer.Substring(Math.Min(this.Offset, end), Math.Abs(end - this.Offset));
        }

        public void ReplaceText(object point, string text, int flags)
        {
            int end = Math.Min(((PointStandIn)StandIn.Target(point)).Offset, this.item.Buffer.Length);
            this.item.Buffer = this.item.Buffer.Substring(0, Math.Min(this.Offset, end)) + text + this.item.Buffer.Substring(Math.Max(this.Offset, end));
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

        private PropertiesStandIn(Dictionary<string, object> values, Property[] kept)
        {
            this.properties = values.Select(v => StandIn.Of<Property>(new PropertyStandIn(v.Key, v.Value))).Concat(kept).ToList();
        }

        /// <summary>The values as properties, and those kept by their owner, whose values last from one reading to the next.</summary>
        public static Properties Of(Dictionary<string, object> values, params Property[] kept)
        {
            return StandIn.Of<Properties>(new PropertiesStandIn(values, kept));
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
        private readonly Action<object> changed;
        private object value;

        /// <summary>A property whose value, when set, <paramref name="changed"/> (if given) hands to its owner.</summary>
        public PropertyStandIn(string name, object value, Action<object> changed = null)
        {
            this.Name = name;
            this.value = value;
            this.changed = changed;
        }

        public string Name { get; }

        public object Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                if (this.changed != null)
                {
                    this.changed(value);
                }
            }
        }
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
                // As the project file's references, a framework assembly added by its name is found in the framework's folder.
                string framework = Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), name + ".dll");
                reference = StandIn.Of<Reference>(new ReferenceStandIn(this.project, name, File.Exists(path) ? path : File.Exists(framework) ? framework : null));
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
        /// <summary>The reference's entry in the project file; null until the project is saved after the reference was added.</summary>
        public XElement Element { get; set; }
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
    public class ConfigurationManagerStandIn
    {
        public ConfigurationManagerStandIn(Configuration active) { this.ActiveConfiguration = active; }

        public Configuration ActiveConfiguration { get; }
        public IEnumerator GetEnumerator() { return new[] { this.ActiveConfiguration }.GetEnumerator(); }
    }

    public class ConfigurationStandIn
    {
        public ConfigurationStandIn(Properties properties) { this.Properties = properties; }

        public string ConfigurationName { get { return "Debug"; } }
        public string PlatformName { get { return "Any CPU"; } }
        public Properties Properties { get; }
    }
}
