/*
 * Collects the projects of the open solution, records the validators that apply to each enabled
 * one, and runs check and fix passes over them, logging per project when the logger writes to the
 * console. Each target item stores only validator types; check rebuilds fresh validators from
 * those types by reflection, wires their delegates through a type switch with an overridable hook
 * for other types, and fills each validator's message list. fix then works on the validators left
 * by the last check, so check must run first. Both passes return false while problems not left for
 * manual fixing remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.CheckSettings.MetadataHandler;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.UserControls;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Design.Helper;

namespace Telerik.OpenAccess.Sdk.Addin.CheckSettings
{
    internal class ProjectControllerBase : Sdk.Design.CheckSettings.ProjectControllerBase
    {
        #region Fields (4)

        /// <summary>
        /// Taken from the running add-in when the controller is created.
        /// </summary>
        private VASolution solution = OpenAccessAddin80.TheAddin.Solution ;
        IHelp vsHelp = Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80.Help;

        /// <summary>
        /// Holds the add-in's project objects, enabled or not; initializeValidations,
        /// getEnableProjects and the Projects property all read it.
        /// </summary>
        private ArrayList projects = null;

        /// <summary>
        /// Target items keyed by name and kept sorted, so both passes visit items in name order.
        /// </summary>
        private SortedList<string, TargetItem> targetItemList;

        #endregion Fields

        #region Constructors (1)

        public ProjectControllerBase()
            : base()
        {
            targetItemList = new SortedList<string, TargetItem>();
            // A snapshot of the solution's projects at construction; later changes to the solution
            // are not seen unless Projects is set.
            projects = new ArrayList(solution.GetProjects() as ICollection);

        }
        #endregion Constructors

        #region Properties

        public SortedList<string, TargetItem> ValidationsToPerform
        {
            get
            {
                return targetItemList;
            }
            set
            {
                targetItemList = value;
            }
        }
        public override IHelp VSHelp
        {
            get
            {
                return vsHelp;
            }
        }

        public override IList<TargetItem> TargetItemList
        {
            // Values come back in key order, not in the order the items were assigned.
            get { return targetItemList.Values; }
            set
            {
                // Duplicate names get "1" appended until the key is free: three items named "A"
                // are stored as "A", "A1" and "A11", so none is lost.
                targetItemList = new SortedList<string, TargetItem>(value.Count);
                foreach (TargetItem item in value)
                {
                    if (!targetItemList.ContainsKey(item.Name))
                    {
                        targetItemList.Add(item.Name, item);
                    }
                    else
                    {
                        string name = item.Name + "1";
                        while (true)
                        {
                            if (!targetItemList.ContainsKey(name))
                            {
                                targetItemList.Add(name, item);
                                break;
                            }
                            else
                            {
                                name = name + "1";
                            }
                        }
                    }
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds a fresh list of items and returns it without storing it in the field; the local
        /// list hides the field of the same name. A disabled project only logs an empty group, and
        /// one with no DTE project logs nothing.
        /// </summary>
        public override IList<TargetItem> initializeValidations()
        {
            ProjectValidator val = null;
            List<TargetItem> targetItemList = new List<TargetItem>();
            ILogger logger = SettingsControllerBase.Logger;

            foreach (VAProject p in projects)
            {
                ArrayList list = new ArrayList();
                string backupConfigFile = "";
                // Only enabled projects get a target item; each gets the same three validator
                // types and is checked by default.
                if (p.IsEnabled())
                {
                    // The extender property holds a path relative to the project folder; an empty
                    // value leaves the path empty.
                    backupConfigFile = p.GetProjectExtenderProperty("ConfigFile");
                    if (backupConfigFile.Length > 0)
                    {
                        backupConfigFile = p.GetProjectDir() + backupConfigFile;
                    }
                    // These instances only record their types; check builds new ones through
                    // generateValidator, which supplies its own delegates, so the
                    // embedded-resource validator does get a fix delegate there.
                    val = new ProjectEmbeddedResourceValidator(logger, new Sdk.Design.CheckSettings.Validator.CheckDel(AddinValidator.ProjectEmbeddedResourceCheck), null, p);
                    val.ConfigFileFullName = backupConfigFile;
                    val.IsConfigCheck = true; //we have to point it to the real config file
                    list.Add(val);


                    val = new ProjectReferenceValidator(logger, new Sdk.Design.CheckSettings.Validator.CheckDel(AddinValidator.ProjectReferenceCheck), new Sdk.Design.CheckSettings.Validator.FixDel(AddinValidator.ProjectReferenceFix), p);
                    val.ConfigFileFullName = backupConfigFile;
                    list.Add(val);

                    // This validator takes the DTE project rather than the add-in project,
                    // matching generateValidator.
                    val = new UpgradeProjectValidator(logger, new Sdk.Design.CheckSettings.Validator.CheckDel(AddinValidator.UpgradeProjectCheck), new Sdk.Design.CheckSettings.Validator.FixDel(AddinValidator.UpgradeProjectFix), p.DteProject);
                    val.ConfigFileFullName = backupConfigFile;
                    val.IsConfigCheck = false; //technically we could validate the archived config file, but it does not make sense, because it is outdated anyways
                    list.Add(val);
 
                    // The item keeps the validators' types, from which each check builds them anew.
                    List<Type> types = new List<Type>();
                    foreach (Validator validator in list)
                        types.Add(validator.GetType());
                    // The same type list backs both the item's validator types and its supported
                    // types.
                    TargetItem item = new TargetItem(p, new ArrayList(types));
                    item.SupportedValidatorTypes = types;
                    item.Checked = true;
                    targetItemList.Add(item);
                }
                else
                {
                    if (p.DteProject != null)
                    {
                        logger.beginGroup(p.DteProject.Name, "Project Not Enabled:");
                        logger.endGroup(p.DteProject.Name);
                    }
                }

            }

            return targetItemList;

        }

        /// <summary>
        /// Discards every item's validators and their messages and builds one new validator per
        /// stored type, each with an empty message list, so statuses from earlier passes are lost.
        /// Unchecked items get validators too.
        /// </summary>
        public override void generateValidators()
        {
            foreach (TargetItem ti in targetItemList.Values)
            {
                IDictionary<Validator, IList<LogMessage>> map = ti.ValidatorWithLogMessageMap;
                map.Clear();
                foreach (Type type in ti.ValidatorTypeList)
                {
                    map.Add(generateValidator(type, ti.Project), new List<LogMessage>());
                }
            }
            
        }

        public void orderValidators(IList orderList)
        {
        }

        /// <summary>
        /// Skips unchecked items. A validator that ends Invalid makes the result false unless its
        /// fix provider is "Manual", so manual-only problems still leave the check passing.
        /// </summary>
        public override bool check()
        {
            bool returnValue = true;
            try
            {
                ILogger logger = SettingsControllerBase.Logger;
                generateValidators();
                foreach (TargetItem item in targetItemList.Values)
                {
                    VAProject p = (VAProject)item.Project;
                    if (item.Checked)
                    {
                        // Group and check brackets are written only in console mode; other modes
                        // skip them.
                        if (logger.LoggerMode == LogMode.Console)
                        {
                            logger.beginGroup(p.DteProject.Name);
                        }
                        IDictionary<Validator, IList<LogMessage>> map = item.ValidatorWithLogMessageMap;
                        foreach (ProjectValidator validator in map.Keys)
                        {
                                if (logger.LoggerMode == LogMode.Console)
                                {
                                    logger.beginCheck(validator);
                                }
                                List<LogMessage> list = map[validator] as List<LogMessage>;
                                list.Clear();
                                // The check result replaces the validator's earlier messages
                                // rather than adding to them.
                                list.AddRange(validator.check(null));

                                if (logger.LoggerMode == LogMode.Console)
                                {
                                    logger.endCheck(validator);
                                }
                                if (validator.CheckStatus == CheckStatus.Invalid)
                                {
                                    // Manual fixes are not counted as failures, since the fix pass
                                    // does not attempt them.
                                    if (validator.FixProvider != "Manual")
                                    {
                                        returnValue = false;
                                    }
                                }
                        }
                        if (logger.LoggerMode == LogMode.Console)
                        {
                            logger.endGroup(p.DteProject.Name);
                        }
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Uses the validators and statuses from the last check without regenerating them. Only
        /// Invalid validators not left for manual fixing are touched; those not selected for fix
        /// are skipped but still make the result false, as does a validator still Invalid after its
        /// fix.
        /// </summary>
        public override bool fix()
        {
            bool returnValue = true;
            bool report = true;
            try
            {
                ILogger logger = SettingsControllerBase.Logger;
                foreach (TargetItem item in targetItemList.Values)
                {
                    VAProject p = (VAProject)item.Project;
                    if (logger.LoggerMode == LogMode.Console)
                    {
                        logger.beginGroup(p.DteProject.Name);
                    }
                    IDictionary<Validator, IList<LogMessage>> map = item.ValidatorWithLogMessageMap;
                    foreach (ProjectValidator validator in map.Keys)
                    {
                            if (validator.CheckStatus == CheckStatus.Invalid && validator.FixProvider != "Manual")
                            {
                                if (logger.LoggerMode == LogMode.Console)
                                {
                                    logger.beginCheck(validator);
                                }
                                // Do not report on the settings with error severity when exists error with fix
                                // only report the error setting after fix or without fix
                                if (validator.SelectedForFix)
                                {
                                    List<LogMessage> list = map[validator] as List<LogMessage>;
                                    list.Clear();
                                    list.AddRange(validator.fix(logger));
                                    if (validator.CheckStatus == CheckStatus.Invalid)
                                    {
                                        returnValue = false;
                                    }
                                }
                                else
                                {
                                    returnValue = false;
                                }
                                if (logger.LoggerMode == LogMode.Console)
                                {
                                    logger.endCheck(validator);
                                }
                                // Once any validator needing a fix has been met, the "Settings are
                                // valid" line is no longer logged.
                                report = false;
                            }
                    }
                    if (logger.LoggerMode == LogMode.Console)
                    {
                        if (report)
                        {
                            logger.logInfo("Settings are valid");
                        }
                        logger.endGroup(p.DteProject.Name);
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Counts Invalid validators across all items, including manual-fix ones and those of
        /// unchecked items, so it can be nonzero while check returned true.
        /// </summary>
        public int getInvalidCount()
        {
            int count = 0;

            foreach (TargetItem ti in targetItemList.Values)
            {
                IDictionary<Validator, IList<LogMessage>> map = ti.ValidatorWithLogMessageMap;
                foreach (ProjectValidator validator in map.Keys)
                {
                        if (validator.CheckStatus == CheckStatus.Invalid)
                        {
                            count++;
                        }
                }
            }

            return count;
        }

        public bool conflictsExist()
        {
            return getInvalidCount() > 0 ? true : false;
        }

        public ArrayList Projects
        {
            get
            {
                return projects;
            }
            set
            {
                projects = value;
            }
        }

        /// <summary>
        /// Gets the Addin.Project objects in the current VS solution, regardless if they are enabled or not.
        /// </summary>
        /// <returns></returns>
        public override ArrayList getEnableProjects()
        {
            // A new list, so callers changing it do not alter the controller's projects.
            ArrayList ap = new ArrayList();
            foreach (VAProject p in projects)
            {
                ap.Add(p);
            }
            return ap;
        }

        /// <summary>
        /// The argument array follows the validator constructors' order: logger, check delegate,
        /// fix delegate, project. For a type that getDelegates does not recognise and the hook
        /// leaves alone, both delegates are null.
        /// </summary>
        public Validator generateValidator(Type vtype, Sdk.Design.VisualStudio.IProject project)
        {
            object checkDel = null;
            object fixDel = null;
            object[] param = new object[4];
            param[0] = SettingsControllerBase.Logger;
            getDelegates(vtype, ref checkDel, ref fixDel);          
            param[1] = checkDel;
            param[2] = fixDel;
            if (vtype != typeof(UpgradeProjectValidator))
            {
                param[3] = project;
            }
            else
            {
                // The upgrade validator is constructed with the DTE project instead, as in
                // initializeValidations.
                param[3] = ((VAProject)project).DteProject;
            }
            ProjectValidator val = (ProjectValidator) Activator.CreateInstance(vtype, param);
            // Only config-check validators get the config path, built the same way as in
            // initializeValidations.
            if (val.IsConfigCheck == true)
            {
                string backupConfigFile = ((VAProject)project).GetProjectExtenderProperty("ConfigFile");
                if (backupConfigFile.Length > 0)
                {
                    backupConfigFile = ((VAProject)project).GetProjectDir() + backupConfigFile;
                }
                val.ConfigFileFullName = backupConfigFile;
            }
            return val;
        }

        /// <summary>
        /// The connection validator gets no fix delegate; types not listed here go to the
        /// overridable hook.
        /// </summary>
        private void getDelegates(Type validatorType, ref object checkDel, ref object fixDel)
        {
            if (validatorType == typeof(OAReferenceValidator))
            {
                checkDel = new Sdk.Design.CheckSettings.Validator.CheckDel(AddinValidator.OADLLReferenceCheck);
                fixDel = new Sdk.Design.CheckSettings.Validator.FixDel(AddinValidator.OADLLReferenceFix);
            }
            else if (validatorType == typeof(ProjectReferenceValidator))
            {
                checkDel = new Sdk.Design.CheckSettings.Validator.CheckDel(AddinValidator.ProjectReferenceCheck);
                fixDel = new Sdk.Design.CheckSettings.Validator.FixDel(AddinValidator.ProjectReferenceFix);
            }
            else if (validatorType == typeof(ProjectEmbeddedResourceValidator))
            {
                checkDel = new Sdk.Design.CheckSettings.Validator.CheckDel(AddinValidator.ProjectEmbeddedResourceCheck);
                fixDel = new Sdk.Design.CheckSettings.Validator.FixDel(AddinValidator.ProjectEmbeddedResourceFix);
            }
            else if (validatorType == typeof(ProjectPropertiesValidator))
            {
                checkDel = new Sdk.Design.CheckSettings.Validator.CheckDel(AddinValidator.ProjectPropertiesCheck);
                fixDel = new Sdk.Design.CheckSettings.Validator.FixDel(AddinValidator.ProjectPropertiesFix);
            }
            else if (validatorType == typeof(ProjectConfigConnectionValidator))
            {
                checkDel = new Sdk.Design.CheckSettings.Validator.CheckDel(AddinValidator.ProjectConfigConnectionCheck);
                fixDel = null;
            }
            else if (validatorType == typeof(UpgradeProjectValidator))
            {
                checkDel = new Sdk.Design.CheckSettings.Validator.CheckDel(AddinValidator.UpgradeProjectCheck);
                fixDel = new Sdk.Design.CheckSettings.Validator.FixDel(AddinValidator.UpgradeProjectFix);
            }
            else
            {
                getProductSpecificDelegates(validatorType, ref checkDel, ref fixDel);
            }
        }

        /// <summary>
        /// Sets nothing, leaving both delegates null; ProjectController overrides it to supply the
        /// metadata validator's delegates.
        /// </summary>
        public virtual void getProductSpecificDelegates(Type validatorType, ref object checkDel, ref object fixDel)
        {
        }

        #endregion Methods
    }
}
