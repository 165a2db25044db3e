/*
 * Base for validators tied to one project; it adds the project, the config file path and a
 * config-check flag to Validator. Its check hides the base check: when the flag is set and the
 * file at ConfigFileFullName does not exist, it returns a warning instead of running the check
 * delegate, and otherwise it defers to Validator.check.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
    public abstract class ProjectValidator : Validator
    {
        private IProject project;
        private String configFileFullName;
        private bool isConfigCheck;
        
        public ProjectValidator(String name)
            : base(name)
        {
   
        }

        public ProjectValidator(String name, ILogger logger, CheckDel checkdel, FixDel fixdel)
            : base(name, logger, checkdel, fixdel)
        {
            project = null;
        }

        public ProjectValidator(String name, ILogger logger, CheckDel checkdel, FixDel fixdel, IProject project) : base(name, logger, checkdel, fixdel)
        {
            this.project = project;
        }

        public ProjectValidator(String name, ILogger logger, CheckDel checkdel, FixDel fixdel, IProject project, bool isConfigCheck)
            : base(name, logger, checkdel, fixdel)
        {
            this.project = project;
            this.isConfigCheck = isConfigCheck;
        }

        /// <summary>
        /// return configFileFullName
        /// </summary>
        public String ConfigFileFullName
        {
            get { return configFileFullName ; }
            set { this.configFileFullName = value; }

        }

        /// <summary>
        /// return project
        /// </summary>
        public IProject Project
        {
            get { return project; }
            set { this.project = value; }

        }
        /// <summary>
        /// return true for config check
        /// </summary>
        public bool IsConfigCheck
        {
            get { return isConfigCheck; }
            set { this.isConfigCheck = value; }

        }
       
        /// <summary>
        /// Call back to the check deleagate to do the check operation
        /// </summary>
        public new IList<LogMessage> check(object data)
        {
            // File.Exists returns false for a null or empty path, so ConfigFileFullName must be
            // set before check, or every config check ends here.
            if (IsConfigCheck && !File.Exists(this.configFileFullName))
            {
                LogMessage errorMsg = null;
                List<LogMessage> resultList = new List<LogMessage>();

                String ms = "Config file not present or 'ConfigFile' project property not set";
                // Description and the fix flag are overwritten on the validator itself, so later
                // reads of FixProvider report Manual even after the file appears.
                this.Description = ms;
                this.FixByOpenAccess = false;

                // In rich text mode the warning goes straight to the log and the returned list is
                // empty; in any other mode it comes back as a LogMessage, which needs project to
                // be non-null.
                if (Logger.LoggerMode == LogMode.RichTextBox)
                    Logger.logWarning(ms);
                else
                    errorMsg =  new LogMessage(Severity.WARNING, ms, project.Name, this as Validator);

                if (errorMsg != null)
                    resultList.Add(errorMsg);

                return resultList;
            }

            return base.check(data);
        }

    }
}
