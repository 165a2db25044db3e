/*
 * Base for controllers that choose which validator types apply to a project and then create, check
 * and fix them; subclasses supply the target list and the creation, check and fix steps.
 * setTargetItem builds a checked TargetItem whose type lists come from getValidatorTypeList, which
 * filters SettingsData.ValidatorTypeList through isValidatorCompatibleWithProject.
 */
using System;
using System.Collections;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;
using System.Collections.Generic;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Design.CheckSettings.References;
using Telerik.OpenAccess.Sdk.Design.Helper;
using IHelp = Telerik.OpenAccess.Sdk.Design.Helper.IHelp;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
    public abstract class ProjectControllerBase
    {
        /// <summary>
        /// Target Item.
        /// </summary>
        public TargetItem setTargetItem(IProject target)
        {
            ArrayList checkTypeList = new ArrayList();
            List<Type> supportedValidators = new List<Type>();
            TargetItem tgtItem = new TargetItem();
          
            // Both lists start empty here, so each compatible type normally ends up in both.
            getValidatorTypeList(target, checkTypeList, supportedValidators);
            tgtItem.ValidatorTypeList = checkTypeList;
            tgtItem.SupportedValidatorTypes = supportedValidators;
            tgtItem.Project = target;
            tgtItem.Checked = true;

            return tgtItem;
        }

        public void getValidatorTypeList(IProject project, ArrayList typelist, List<Type> supportedValidators)
        {
            foreach (Type valType in SettingsData.ValidatorTypeList)
            {
                // A type already in typelist is removed instead of added, so calling this again
                // with the same list toggles entries, while supportedValidators only ever grows.
                if (!typelist.Contains(valType) && isValidatorCompatibleWithProject(project, valType))
                {
                    typelist.Add(valType);
                    supportedValidators.Add(valType);
                }
                else if (typelist.Contains(valType))
                {
                    typelist.Remove(valType);
                }
            }
        }

        /// <summary>
        /// Returns  TargetItemList for Each Project
        /// </summary>
        public abstract IList<TargetItem> TargetItemList { get; set; }

        public static bool isValidatorCompatibleWithProject(IProject project, Type valType)
        {
            // Enabled projects that are not web sites accept every validator type; any other
            // project accepts only UpgradeProjectValidator.
            if (project.IsEnabled() && (!project.IsWebSite()))
                return true;

            if (valType == typeof(UpgradeProjectValidator))
            {
                return true;
            }

            return false;
        }

        public abstract IList<TargetItem> initializeValidations();

        public abstract ArrayList getEnableProjects();

        public abstract void generateValidators();

        public abstract bool check();

        public abstract bool fix();

        public abstract IHelp VSHelp { get; }
    }
}
