/*
 * Supplies the check and fix delegates for the project metadata validator and turns
 * compile-metadata errors into log messages. The check stores a new compile handler on the
 * validator, and the fix later reads that same handler and its error list, so a fix with no
 * earlier check on the validator returns an empty list. Web projects get one informational message
 * and no handler, so their fix does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using Telerik.OpenAccess.Sdk.Addin.CheckSettings.MetadataHandler;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;
using TeldaTor.DataObjects.tools.workbench.model;

namespace Telerik.OpenAccess.Sdk.Addin.CheckSettings
{
	internal class ProjectController : ProjectControllerBase
	{
		public ProjectController() : base()
		{
		}

		/// <summary>
		/// Only the metadata validator type is mapped here; for any other type both delegates are
		/// left as they were passed in.
		/// </summary>
		public override void getProductSpecificDelegates(System.Type validatorType, ref object checkDel, ref object fixDel)
		{
			if (validatorType == typeof(ProjectMetadataValidator))
			{
				checkDel = new Validator.CheckDel(ProjectMetadataCheck);
				fixDel = new Validator.FixDel(ProjectMetadataFix);
			}			  
		}

        public static IList<LogMessage> ProjectMetadataCheck(Validator val)
        {
            LogMessage message = null;
            List<LogMessage> returnList = new List<LogMessage>();
            Severity sev = Severity.INFORMATION;
            string desc = "";
            string errName = "";
            ArrayList res = new ArrayList();

            ILogger logger = val.Logger;
            ProjectMetadataValidator pmetVal = val as ProjectMetadataValidator;
            VAProject p = (VAProject)pmetVal.Project;
            if (p.IsWebProject())
            {
                errName = "Mapping Validations";
                desc = "Not applicable for web projects.";
                message = new LogMessage(sev, desc, p.DteProject.Name, pmetVal, errName, res);
                returnList.Add(message);
            }
            else
            {
                // A fresh handler on every check discards the errors found by any earlier check.
                pmetVal.MetadataHandler = new CompileMetadataHandler();

                IList errorList = null;
                try
                {
                    // An exception from the check is dropped, leaving errorList null, which is
                    // reported the same as a project without errors.
                    errorList = (pmetVal.MetadataHandler as CompileMetadataHandler).check(p);
                }
                catch
                {
                }
                if (errorList != null && errorList.Count > 0)
                {
                    for (IEnumerator it = errorList.GetEnumerator(); it.MoveNext(); )
                    {
                        // The status is set Invalid once per error; nothing in this method sets it
                        // back to Valid.
                        pmetVal.CheckStatus = CheckStatus.Invalid;
                        MdErrorHandler mdErrorHandler = (MdErrorHandler)it.Current;
                        desc = mdErrorHandler.getDescription();
                        errName = mdErrorHandler.getErrorName();
                        res = new ArrayList(mdErrorHandler.getResolution());
                        message = new LogMessage(Severity.ERROR, desc, p.DteProject.Name, pmetVal, errName, res, mdErrorHandler.FixablyBy());
                        returnList.Add(message);
                    }
                }
                else
                {
                    desc = "This validator validates project mapping.";
                    errName =pmetVal.Name;
                    message = new LogMessage(Severity.INFORMATION, desc, p.DteProject.Name, pmetVal, errName, res);
                    returnList.Add(message);
                }
            }
            return returnList;
        }
        public static IList<LogMessage> ProjectMetadataFix(Validator val)
        {
            LogMessage message = null;
            List<LogMessage> returnList = new List<LogMessage>();
            Severity sev = Severity.INFORMATION;
            string desc = "";
            string errName = "";
            ArrayList res = new ArrayList();

            ILogger logger = val.Logger;
            ProjectMetadataValidator pmetVal = val as ProjectMetadataValidator;
            VAProject p = (VAProject)pmetVal.Project;
            // Without a stored handler nothing is fixed and the returned list is empty.
            if (pmetVal.MetadataHandler != null)
            {
                Hashtable errorList = null;
                try
                {
                    errorList = (pmetVal.MetadataHandler as CompileMetadataHandler).fix();
                }
                catch
                {
                }
                if (errorList != null && errorList.Count > 0)
                {
                    foreach (MdErrorHandler mdErrorHandler in errorList.Keys)
                    {
                        // An error counts as resolved only when its handler reported success and
                        // names this product as its fix provider; anything else is logged again
                        // with its description and resolution. A single resolved error sets the
                        // validator Valid even if others failed.
                        if ((bool)errorList[mdErrorHandler] && mdErrorHandler.FixablyBy().Equals("Telerik.OpenAccess")) 
                        {
                            sev = Severity.INFORMATION;
                            desc = "resolved";
                            errName = mdErrorHandler.getErrorName();
                            res = new ArrayList();
                            pmetVal.CheckStatus = CheckStatus.Valid;
                        }
                        else
                        {
                            sev = Severity.ERROR;
                            desc = mdErrorHandler.getDescription();
                            errName = mdErrorHandler.getErrorName();
                            res = new ArrayList(mdErrorHandler.getResolution());
                        }
                        message = new LogMessage(sev, desc, p.DteProject.Name, pmetVal, errName, res, mdErrorHandler.FixablyBy());
                        returnList.Add(message);
                    }
                    // Running the check again compiles with a new handler, replacing the stored
                    // one, and sets the status Invalid if errors remain; only then are its
                    // messages appended, so the log shows what is still wrong after the fix.
                    IList<LogMessage> checkList = ProjectMetadataCheck(val);
                    if (val.CheckStatus == CheckStatus.Invalid)
                    {
                        returnList.AddRange(checkList);
                    }
                }
                else
                {
                    // Reached when the fix returned no results, such as when the last check found
                    // no errors.
                    desc = "This validator validates project mapping.";
                    errName = pmetVal.Name;
                    message = new LogMessage(Severity.INFORMATION, desc, p.DteProject.Name, pmetVal, errName, res);
                    returnList.Add(message);
                }
            }
            return returnList;
        }


	}
}
