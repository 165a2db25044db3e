// Stand-in for the services of Visual Studio that the add-in and the wizards ask for by GUID beside
// the shell's: the solution (SVsSolution: a project's hierarchy with its aggregate project types, its items and its site,
// the loaded projects' hierarchies, and the solution events, raised when the solution opens), the help viewer (SVsHelp), whose
// addresses are printed and kept, the running document table (RunningDocumentTable.cs), and the
// task list window's content.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;

namespace VisualStudioStandIn
{
    public partial class Dte
    {
        private VsSolutionStandIn vsSolution;
        private HelpStandIn help;

        public HelpStandIn Help { get { return this.help ?? (this.help = new HelpStandIn()); } }
        public VsSolutionStandIn VsSolution { get { return this.vsSolution ?? (this.vsSolution = new VsSolutionStandIn(this)); } }

        /// <summary>The solution, help, dynamic type and running document table services, asked for by the GUID of their service type.</summary>
        public object GetOwnService(Guid serviceGuid)
        {
            if (serviceGuid == typeof(SVsSolution).GUID)
            {
                return this.VsSolution.Proxy;
            }
            if (serviceGuid == typeof(Microsoft.VisualStudio.VSHelp.SVsHelp).GUID)
            {
                return StandIn.Of<Microsoft.VisualStudio.VSHelp.Help>(this.Help);
            }
            if (serviceGuid == typeof(Microsoft.VisualStudio.Shell.Design.DynamicTypeService).GUID)
            {
                return new DynamicTypeServiceStandIn();
            }
            if (serviceGuid == typeof(SVsRunningDocumentTable).GUID)
            {
                return StandIn.Of<IVsRunningDocumentTable>(new RunningDocumentTableStandIn());
            }
            return null;
        }
    }

    public class HelpStandIn
    {
        public List<string> Shown { get; } = new List<string>();

        public void DisplayTopicFromURL(string url)
        {
            this.Shown.Add(url);
            Console.WriteLine("help: " + url);
        }

        public void DisplayTopicFromF1Keyword(string keyword)
        {
            this.Shown.Add(keyword);
            Console.WriteLine("help keyword: " + keyword);
        }
    }

    /// <summary>The solution service: each project is a hierarchy, and the advised sinks hear when the solution opens.</summary>
    public class VsSolutionStandIn
    {
        private readonly Dte dte;
        private readonly Dictionary<uint, IVsSolutionEvents> sinks = new Dictionary<uint, IVsSolutionEvents>();

        public VsSolutionStandIn(Dte dte)
        {
            this.dte = dte;
            this.Proxy = StandIn.Of<IVsSolution>(this);
        }

        public IVsSolution Proxy { get; }

        public int GetProjectOfUniqueName(string uniqueName, out IVsHierarchy hierarchy)
        {
            Project project = this.dte.SolutionObject.ProjectList.FirstOrDefault(p => string.Equals(p.UniqueName, uniqueName, StringComparison.OrdinalIgnoreCase));
            hierarchy = project == null ? null : StandIn.Of<IVsHierarchy>(new HierarchyStandIn((ProjectStandIn)StandIn.Target(project)), typeof(IVsAggregatableProject));
            return project == null ? unchecked((int)0x80070057) : 0;
        }

        /// <summary>The loaded projects, each as the hierarchy GetProjectOfUniqueName gives.</summary>
        public int GetProjectEnum(uint flags, ref Guid onlyThisType, out IEnumHierarchies projects)
        {
            projects = StandIn.Of<IEnumHierarchies>(new HierarchiesStandIn(this.dte.SolutionObject.ProjectList.Select(p =>
            {
                IVsHierarchy hierarchy;
                this.GetProjectOfUniqueName(p.UniqueName, out hierarchy);
                return hierarchy;
            }).ToList()));
            return 0;
        }

        public int AdviseSolutionEvents(IVsSolutionEvents sink, out uint cookie)
        {
            cookie = (uint)this.sinks.Count + 1;
            this.sinks[cookie] = sink;
            return 0;
        }

