/*
 * Coordinates checking and fixing of project settings. `SettingsControllerBase` holds a project
 * controller, a log viewer and a check-settings form, and forwards `check`, `fix` and validator
 * generation to the controller. All controllers share one static `SettingsData` holding the
 * logger, execution mode and target project list. `initialize` must run before `showGUI` and
 * `getProjectTargetItemList`, because it sets the logger and fills the target list. `TargetItem`
 * pairs a project with its validator types and per-validator log messages. `ValidatorTreeNode`
 * shows disabled nodes in grey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;
using System.Drawing;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
    public abstract class SettingsControllerBase
    {
        public ProjectControllerBase projectController;
        public LogViewer logViewer;
        public CheckSettingForm checkSettingForm;
        ArrayList validatorList;

        /// <summary>
        /// Execute the validation or fix operation
        /// </summary>
        public abstract void execute();

        /// <summary>
        /// Show the Text logger Window
        /// </summary>
        public abstract void showTextLogger();

        /// <summary>
        /// Static, so every controller instance shares it, and a later `initialize` replaces the
        /// logger, mode and targets for all of them.
        /// </summary>
        private static SettingsData settingsData = new SettingsData();
        public static ILogger Logger
        {
            get
            {
                // Falls back lazily to the static default logger, so every controller without its
                // own logger writes to the same instance.
                if (settingsData.Logger == null)
                {
                    settingsData.Logger = SettingsData.defaultLogger;
                }
                return settingsData.Logger;
            }
            set
            {
                settingsData.Logger = value;
            }
        }

        public SettingsControllerBase(ProjectControllerBase projectController)
        {
            this.projectController = projectController;
            this.logViewer = new LogViewer();
            this.checkSettingForm = new CheckSettingForm(this, projectController.VSHelp);
        }

        public ProjectControllerBase ProjectController
        {
            get { return projectController; }
        }

        /// <summary>
        /// initialize
        /// </summary>
        public void initialize(LogMode loggerMode, ExecutionMode execMode)
        {
            // Reading `Logger` here also installs the default logger when none is set. `showGUI`
            // depends on this, since it reads the field directly.
            Logger.LoggerMode = loggerMode;
            settingsData.ExecuteMode = execMode;
            if (loggerMode == LogMode.GuiMode)
            {
                // In GUI mode, output is redirected to the viewer's rich text box at every level.
                // Both logger and viewer are cleared so text from an earlier run does not remain.
                Logger = new RichTextLogger(logViewer.RichTextBoxLog, LogLevel.All);
                Logger.clearLog();
                logViewer.clearLog();
            }

            // The target list is rebuilt from the controller's enabled projects on every call.
            initTargetList();

        }


        /// <summary>
        /// Show GUI or text
        /// </summary>
        public void showGUI()
        {
            // Needs `initialize` to have run first; otherwise `settingsData.Logger` may still be
            // null here.
            if (settingsData.Logger.LoggerMode == LogMode.GuiMode)
            {
                checkSettingForm.initialize();
                checkSettingForm.ShowDialog();
            }
            else
            {
                showTextLogger();
            }
        }


        /// <summary>
        /// call check()
        /// </summary>
        public bool check()
        {
            return projectController.check();
        }

        /// <summary>
        /// call fix()
        /// </summary>
        public bool fix()
        {
            return projectController.fix();
        }


        /// <summary>
        /// generate validators
        /// </summary>
        public void generateValidators()
        {
            projectController.generateValidators();
        }

        /// <summary>
        /// get target from projectController 
        /// </summary>
        public IList<TargetItem> getProjectTargetItemList()
        {
            // Items are built only while the controller's list is empty. Once filled, that list is
            // returned as-is even if `TargetsList` changes later. `TargetsList` must already be
            // set by `initialize`, or the loop would iterate a null list.
            if (projectController.TargetItemList.Count == 0)
            {
                List<TargetItem> items = new List<TargetItem>();
                foreach (IProject p in SettingsControllerBase.settingsData.TargetsList)
                {
                    TargetItem item = projectController.setTargetItem(p);
                    items.Add(item);
                }
                projectController.TargetItemList = items;
            }
            return projectController.TargetItemList;
        }

        /// <summary>
        /// Initialize the target list from the enabled projects
        /// </summary>
        private void initTargetList()
        {
            settingsData.TargetsList = new ArrayList();
            settingsData.TargetsList.AddRange(projectController.getEnableProjects());
        }

        /// <summary>
        /// Initialize all validations
        /// </summary>
        public void registerValidatorList()
        {
            // Outside GUI mode the controller's target list is left untouched.
            if (SettingsControllerBase.Logger.LoggerMode == LogMode.GuiMode)
                projectController.TargetItemList = projectController.initializeValidations();
        }

        public ArrayList ValidatorList
        {
            get
            {
                // Built once per controller, with one new instance per entry in
                // `ValidatorTypeList` (six types). A type not deriving from `Validator` would be
                // added as null because of the `as` cast.
                if (validatorList == null)
                {
                    validatorList = new ArrayList();
                    foreach (Type type in SettingsData.ValidatorTypeList)
                    {
                        validatorList.Add(Activator.CreateInstance(type) as Validator);
                    }
                }

                return validatorList;
            }
        }
    }

    public class SettingsData
    {
        public static ILogger defaultLogger = new RichTextLogger();
        private ILogger logger;
        private ExecutionMode executeMode;
        private ArrayList targets;

       
        public ILogger Logger
        {
            get { return logger; }
            set { logger = value; }
        }

        public ExecutionMode ExecuteMode
        {
            get { return executeMode; }
            set { executeMode = value; }
        }

        public const string AutomatedFix = "Telerik.OpenAccess";
        public const string ManualFix = "Manual";

        /// <summary>
        /// A new array is created on every read, so callers can't alter the list other readers see.
        /// </summary>
        public static Type[] ValidatorTypeList
        {
            get
            {
                Type[] validatorTypeList = {
                                            typeof(ProjectReferenceValidator),
                                            typeof(ProjectEmbeddedResourceValidator),
                                            typeof(ProjectMetadataValidator),
                                            typeof(ProjectPropertiesValidator),
                                            typeof(ProjectConfigConnectionValidator),
                                            typeof(UpgradeProjectValidator) };

                return validatorTypeList;
            }
        }

        public ArrayList TargetsList
        {
            get { return targets; }
            set { targets = value; }
        }

    }

    public class TargetItem
    {
        IProject project;
        ArrayList validatorTypeList;
        List<Type> supportedValidatorTypes;
        /// <summary>
        /// `SortedList` with the default comparer needs `Validator` keys to be comparable, or
        /// adding a key throws. Its key order also fixes the message order in `getMessages`.
        /// </summary>
        SortedList<Validator, IList<LogMessage>> validatorWithLogMessageMap = new SortedList<Validator, IList<LogMessage>>();
        bool check;

        public TargetItem() { }
        /// <summary>
        /// Throws `NullReferenceException` when the parameterless constructor was used and
        /// `Project` was never set.
        /// </summary>
        public string Name { get { return this.project.Name; } }

        public TargetItem(IProject project, ArrayList validatorTypeList)
        {
            this.project = project;
            this.validatorTypeList = validatorTypeList;
        }

        public ArrayList ValidatorTypeList
        {
            get { return validatorTypeList; }
            set { validatorTypeList = value; }
        }

        public List<Type> SupportedValidatorTypes
        {
            get { return supportedValidatorTypes; }
            set { supportedValidatorTypes = value; }
        }

        public IProject Project
        {
            get { return project; }
            set { project = value; }
        }

        /// <summary>Is exposed read-only so all modification should be done by Validators themselves</summary>
        public IDictionary<Validator, IList<LogMessage>> ValidatorWithLogMessageMap
        {
            get { return validatorWithLogMessageMap; }
        }

        public bool Checked
        {
            get { return check; }
            set { check = value; }
        }

        public IList<Validator> ValidatorList
        {
            // Returns a copy of the keys, so changing the returned list does not affect the map.
            get { return new List<Validator>(validatorWithLogMessageMap.Keys); }
        }

        /// <summary>
        /// Ignores types already present and types the controller reports as incompatible with this
        /// project. `validatorTypeList` must be non-null, which the parameterless constructor does
        /// not ensure.
        /// </summary>
        public void Add(Type validatorType)
        {
            if (!validatorTypeList.Contains(validatorType) && ProjectControllerBase.isValidatorCompatibleWithProject(project, validatorType))
            {
                validatorTypeList.Add(validatorType);
            }
        }

        public void Remove(Type validatorType)
        {
            if (validatorTypeList.Contains(validatorType))
                validatorTypeList.Remove(validatorType);
        }


        public ArrayList getMessages()
        {
            // Flattens every validator's messages into one new list; the stored lists are not
            // modified.
            ArrayList messageList = new ArrayList();
            foreach (Validator validator in validatorWithLogMessageMap.Keys)
            {
                // Messages come out in the map's key order.
                foreach (LogMessage message in validatorWithLogMessageMap[validator])
                    messageList.Add(message);
            }
            return messageList;
        }
    }

    class ValidatorTreeNode : TreeNode
    {
        bool enabled;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (enabled)
                    ForeColor = System.Drawing.Color.Black;
                else
                    ForeColor = System.Drawing.Color.Gray;
            }

        }
        /// <summary>
        /// New nodes start disabled and grey, matching what the `Enabled` setter does for false,
        /// but the field is set directly.
        /// </summary>
        public ValidatorTreeNode()
        {
            enabled = false;
            ForeColor = System.Drawing.Color.Gray;
        }
    }
}
