/*
 * Validator that upgrades a project's assembly references through a ReferenceUpgradeManager built
 * from the DTE project and turns the manager's log into LogMessages. GetAnalyzeMessages and
 * GetUpgradeMessages run the same conversion, one keeping ANALYZE entries and the other UPGRADE
 * entries, so each reads whatever the logger service has collected so far. Its constructors pass
 * no IProject and no config flag, so Project starts null and the config-file test is skipped.
 */
using System;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;
using System.Collections.Generic;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Design.CheckSettings.References;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;
using Telerik.OpenAccess.Tools;
using Telerik.OpenAccess.Tools.Services.Logging;
using Telerik.OpenAccess.Tools.MappingMigration;
using Project = EnvDTE.Project;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
    public class UpgradeProjectValidator : ProjectValidator
    {
        private ReferenceUpgradeManager manager;

        /// <summary>
        /// The message methods need a manager, so only instances made with this constructor can use
        /// them.
        /// </summary>
        public UpgradeProjectValidator(ILogger logger, CheckDel checkdel, FixDel fixdel, Project envProject) : base("Update assembly references", logger, checkdel, fixdel)
        {
            FixByOpenAccess = true;
            Description = "This validator checks whether the assembly references in the project, its configuration files and web pages are valid.";
            this.manager = new ReferenceUpgradeManager(envProject);
        }

        public UpgradeProjectValidator()
            : base("Update assembly references")
        {

        }

        public ReferenceUpgradeManager Manager
        {
            get { return this.manager; }
        }
        

        public List<LogMessage> GetAnalyzeMessages()
        {
            List<LogMessage> result = new List<LogMessage>();
            List<String> logItemNames = new List<string>();
            // Looks the logger service up by its interface and casts it to the concrete type; a
            // service of another type makes the cast throw, while a missing one gives null and an
            // empty result.
            UpgradeToolLoggerService service = (UpgradeToolLoggerService)this.manager.Context.GetService(typeof(global::Telerik.OpenAccess.Tools.Interfaces.ILoggerService));
            if (service != null)
            {
                foreach(LogItem item in service.GetLogItems)
                {
                    if(item.ActionType == ActionType.ANALYZE)
                    {
                        // Built with the parameterless constructor, so FixProvider on these
                        // messages is null rather than taken from the validator.
                        LogMessage msg = new LogMessage();
            
                        // Event types outside the listed cases leave Severity at the enum default.
                        switch(item.EventType)
                        {
                            case EventType.Information:
                                msg.Severity = Severity.INFO;
                                break;
                            case EventType.Warning:
                                msg.Severity = Severity.WARNING;
                                break;
                            case EventType.Error:
                            case EventType.Failure:
                                msg.Severity = Severity.ERROR;
                                break;

                        }
                        msg.Description = item.Message;
                        msg.MessageName = item.ItemName;
                        msg.TargetName = item.SourceItem;
                        msg.Validator = this;

                        // Keeps the first entry with message text for each item name. For example,
                        // two ANALYZE items named A with texts "" and then "x" yield one message
                        // with "x", because an empty text is not recorded as seen.
                        if(!logItemNames.Contains(msg.MessageName) && !String.IsNullOrEmpty(msg.Description))
                        {
                            result.Add(msg);
                            logItemNames.Add(msg.MessageName);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same as GetAnalyzeMessages but for UPGRADE entries; the seen-name list is local, so a
        /// name can appear once in each method's result.
        /// </summary>
        public List<LogMessage> GetUpgradeMessages()
        {
            List<LogMessage> result = new List<LogMessage>();
            List<String> logItemNames = new List<string>();
            UpgradeToolLoggerService service = (UpgradeToolLoggerService)this.manager.Context.GetService(typeof(global::Telerik.OpenAccess.Tools.Interfaces.ILoggerService));
            if (service != null)
            {
                foreach (LogItem item in service.GetLogItems)
                {
                    if (item.ActionType == ActionType.UPGRADE)
                    {
                        LogMessage msg = new LogMessage();

                        switch (item.EventType)
                        {
                            case EventType.Information:
                                msg.Severity = Severity.INFO;
                                break;
                            case EventType.Warning:
                                msg.Severity = Severity.WARNING;
                                break;
                            case EventType.Error:
                            case EventType.Failure:
                                msg.Severity = Severity.ERROR;
                                break;

                        }
                        msg.Description = item.Message;
                        msg.MessageName = item.ItemName;
                        msg.TargetName = item.SourceItem;
                        msg.Validator = this;

                        if (!logItemNames.Contains(msg.MessageName) && !String.IsNullOrEmpty(msg.Description))
                        {
                            result.Add(msg);
                            logItemNames.Add(msg.MessageName);
                        }
                    }
                }
            }
            return result;
        }
    }
}