        public int UnadviseSolutionEvents(uint cookie)
        {
            this.sinks.Remove(cookie);
            return 0;
        }

        internal void Opened()
        {
            foreach (IVsSolutionEvents sink in this.sinks.Values.ToList())
            {
                sink.OnAfterOpenSolution(null, 0);
            }
        }
    }

    /// <summary>An enumeration of hierarchies: Next fetches from where the last fetch stopped, S_FALSE when fewer remain.</summary>
    public class HierarchiesStandIn
    {
        private readonly List<IVsHierarchy> hierarchies;
        private int next;

        public HierarchiesStandIn(List<IVsHierarchy> hierarchies) { this.hierarchies = hierarchies; }

        public int Reset()
        {
            this.next = 0;
            return 0;
        }

        public int Next(uint count, IVsHierarchy[] fetched, out uint fetchedCount)
        {
            for (fetchedCount = 0; fetchedCount < count && this.next < this.hierarchies.Count; fetchedCount++)
            {
                fetched[fetchedCount] = this.hierarchies[this.next++];
            }
            return fetchedCount == count ? 0 : 1;
        }
    }

    public class HierarchyStandIn
    {
        private readonly ProjectStandIn project;

        public HierarchyStandIn(ProjectStandIn project) { this.project = project; }

        /// <summary>The project's type GUIDs as its file lists them, or the type the solution gives it.</summary>
        public int GetAggregateProjectTypeGuids(out string projectTypeGuids)
        {
            projectTypeGuids = this.project.Get("ProjectTypeGuids") ?? this.project.Kind;
            return 0;
        }

        /// <summary>An item's id: its place among the project's items, from 1.</summary>
        public int ParseCanonicalName(string name, out uint itemid)
        {
            List<ProjectItem> items = this.project.Items.All().ToList();
            itemid = (uint)(items.FindIndex(i => string.Equals(((ProjectItemStandIn)StandIn.Target(i)).FullPath, Path.GetFullPath(name), StringComparison.OrdinalIgnoreCase)) + 1);
            return itemid == 0 ? -2147467259 : 0;
        }

        /// <summary>The hierarchy's site: Visual Studio's services.</summary>
        public int GetSite(out Microsoft.VisualStudio.OLE.Interop.IServiceProvider site)
        {
            site = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)this.project.DTE;
            return 0;
        }

        /// <summary>The automation object of an item (VSHPROPID_ExtObject), or of the project for the root.</summary>
        public int GetProperty(uint itemid, int propid, out object value)
        {
            value = itemid == 0xFFFFFFFE ? (object)this.project.Proxy : this.project.Items.All().ElementAtOrDefault((int)itemid - 1);
            return propid == (int)__VSHPROPID.VSHPROPID_ExtObject && value != null ? 0 : -2147467259;
        }
    }

    /// <summary>The content of the task list window: the items the code adds.</summary>
    public class TaskListStandIn
    {
        private readonly List<TaskItem> items = new List<TaskItem>();

        public TaskItems TaskItems { get { return StandIn.Of<TaskItems>(this); } }
        public int Count { get { return this.items.Count; } }

        public IEnumerator GetEnumerator() { return this.items.ToList().GetEnumerator(); }

        public TaskItem Add(string category, string subCategory, string description, vsTaskPriority priority, object icon, bool checkable, string file, int line, bool canUserDelete, bool flushItem)
        {
            TaskItem item = null;
            item = StandIn.Of<TaskItem>(new TaskItemStandIn(description, file, line, () => this.items.Remove(item)));
            this.items.Add(item);
            return item;
        }
    }

    public class TaskItemStandIn
    {
        private readonly Action remove;

        public TaskItemStandIn(string description, string fileName, int line, Action remove)
        {
            this.Description = description;
            this.FileName = fileName;
            this.Line = line;
            this.remove = remove;
        }

        public string Description { get; }
        public string FileName { get; }
        public int Line { get; }
        public void Delete() { this.remove(); }
    }
}
