// Stands in for the data-access runtime's reference upgrade tool (Telerik.OpenAccess.Tools
// ReferenceUpgradeManager, with its logger service): it finds the references of a project's file
// to the runtime's assemblies that name another version than the installed runtime, rewrites them
// to the installed version, and logs what it found and did.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using EnvDTE;
using Telerik.OpenAccess.Tools.Services.Logging;
using Telerik.OpenAccess.Tools.Utilities;

namespace Telerik.OpenAccess.Tools
{
    public class ReferenceUpgradeManager
    {
        private static readonly Regex RuntimeReference = new Regex("(<Reference Include=\"Telerik\\.OpenAccess[^\",]*, Version=)([0-9.]+)");
        private readonly List<Project> projects = new List<Project>();
        private readonly UpgradeToolLoggerService logger = new UpgradeToolLoggerService();

        public ReferenceUpgradeManager(Project project)
        {
            this.projects.Add(project);
            this.Context = new ServiceContainer();
            this.Context.AddService(typeof(Interfaces.ILoggerService), this.logger);
            this.IsForUpgrade = this.Analyze();
        }

        public ReferenceUpgradeManager(Solution solution)
            : this(solution.Projects.Cast<Project>().FirstOrDefault())
        {
        }

        public ServiceContainer Context { get; private set; }

        public bool IsForUpgrade { get; private set; }

        public string ProjectName
        {
            get { return this.projects[0] == null ? null : this.projects[0].Name; }
        }

        private static string InstalledVersion
        {
            get { return typeof(Database).Assembly.GetName().Version.ToString(); }
        }

        public static VisualStudioProjectSystem GetApplicationType(IServiceProvider serviceProvider, Project project)
        {
            if (project.Kind == "{E24C65DC-7377-472B-9ABA-BC803B73C61A}")
            {
                return VisualStudioProjectSystem.WebSite;
            }
            return File.Exists(project.FullName) && File.ReadAllText(project.FullName).IndexOf("{349C5851-65DF-11DA-9384-00065B846F21}", StringComparison.OrdinalIgnoreCase) >= 0
                ? VisualStudioProjectSystem.WebApplication
                : VisualStudioProjectSystem.Other;
        }

        /// <summary>Rewrites the outdated references; false when a project file could not be written.</summary>
        public bool UpgradeProject()
        {
            try
            {
                foreach (Project project in this.projects.Where(p => p != null && File.Exists(p.FullName)))
                {
                    string text = File.ReadAllText(project.FullName);
                    string upgraded = RuntimeReference.Replace(text, m => m.Groups[1].Value + InstalledVersion);
                    if (upgraded != text)
                    {
                        File.WriteAllText(project.FullName, upgraded);
                        this.logger.Add(ActionType.UPGRADE, EventType.Information, project.Name, "References", "The references were updated to version " + InstalledVersion + ".");
                    }
                }
                this.IsForUpgrade = this.Analyze();
                return true;
            }
            catch (IOException e)
            {
                this.logger.Add(ActionType.UPGRADE, EventType.Error, this.ProjectName, "References", e.Message);
                return false;
            }
        }

        public void ShowLog()
        {
            foreach (LogItem item in this.logger.GetLogItems)
            {
                Console.WriteLine(item.EventType + " " + item.SourceItem + ": " + item.Message);
            }
        }

        private bool Analyze()
        {
            bool outdated = false;
            foreach (Project project in this.projects.Where(p => p != null && File.Exists(p.FullName)))
            {
                foreach (Match match in RuntimeReference.Matches(File.ReadAllText(project.FullName)))
                {
                    if (match.Groups[2].Value != InstalledVersion)
                    {
                        outdated = true;
                        this.logger.Add(ActionType.ANALYZE, EventType.Warning, project.Name, "References", match.Value.Substring("<Reference Include=\"".Length) + " is not the installed version " + InstalledVersion + ".");
                    }
                }
            }
            return outdated;
        }
    }
}

namespace Telerik.OpenAccess.Tools.Utilities
{
    public enum VisualStudioProjectSystem
    {
        Other,
        WebApplication,
        WebSite,
    }
}

namespace Telerik.OpenAccess.Tools.Services.Logging
{
    public class LogItem
    {
        public ActionType ActionType { get; set; }

        public EventType EventType { get; set; }

        public string SourceItem { get; set; }

        public string ItemName { get; set; }

        public string Message { get; set; }
    }

    /// <summary>The upgrade tool's log: the items of its analysis and its upgrade, in order.</summary>
    public class UpgradeToolLoggerService : Interfaces.ILoggerService
    {
        private readonly List<LogItem> items = new List<LogItem>();

        public IEnumerable<LogItem> GetLogItems
        {
            get { return this.items; }
        }

        internal void Add(ActionType actionType, EventType eventType, string sourceItem, string itemName, string message)
        {
            this.items.Add(new LogItem { ActionType = actionType, EventType = eventType, SourceItem = sourceItem, ItemName = itemName, Message = message });
        }
    }
}
