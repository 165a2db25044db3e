/*
 * Inspects an EnvDTE project for the settings the OpenAccess runtime relies on, and reports on or
 * repairs them. The areas covered are the core and query-extension assembly references, the
 * `<reference>` list in the config file's openaccess section, the config file's build action,
 * three project extender properties, outdated references flagged for upgrade, and the connection
 * entry named by ConnectionId. Each static Check method has a Fix counterpart of the same name,
 * and both take the shared Validator base type. A check writes its outcome to the validator's
 * CheckStatus. Some checks also store the config references node, the reference list or the config
 * project item on the validator, so the matching Fix can reuse them. Results either go straight to
 * the logger in Simple mode or come back as LogMessage objects whose hint lists are marked up with
 * the marker strings below.
 */
using EnvDTE;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Activation;
using Telerik.OpenAccess.Exceptions;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Addin.Config;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using System.IO;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.XPath;
using VSLangProj;
using Telerik.OpenAccess.Upgrade;
using System.Windows.Forms;
using System.Reflection;
using VsWebSite;

namespace Telerik.OpenAccess.Sdk.Addin.CheckSettings
{
    /// <summary>
    /// Every check or fix casts the incoming Validator to the concrete validator type it needs.
    /// Where that cast sits outside a try block, a mismatched validator throws InvalidCastException
    /// to the caller. In OAReferenceCheck and OAQueryReferenceCheck the cast is inside a catch-all
    /// try, so a mismatch just yields an empty list. In Simple logger mode each method writes its
    /// text to the logger and returns a list without that message; otherwise the message is built
    /// as a LogMessage and returned.
    /// </summary>
    internal class AddinValidator
    {
        /// <summary>
        /// Marker strings concatenated around fragments of hint and message text, e.g. wrapping a
        /// sample `&lt;reference assemblyname="X"/&gt;` element. STARTRED and ENDRED hold the same
        /// character, so a marked span is bounded by that character on both sides. The fields are
        /// public static and not readonly, so a change from anywhere alters every message built
        /// afterwards.
        /// </summary>
        public static string STARTNEWLINE = "<";
        public static string ENDNEWLINE = ">";
        public static string STARTRED = "$";
        public static string ENDRED = "$";

        /// <summary>
        /// The dll reference name with appended '.dll' extension.
        /// </summary>
        /// <param name="refName">Dll name (without the .dll extension) whose absolute fileName is required.</param>
        /// <returns>Absolute file name of the passed in dll (with .dll extension appended to the passed in dll name).</returns>
        public static string getReferenceFileName(string refName)
        {
            string refDll = refName + ".dll";
            string oaInstallDir = OpenAccessAddin80.GetInstallDir();
            // The bin folder under the install directory is tried first. For refName
            // "Telerik.OpenAccess" and install directory D, this gives
            // D\bin\Telerik.OpenAccess.dll.
            string referDllFile = oaInstallDir + @"\bin\" + refDll;
            // If passed in refName is corresponding to native assembly
            if (!File.Exists(referDllFile))
            {
                // The install root is the fallback. This path is returned without an existence
                // check, so an assembly absent from both places still yields the root path, and
                // the later add-reference call is where that shows up.
                referDllFile = oaInstallDir + @"\" + refDll;
            }
            return referDllFile;
        }

        /// <summary>
        /// Implementation of IValidator method. Provides check capability for Telerik.OpenAccess.dll
        /// reference in the project.
        /// </summary>
        /// <param name="val">OAReferenceValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> OAReferenceCheck(Validator val)
        {
            // status starts at Error and is lowered to Information only when a non-web project
            // references the core assembly at exactly the add-in's own version. title likewise
            // keeps its default only on that valid path. Every other outcome overwrites it.
            bool webProject = false;
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "";
            string title = "Telerik.OpenAccess dll referenced";
            ArrayList comment = new ArrayList();
            bool referenceFound = false;
            Severity status = Severity.Error;
            // The catch below swallows every exception. The result list is filled after the try,
            // so a LogMessage created before a failure is still returned. In Simple mode logMsg
            // stays null and the list comes back empty.
            try
            {
                ILogger logger = (ILogger)val.Logger;
                OAReferenceValidator oaRefVal = (OAReferenceValidator)val;
                VAProject vaProj = (VAProject)oaRefVal.Project;
                string curVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // Both hint lines are prepared before the project is inspected. They are dropped
                // again only when the check ends with NoIssuesFound, so every reported problem
                // carries them.
                comment.Add("Can be fixed automatically by clicking on the Fix Button. This will " +
                                        "add the appropriate Telerik.OpenAccess dll reference in your project's '" + vaProj.Name + "' references.");
                comment.Add("Can be fixed manually by adding/updating the Telerik.OpenAccess.dll in project's references.");

                // web project type
                if (vaProj.DteProject.Object != null && vaProj.DteProject.Object is VSWebSite)
                {
                    webProject = true;
                    VSWebSite webProj = (VSWebSite)vaProj.DteProject.Object;
                    foreach (AssemblyReference aR in webProj.References)
                    {
                        if (aR.Name.Equals("Telerik.OpenAccess"))
                        {
                            title = "Version information not available";
                            logText = "Version information not available for website type of project";
                            if (logger.LoggerMode == LogMode.Simple)
                                logger.logError(logText);
                            else
                                logMsg = new LogMessage(Severity.Error, logText, vaProj.DteProject.Name, oaRefVal, title, comment);

                            // CheckStatus is shared with OAQueryReferenceCheck when both run
                            // through OADLLReferenceCheck, which restores this value if the second
                            // check would clear it. The break stops at the first reference named
                            // exactly "Telerik.OpenAccess"; the string comparison is ordinal and
                            // case-sensitive.
                            oaRefVal.CheckStatus = CheckStatus.FoundIssues;
                            referenceFound = true;
                            break;
                        }
                    }
                    if (!referenceFound)
                    {
                        title = "Telerik.OpenAccess.dll not referenced";
                        logText = "'Telerik.OpenAccess.dll' reference is not present in the project's references. This dll contains core Telerik.OpenAccess functionality " +
                                    "and hence required.";
                        if (logger.LoggerMode == LogMode.Simple)
                            logger.logError(logText);
                        else
                            logMsg = new LogMessage(Severity.Error, logText, vaProj.DteProject.Name, oaRefVal, title, comment);

                        oaRefVal.CheckStatus = CheckStatus.FoundIssues;
                    }

                    // Reset comment if no issue found
                    if (oaRefVal.CheckStatus == CheckStatus.NoIssuesFound)
                        comment = new ArrayList();
                }

                // other project type
                if (!webProject)
                {
                    // Any project whose Object is not a VSWebSite is treated as a VSProject. If it
                    // is neither, this cast throws, the catch swallows it, and an empty list is
                    // returned with CheckStatus unchanged.
                    VSProject proj = (VSProject)vaProj.DteProject.Object;
                    foreach (Reference r in proj.References)
                    {
                        if (r.Name.Equals("Telerik.OpenAccess"))
                        {
                            // Only a matching name gets this far. Equality gives Information with
                            // NoIssuesFound, and any difference gives a conflict with FoundIssues.
                            // Both paths set referenceFound so the missing-reference block below
                            // is skipped.
                            if (r.Version == curVersion)
                            {
                                logText = "The reference for the 'Telerik.OpenAccess.dll' is valid in the project's references.";
                                status = Severity.Information;
                                oaRefVal.CheckStatus = CheckStatus.NoIssuesFound;
                            }
                            else
                            {
                                title = "'Telerik.OpenAccess.dll'  version conflict";
                                logText = "The reference for the 'Telerik.OpenAccess.dll' is found in the project's references but a version conflict is " +
                                    "detected.";
                                oaRefVal.CheckStatus = CheckStatus.FoundIssues;
                            }
                            referenceFound = true;
                            break;
                        }
                    }
                    if (!referenceFound)
                    {
                        title = "Telerik.OpenAccess.dll not referenced";
                        logText = "'Telerik.OpenAccess.dll' reference is not present in the project's references. This dll contains core Telerik.OpenAccess functionality " +
                            "and hence required.";
                        oaRefVal.CheckStatus = CheckStatus.FoundIssues;
                    }

                    // Reset comment if no issue found
                    if (oaRefVal.CheckStatus == CheckStatus.NoIssuesFound)
                        comment = new ArrayList();

                    // One message is built after classification, from whichever status, title and
                    // text the branches above left behind. The non-web path therefore never yields
                    // more than one entry.
                    if (logger.LoggerMode == LogMode.Simple)
                        logger.logError(logText);
                    else
                        logMsg = new LogMessage(status, logText, vaProj.DteProject.Name, oaRefVal, title, comment);
                }
            }
            catch (Exception)
            {
            }
            if (logMsg != null)
                returnVal.Add(logMsg);
            return returnVal;
        }

        /// <summary>
        /// Implementation of IValidator method. Provides check capability for Telerik.OpenAccess.35.Extensions.dll
        /// reference in the project. 
        /// </summary>
        /// <param name="val">OAReferenceValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> OAQueryReferenceCheck(Validator val)
        {
            // Same structure as OAReferenceCheck, but the outcome also depends on the project's
            // target framework. Only the manual hint is added up front. The automatic-repair hint
            // is appended only on paths where OAQueryReferenceFix would add the assembly, and
            // status starts at Error as in the core check.
            bool webProject = false;
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "";
            string title = "Telerik.OpenAccess.35.Extensions dll referenced";
            ArrayList comment = new ArrayList();
            bool referenceFound = false;
            Severity status = Severity.Error;

            try
            {
                ILogger logger = (ILogger)val.Logger;
                OAReferenceValidator oaRefVal = (OAReferenceValidator)val;
                VAProject vaProj = (VAProject)oaRefVal.Project;
                string curVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                comment.Add("Can be fixed manually by adding/updating the Telerik.OpenAccess.35.Extensions.dll in project's references.");
                // web project type
                if (vaProj.DteProject.Object != null && vaProj.DteProject.Object is VSWebSite)
                {
                    webProject = true;
                    VSWebSite webProj = (VSWebSite)vaProj.DteProject.Object;
                    foreach (AssemblyReference aR in webProj.References)
                    {
                        if (aR.Name.Equals("Telerik.OpenAccess.35.Extensions"))
                        {
                            referenceFound = true;
                            // A matching web reference splits on framework. For DOTNET20 a warning
                            // text and Warning status are set and the loop goes on. Otherwise, as
                            // for the core assembly, version data is unavailable, so an Error with
                            // FoundIssues is raised and the loop ends.
                            if (vaProj.TargetFramework == Addin.Model.TargetFramework.DOTNET20)
                            {
                                title = "Telerik.OpenAccess.35.Extensions referenced.";
                                logText = "'Telerik.OpenAccess.35.Extensions' reference requires a later version of the .NET Framework than the one specified in the project.";
                                status = Severity.Warning;
                            }
                            else
                            {
                                title = "Version information not available";
                                logText = "Version information not available for website type of project";
                                comment.Add("Can be fixed automatically by clicking on the Fix Button. This will " +
                                        "add the appropriate Telerik.OpenAccess.35.Extensions dll reference in your project's '" + vaProj.Name + "' references.");

                                if (logger.LoggerMode == LogMode.Simple)
                                    logger.logError(logText);
                                else
                                    logMsg = new LogMessage(Severity.Error, logText, vaProj.DteProject.Name, oaRefVal, title, comment);

                                oaRefVal.CheckStatus = CheckStatus.FoundIssues;
                                break;
                            }
                        }
                    }
                    if (!referenceFound)
                    {
                        // For a DOTNET20 project the extensions assembly is not expected. A
                        // missing reference therefore returns the still-empty list at once and
                        // leaves CheckStatus as it was.
                        if (vaProj.TargetFramework == Addin.Model.TargetFramework.DOTNET20)
                            return returnVal;
                        title = "Telerik.OpenAccess.35.Extensions.dll not referenced";
                        logText = "'Telerik.OpenAccess.35.Extensions.dll' reference is not present in the project's references. This dll contains advanced Telerik.OpenAccessquery functionality " +
                                        "and is hence required.";
                        comment.Add("Can be fixed automatically by clicking on the Fix Button. This will " +
                                        "add the appropriate Telerik.OpenAccess.35.Extensions dll reference in your project's '" + vaProj.Name + "' references.");

                        if (logger.LoggerMode == LogMode.Simple)
                            logger.logError(logText);
                        else
                            logMsg = new LogMessage(Severity.Error, logText, vaProj.DteProject.Name, oaRefVal, title, comment);

                        oaRefVal.CheckStatus = CheckStatus.FoundIssues;
                    }
                    // The hint list is cleared only when both the status is NoIssuesFound and the
                    // severity is Information. A warning left by the DOTNET20 path keeps its
                    // manual hint even if NoIssuesFound was set earlier by another check on the
                    // shared validator.
                    if (oaRefVal.CheckStatus == CheckStatus.NoIssuesFound && status == Severity.Information)
                        comment = new ArrayList();
                }

                // other project type
                if (!webProject)
                {
                    VSProject proj = (VSProject)vaProj.DteProject.Object;
                    foreach (Reference r in proj.References)
                    {
                        if (r.Name.Equals("Telerik.OpenAccess.35.Extensions"))
                        {
                            referenceFound = true;
                            // The framework is tested before the version, so on a DOTNET20 project
                            // any referenced extensions assembly is a Warning whatever its
                            // version. This path does not touch CheckStatus, which keeps any
                            // earlier value.
                            if (vaProj.TargetFramework == Addin.Model.TargetFramework.DOTNET20)
                            {
                                title = "Telerik.OpenAccess.35.Extensions referenced";
                                logText = "'Telerik.OpenAccess.35.Extensions' reference requires a later version of the .NET Framework than the one specified in the project.";
                                status = Severity.Warning;
                            }
                            else if (r.Version == curVersion)
                            {
                                logText = "The reference for the 'Telerik.OpenAccess.35.Extensions.dll' is valid in the project's references.";
                                status = Severity.Information;
                                oaRefVal.CheckStatus = CheckStatus.NoIssuesFound;
                            }
                            else
                            {
                                title = "'Telerik.OpenAccess.35.Extensions.dll'  version conflict";
                                logText = "The reference for the 'Telerik.OpenAccess.35.Extensions.dll' is found in the project's references but a version conflict is " +
                                    "detected.";
                                comment.Add("Can be fixed automatically by clicking on the Fix Button. This will " +
                                        "add the appropriate Telerik.OpenAccess.35.Extensions dll reference in your project's '" + vaProj.Name + "' references.");

                                oaRefVal.CheckStatus = CheckStatus.FoundIssues;
                            }
                            break;
                        }
                    }
                    if (!referenceFound)
                    {
                        // As in the web branch, a DOTNET20 project without the reference returns
                        // an empty list immediately.
                        if (vaProj.TargetFramework == Addin.Model.TargetFramework.DOTNET20)
                            return returnVal;
                        title = "Telerik.OpenAccess.35.Extensions.dll not referenced";
                        logText = "'Telerik.OpenAccess.35.Extensions.dll' reference is not present in the project's references. This dll contains advanced Telerik.OpenAccess query functionality " +
                                    "and is hence required.";
                        // A missing extensions reference in a non-web project is reported as a
                        // Warning, while CheckStatus is set to NoIssuesFound. Through
                        // OADLLReferenceCheck, a FoundIssues left by the core check still
                        // survives, because that method restores it.
                        oaRefVal.CheckStatus = CheckStatus.NoIssuesFound;
                        status = Severity.Warning;
                    }

                    // Reset comment if no issue found
                    if (oaRefVal.CheckStatus == CheckStatus.NoIssuesFound && status == Severity.Information)
                        comment = new ArrayList();

                    // One message is built from the classification above. Because status is
                    // Warning here rather than Information, the manual hint survives the reset
                    // just before.
                    if (logger.LoggerMode == LogMode.Simple)
                        logger.logError(logText);
                    else
                        logMsg = new LogMessage(status, logText, vaProj.DteProject.Name, oaRefVal, title, comment);
                }
            }
            catch (Exception)
            {
            }
            if (logMsg != null)
                returnVal.Add(logMsg);
            return returnVal;
        }

        /// <summary>
        /// Implementation of IValidator method. Provides check capability for Telerik.OpenAccess dll
        /// and Telerik.OpenAccess.35.Extensions dll references
        /// </summary>
        /// <param name="val">OAReferenceValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> OADLLReferenceCheck(Validator val)
        {
            // Runs the core check and then the extensions check against the same validator,
            // concatenating their messages in that order.
            List<LogMessage> returnVal = new List<LogMessage>();
            returnVal.AddRange(OAReferenceCheck(val));
            // The core check's status is captured before the second check can overwrite the shared
            // CheckStatus.
            CheckStatus prevStatus = val.CheckStatus;
            returnVal.AddRange(OAQueryReferenceCheck(val));
            // A FoundIssues from the core check is restored whenever the second check changed it.
            // For example, a missing core reference followed by a valid extensions reference would
            // otherwise end as NoIssuesFound. If the core check passed and the extensions check
            // found issues, the later FoundIssues stands.
            if (prevStatus != val.CheckStatus &&
                prevStatus == CheckStatus.FoundIssues)
                val.CheckStatus = prevStatus;
            return returnVal;
        }

        /// <summary>
        /// Implementation of IValidator method.
        /// Performs reference checks for Telerik.OpenAccess dll and Telerik.OpenAccess.35.Extensions dll reference fixes.
        /// </summary>
        /// <param name="val">OAReferenceValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> OADLLReferenceFix(Validator val)
        {
            // The core assembly is handled before the extensions assembly, and their messages are
            // appended in that order. No status is merged here: in a non-web project whichever
            // repair last assigns CheckStatus decides it, normally OAQueryReferenceFix setting
            // NoIssuesFound.
            List<LogMessage> returnVal = new List<LogMessage>();
            returnVal.AddRange(OAReferenceFix(val));
            returnVal.AddRange(OAQueryReferenceFix(val));
            return returnVal;
        }

        /// <summary>
        /// Implementation of IValidator method.
        /// Performs reference fixes for Telerik.OpenAccess dll reference fix.
        /// </summary>
        /// <param name="val">OAReferenceValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> OAReferenceFix(Validator val)
        {
            bool webProject = false;
            string assemblyName = null;
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "";
            ILogger logger = (ILogger)val.Logger;
            OAReferenceValidator oaRefVal = (OAReferenceValidator)val;
            VAProject vaProj = (VAProject)oaRefVal.Project;
            
            // The path is resolved before the try block, so anything thrown while resolving it
            // reaches the caller instead of being swallowed.
            assemblyName = getReferenceFileName("Telerik.OpenAccess");

            try
            {
                // web project type
                if (vaProj.DteProject.Object != null && vaProj.DteProject.Object is VSWebSite)
                {
                    webProject = true;
                    VSWebSite webProj = (VSWebSite)vaProj.DteProject.Object;
                    // For web sites the assembly is added from the resolved file without removing
                    // any existing reference, and CheckStatus is not changed in this branch.
                    webProj.References.AddFromFile(assemblyName);
                    logText = "Telerik.OpenAccess Version Information is resolved.";
                    if (logger.LoggerMode == LogMode.Simple)
                        logger.logInfo(logText);
                    else
                        logMsg = new LogMessage(Severity.Information, logText, vaProj.DteProject.Name, oaRefVal);
                    if (logMsg != null)
                        returnVal.Add(logMsg);
                }

                // other project type
                if (!webProject)
                {
                    logMsg = null;
                    bool copyLocal = false;
                    bool existingRefRemoved = false;
                    VSProject proj = (VSProject)vaProj.DteProject.Object;
                    // At most one existing reference named "Telerik.OpenAccess" is removed. The
                    // break right after Remove keeps the loop from enumerating a collection it has
                    // just changed.
                    foreach (Reference r in proj.References)
                    {
                        if (r.Name.Equals("Telerik.OpenAccess"))
                        {
                            r.Remove();
                            existingRefRemoved = true;
                            break;
                        }
                    }
                    // The new reference points at the installed assembly with CopyLocal turned
                    // off. The message text then says whether an old reference was replaced or a
                    // new one added.
                    Reference reference = proj.References.Add(assemblyName);
                    reference.CopyLocal = copyLocal;
                    if (existingRefRemoved)
                        logText = "Telerik.OpenAccess Version Information is resolved.";
                    else
                        logText = "Telerik.OpenAccess dll reference added.";
                    // NoIssuesFound is set only after Add has returned. If Add throws, the catch
                    // skips this line, the validator keeps its earlier status and the returned
                    // list is empty.
                    oaRefVal.CheckStatus = CheckStatus.NoIssuesFound;
                    if (logger.LoggerMode == LogMode.Simple)
                        logger.logInfo(logText);
                    else
                        logMsg = new LogMessage(Severity.Information, logText, vaProj.DteProject.Name, oaRefVal);
                    if (logMsg != null)
                        returnVal.Add(logMsg);
                }
            }
            catch (Exception)
            {
            }
            return returnVal;
        }

        /// <summary>
        /// Implementation of IValidator method.
        /// Performs reference fixes for Telerik.OpenAccess.35.Extensions dll reference fix.
        /// </summary>
        /// <param name="val">OAReferenceValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> OAQueryReferenceFix(Validator val)
        {
            bool webProject = false;
            string assemblyName = null;
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "";
            // Defaults cover the DOTNET20 case where an existing extensions reference is removed
            // but not re-added. That outcome stays a Warning with this title. Only a successful
            // re-add lowers status to Information.
            Severity status = Severity.Warning;
            string title = "Telerik.OpenAccess.35.Extensions referenced";
            ILogger logger = (ILogger)val.Logger;
            OAReferenceValidator oaRefVal = (OAReferenceValidator)val;
            VAProject vaProj = (VAProject)oaRefVal.Project;
            assemblyName = getReferenceFileName("Telerik.OpenAccess.35.Extensions");
            try
            {
                // web project type
                if (vaProj.DteProject.Object != null && vaProj.DteProject.Object is VSWebSite)
                {
                    webProject = true;
                    // A web site targeting DOTNET20 gets nothing added and no message, so an empty
                    // list is returned.
                    if (vaProj.TargetFramework != Addin.Model.TargetFramework.DOTNET20)
                    {
                        VSWebSite webProj = (VSWebSite)vaProj.DteProject.Object;
                        webProj.References.AddFromFile(assemblyName);
                        logText = "Telerik.OpenAccess.35.Extensions Version Information is resolved.";
                        if (logger.LoggerMode == LogMode.Simple)
                            logger.logInfo(logText);
                        else
                            logMsg = new LogMessage(Severity.Information, logText, vaProj.DteProject.Name, oaRefVal);
                    }
                    if (logMsg != null)
                        returnVal.Add(logMsg);
                }

                // other project type
                if (!webProject)
                {
                    logMsg = null;
                    bool copyLocal = false;
                    bool existingRefRemoved = false;
                    VSProject proj = (VSProject)vaProj.DteProject.Object;
                    foreach (Reference r in proj.References)
                    {
                        if (r.Name.Equals("Telerik.OpenAccess.35.Extensions"))
                        {
                            r.Remove();
                            existingRefRemoved = true;
                            break;
                        }
                    }
                    // The framework decides what happens after an existing extensions reference is
                    // removed. On DOTNET20 the reference stays removed and a Warning is reported.
                    // On any later framework the installed assembly is added back with CopyLocal
                    // off and the outcome is Information.
                    if (existingRefRemoved)
                    {
                        if (vaProj.TargetFramework == Addin.Model.TargetFramework.DOTNET20)
                        {
                            logText = "'Telerik.OpenAccess.35.Extensions' referenced required a later version of the .NET Framework than the one specified in the project.";
                            // Keep severity an Warning
                        }
                        else
                        {
                            Reference reference = proj.References.Add(assemblyName);
                            reference.CopyLocal = copyLocal;
                            logText = "Telerik.OpenAccess.35.Extensions Version Information is resolved.";
                            status = Severity.Information;
                        }
                    }
                    else
                    {
                        // With no existing reference on a DOTNET20 project there is nothing to do,
                        // so an empty list is returned and CheckStatus is left as it was.
                        if (vaProj.TargetFramework == Addin.Model.TargetFramework.DOTNET20)
                            return returnVal;
                        title = "Telerik.OpenAccess.35.Extensions.dll not referenced";
                        logText = "'Telerik.OpenAccess.35.Extensions.dll' reference is not present in the project's references. This dll contains advance Telerik.OpenAccess query functionality " +
                                    "and hence required.";
                        status = Severity.Warning;
                    }
                    // Every remaining non-web path, including the Warning ones, marks the
                    // validator NoIssuesFound before logging. The LogMessage below receives a
                    // title but no hint list.
                    oaRefVal.CheckStatus = CheckStatus.NoIssuesFound;
                    if (logger.LoggerMode == LogMode.Simple)
                        logger.logInfo(logText);
                    else
                        logMsg = new LogMessage(status, logText, vaProj.DteProject.Name, oaRefVal, title);
                    if (logMsg != null)
                        returnVal.Add(logMsg);
                }
            }
            catch (Exception)
            {
            }
            return returnVal;
        }


        /// <summary>
        /// Implementation of IValidator method. Provides check capability for config references
        /// in the project by comparing it with the config references in config file
        /// </summary>
        /// <param name="val">ProjectReferenceValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> ProjectReferenceCheck(Validator val)
        {
            ILogger logger = (ILogger)val.Logger;
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "";
            ArrayList comments = new ArrayList();
            Severity status = Severity.Information;
            ProjectReferenceValidator refVal = (ProjectReferenceValidator)val;
            VAProject vaProj = (VAProject)refVal.Project;
            string fullConfigFileName = refVal.ConfigFileFullName;
            XmlNode configNode = null;
            // The config file is loaded and its top-level configuration node fetched. If that node
            // is null, none of the XML checks run and the fallback text further down is used.
            configNode = ConfigHelper.getConfigFileNode(fullConfigFileName, "configuration");

            //Configuration section handling
            XmlNode oaconfignode = null;
            if (configNode != null)
            {
                oaconfignode = ProjectEnabler.GetXmlElement(configNode, "openaccess", false, false);
                if (oaconfignode != null)
                {
                    XmlNode configReference = null;
                    // The project's current references are read once. Each config entry is matched
                    // against this list, and any entry left unmatched afterwards is reported as
                    // missing from the config.
                    ArrayList projectReferencesData = vaProj.GetProjectReferencesData(true);
                    ArrayList processedReferences = new ArrayList();
                    configReference = ProjectEnabler.GetXmlElement(oaconfignode, "references", false, false);
                    // Entries are examined only when the references element exists and has at
                    // least one child. An empty or missing element falls to the else-if branch
                    // below.
                    if (configReference != null && configReference.FirstChild != null)
                    {
                        for (XmlNode referenceNode = configReference.FirstChild; referenceNode != null; referenceNode = referenceNode.NextSibling)
                        {
                            XmlElement referenceElement = referenceNode as XmlElement;
                            if (referenceElement != null)
                            {
                                XmlAttribute configReferenceAssembly = null;
                                XmlAttribute assemblyName = null;
                                configReferenceAssembly = referenceElement.Attributes["assemblyname"];
                                assemblyName = configReferenceAssembly;
                                // Elements without an assemblyname attribute, or with an empty
                                // one, are skipped entirely. They are neither reported nor marked
                                // processed.
                                if (configReferenceAssembly != null && assemblyName.Value != "")
                                {
                                    Sdk.Design.CheckSettings.References.ReferenceData projReference = null;
                                    foreach (Sdk.Design.CheckSettings.References.ReferenceData item in projectReferencesData)
                                    {
                                        // Matching is by exact, case-sensitive string equality on
                                        // AssemblyName. An entry spelled with different casing
                                        // counts as missing on both sides.
                                        if (item.AssemblyName.Equals(assemblyName.Value))
                                        {
                                            projReference = item;
                                            break;
                                        }
                                    }
                                    comments = new ArrayList();
                                    // A config entry with no matching project reference is an
                                    // issue. Each such entry gets its own message, a fresh hint
                                    // list and FoundIssues.
                                    if (projReference == null)
                                    {
                                        comments.Add("Can be fixed automatically by clicking on the Fix Button. The " + AddinValidator.STARTNEWLINE +
                                            "<reference assemblyname=\"" + assemblyName.Value + "\"/>" + AddinValidator.ENDNEWLINE +
                                            "reference will be removed from the project's config file.");
                                        comments.Add("Can be fixed manually either by removing the " + AddinValidator.STARTNEWLINE +
                                            "<reference assemblyname=\"" + assemblyName.Value + "\"/>" + AddinValidator.ENDNEWLINE +
                                            "reference from the project's config file or by adding the '" + assemblyName.Value +
                                            "' assembly reference to the project's references.");
                                        logText = "The <reference> entry for assembly '" + assemblyName.Value + "' is present in the project's config file, but corresponding assmebly reference for '" +
                                            assemblyName.Value + "' is missing.";

                                        if (logger.LoggerMode == LogMode.Simple)
                                            logger.logWarning(logText);
                                        else
                                        {
                                            logMsg = new LogMessage(Severity.Error, logText, vaProj.DteProject.Name, refVal, "Assembly reference missing", comments);
                                            returnVal.Add(logMsg);
                                        }
                                        refVal.CheckStatus = CheckStatus.FoundIssues;

                                    }
                                    else
                                    {
                                        // Matched names are recorded so the loop after this one
                                        // can find project references that have no config entry. A
                                        // name listed twice in the config is recorded twice, which
                                        // does not affect the Contains test.
                                        processedReferences.Add(assemblyName.Value);
                                        // Assembly reference exists.
                                        XmlAttribute cfgReqAtt = referenceElement.Attributes["configrequired"];
                                        // Boolean.Parse accepts only "True" or "False", ignoring
                                        // case and surrounding whitespace. Any other attribute
                                        // value throws FormatException, which nothing in this
                                        // method catches. A missing attribute reads as false.
                                        bool cfgReq = cfgReqAtt != null ? Boolean.Parse(cfgReqAtt.Value) : false;
                                        // A mismatch is raised only when the project reference
                                        // requires config and the entry does not say so. For
                                        // example, ConfigRequired true with the attribute absent
                                        // is flagged. An entry marked "True" for a reference whose
                                        // ConfigRequired is false passes.
                                        if (projReference.ConfigRequired && projReference.ConfigRequired != cfgReq)
                                        {
                                            logText = "'configrequired' attribute not set for '" + assemblyName.Value + "' reference entry.";
                                            comments = new ArrayList();
                                            comments.Add("Can be fixed automatically by clicking on the Fix Button. The '" +
                                                            assemblyName.Value + "' reference will be updated with the 'configrequired' attribute" +
                                                            " set to 'True' in the project's config file.");
                                            comments.Add("Can be fixed manually by updating the '" +
                                                        assemblyName.Value + "' reference with the 'configrequired' attribute in the project's config file.");
                                            if (logger.LoggerMode == LogMode.Simple)
                                                logger.logWarning(logText);
                                            else
                                            {
                                                logMsg = new LogMessage(Severity.Warning, logText, vaProj.DteProject.Name, refVal, "'configrequired' attribute not set", comments);
                                                returnVal.Add(logMsg);
                                            }
                                            refVal.CheckStatus = CheckStatus.FoundIssues;
                                        }
                                    }
                                }
                            }
                        }
                        // Second pass over the project references: any whose name was never
                        // matched by a config entry lacks a `<reference>` element and is reported
                        // as an Error.
                        foreach (Sdk.Design.CheckSettings.References.ReferenceData item in projectReferencesData)
                        {
                            if (!processedReferences.Contains(item.AssemblyName))
                            {
                                comments = new ArrayList();
                                comments.Add("Can be fixed automatically by clicking on the Fix Button. The " + AddinValidator.STARTNEWLINE +
                                    "<reference assemblyname=\"" + item.AssemblyName + "\" configrequired=\"True\"/>" + AddinValidator.ENDNEWLINE +
                                    "entry will be added to the project's config file.");
                                comments.Add("Can be fixed manually either by adding the '" + item.AssemblyName + "' reference entry to" +
                                    " the project's config file or by removing the assembly reference '" +
                                    item.AssemblyName + "' from the project's references.");
                                logText = "The '" + item.AssemblyName + "' assembly reference is specified in project's references but the corresonding reference entry " +
                                    AddinValidator.STARTNEWLINE + "<reference assemblyname=\"" + item.AssemblyName + "\"/>" + AddinValidator.ENDNEWLINE +
                                    "is missing in the project's config file.";

                                if (logger.LoggerMode == LogMode.Simple)
                                    logger.logError(logText);
                                else
                                {
                                    logMsg = new LogMessage(Severity.Error, logText, vaProj.DteProject.Name, refVal, "<reference> entry missing", comments);
                                    returnVal.Add(logMsg);
                                }
                                refVal.CheckStatus = CheckStatus.FoundIssues;
                            }
                        }
                    }
                    else if (projectReferencesData.Count > 0)
                    {
                        foreach (Sdk.Design.CheckSettings.References.ReferenceData item in projectReferencesData)
                        {
                            comments = new ArrayList();
                            comments.Add("Can be fixed automatically by clicking on the Fix Button. The " + AddinValidator.STARTNEWLINE +
                            "<reference assemblyname=\"" + item.AssemblyName + "\" configrequired=\"True\"/>" + AddinValidator.ENDNEWLINE +
                            "entry will be added to the project's config file.");
                            comments.Add("Can be fixed manually either by adding the '" + item.AssemblyName + "' reference entry to" +
                                " the project's config file or by removing the assembly reference '" +
                                item.AssemblyName + "' from the project's references.");
                            logText = "The '" + item.AssemblyName + "' assembly reference is specified in project's references but corresonding reference entry " +
                                AddinValidator.STARTNEWLINE + "<reference assemblyname=\"" + item.AssemblyName + "\"/>" + AddinValidator.ENDNEWLINE +
                                "is missing in project's config file.";
                            if (logger.LoggerMode == LogMode.Simple)
                                logger.logError(logText);
                            else
                            {
                                logMsg = new LogMessage(Severity.Error, logText, vaProj.DteProject.Name, refVal, "<reference> entry missing", comments);
                                returnVal.Add(logMsg);
                            }
                            if (!item.ConfigRequired)
                            {
                                logText = "The config file of '" + item.AssemblyName + "' assembly reference is not present in project, please re-enable to add config file.";
                                if (logger.LoggerMode == LogMode.Simple)
                                    logger.logError(logText);
                                else
                                {
                                    logMsg = new LogMessage(Severity.Warning, logText, vaProj.DteProject.Name, refVal, "reference's config file missing", new ArrayList());
                                    returnVal.Add(logMsg);
                                }
                            }
                        }
                        refVal.CheckStatus = CheckStatus.FoundIssues;
                        // The references element is fetched again with the third argument set to
                        // true, unlike the lookup above. The result becomes ProjectReferencesNode,
                        // and ProjectReferenceFix reports failure when that node is null.
                        configReference = ProjectEnabler.GetXmlElement(oaconfignode, "references", true, false);
                    }
                    // On any issue, only the issue messages are returned, with no summary line.
                    // The node and reference list are stored on the validator so
                    // ProjectReferenceFix can rewrite that node without re-reading the file.
                    if (refVal.CheckStatus == CheckStatus.FoundIssues)
                    {
                        refVal.ProjectReferencesNode = configReference;
                        refVal.ProjectReferencesData = projectReferencesData;
                        return returnVal;
                    }
                    else
                    {
                        logText = "Config references are in sync with the project references.";
                        status = Severity.Information;
                    }
                }
                else
                {
                    logText = "Project not enabled properly, 'openaccess' node is missing from config file.";
                    status = Severity.Warning;
                }
            }
            // logText can still be empty only when configNode was null. Every path inside that
            // block either returns or sets its own text.
            if (logText == "")
            {
                logText = "Project not enabled properly, 'configuration' node is missing from config file.";
                status = Severity.Warning;
            }

            if (logger.LoggerMode == LogMode.Simple)
            {
                if (status == Severity.Information)
                    logger.logInfo(logText);
                else
                    logger.logWarning(logText);
            }
            else
            {
                logMsg = new LogMessage(status, logText, vaProj.DteProject.Name, refVal);
                returnVal.Add(logMsg);
            }


            return returnVal;
        }

        /// <summary>
        /// Implementation of IValidator method. Performs to sync the project references to project
        /// config file.
        /// </summary>
        /// <param name="val">ProjectReferenceValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> ProjectReferenceFix(Validator val)
        {
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "";
            ILogger logger = (ILogger)val.Logger;
            ProjectReferenceValidator refVal = (ProjectReferenceValidator)val;
            VAProject vaProj = (VAProject)refVal.Project;
            string fullConfigFileName = refVal.ConfigFileFullName;

            //Config Reference handling
            XmlNode configReference = refVal.ProjectReferencesNode;
            // The node comes from the last ProjectReferenceCheck run. Without a preceding check
            // that found issues, it is not set here and the else branch reports the failure.
            if (configReference != null)
            {
                // XmlNode.RemoveAll drops every child and every attribute of the references
                // element. The element is then rebuilt purely from the project's references, so
                // config entries with no project reference disappear.
                configReference.RemoveAll();
                ArrayList projectReferences = refVal.ProjectReferencesData;
                // If the check stored no reference data, or an empty list, the references are read
                // again from the project with the same argument the check used.
                if (projectReferences == null || projectReferences.Count <= 0)
                    projectReferences = vaProj.GetProjectReferencesData(true);
                foreach (Sdk.Design.CheckSettings.References.ReferenceData item in projectReferences)
                {
                    XmlElement referenceElement = null;

                    referenceElement = (XmlElement)ProjectEnabler.GetXmlElementByAttrKey(configReference, "reference", "assemblyname",
                                                                item.AssemblyName, true, false);
                    // configrequired is written only for references that need config.
                    // bool.ToString yields "True", matching the hint text the check shows.
                    if (item.ConfigRequired)
                    {
                        referenceElement.SetAttribute("configrequired", item.ConfigRequired.ToString());
                    }
                }
                logText = "Config references resolved.";
                // The status and success message are set before the save. A failed save throws a
                // ConfigurationException, so the caller gets the exception instead of this list.
                refVal.CheckStatus = CheckStatus.NoIssuesFound;
                if (logger.LoggerMode == LogMode.Simple)
                    logger.logInfo(logText);
                else
                {
                    logMsg = new LogMessage(Severity.Information, logText, vaProj.DteProject.Name, refVal);
                    returnVal.Add(logMsg);
                }

                try
                {
                    // Save the document to a file.
                    System.Xml.XmlTextWriter writer = new XmlTextWriter(fullConfigFileName, null);
                    // The null encoding lets XmlTextWriter use its UTF-8 default. The owning
                    // document of the references node is saved whole, which rewrites the entire
                    // config file with indentation.
                    writer.Formatting = Formatting.Indented;
                    XmlDocument xmlDoc = configReference.OwnerDocument;
                    xmlDoc.Save(writer);
                    writer.Close();
                    return returnVal;
                }
                catch (UnauthorizedAccessException uae)
                {
                    // The specific UnauthorizedAccessException handler has to come before the
                    // general one, because C# rejects a general catch placed ahead of a more
                    // specific one.
                    throw new ConfigurationException("You are not authorized to access the project's config file.\n", uae, ConfigurationException.ConfigErrorType.UnauthorizedAccess);
                }
                catch (Exception save)
                {
                    // Any other save failure is wrapped with the file name and the full text of
                    // the original exception.
                    throw new ConfigurationException("Config file: " + fullConfigFileName + " cannot be saved. Cause: " + save.ToString());
                }
            }
            else
            {
                logText = "Unable to retrieve reference information.";
                refVal.CheckStatus = CheckStatus.FoundIssues;
                if (logger.LoggerMode == LogMode.Simple)
                    logger.logError(logText);
                else
                {
                    logMsg = new LogMessage(Severity.Error, logText, vaProj.DteProject.Name, refVal);
                    returnVal.Add(logMsg);
                }
                return returnVal;
            }
        }

        /// <summary>
        /// Implementation of IValidator method. Provides check capability for config file build property
        /// present in the project.
        /// </summary>
        /// <param name="val">ProjectEmbeddedResourceValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> ProjectEmbeddedResourceCheck(Validator val)
        {
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "";
            ArrayList comment = new ArrayList();
            Severity status = Severity.Information;
            ILogger logger = (ILogger)val.Logger;
            ProjectEmbeddedResourceValidator embResVal = (ProjectEmbeddedResourceValidator)val;
            VAProject vaProj = (VAProject)embResVal.Project;
            bool isEmbeddedResource = false;

            string configFileProperty = vaProj.GetProjectExtenderProperty("ConfigFile");
            // The config file is located through the ConfigFile extender property. A null item
            // leaves isEmbeddedResource false, so a class library is then warned about and an
            // executable passes.
            ProjectItem projectItem = vaProj.GetProjectItemByName(null, configFileProperty);
            if (projectItem != null)
            {
                try
                {
                    // The BuildAction value is compared with the embedded-resource constant. An
                    // ArgumentException from the lookup is swallowed and leaves the flag false.
                    isEmbeddedResource = (prjBuildAction)projectItem.Properties.Item("BuildAction").Value == prjBuildAction.prjBuildActionEmbeddedResource;
                }
                catch (ArgumentException)
                {

                }
            }

            String expectedBuildAction = "";
            // Web Project -> Build action - no need to check
            if (vaProj.IsWebProject())
            {
                logText = "Not Applicable.";
                status = Severity.Information;
            }
            // ClassLibrary ->  Build action - should be EmbeddedResource
            else if (vaProj.IsClassLibrary())
            {
                // Class libraries are expected to embed the config file. A mismatch is a Warning
                // only. FixByOpenAccess is set to false and CheckStatus is left alone, so the
                // automatic-repair hint below is not added.
                expectedBuildAction = "Embedded Resource";
                if (!isEmbeddedResource)
                {
                    logText = "For 'ClassLibrary' type of projects, the 'Build action' for the config file should be set as " +
                        "'Embedded Resource'.";
                    status = Severity.Warning;
                    embResVal.FixByOpenAccess = false;
                }
                else
                {
                    logText = "Build action for config file is valid.";
                    status = Severity.Information;
                }

            }
            // Executable -> Build action should be None
            else
            {
                expectedBuildAction = "None";
                if (!isEmbeddedResource)
                {
                    logText = "Build action for config file is valid.";
                    status = Severity.Information;
                }
                else
                {
                    logText = "For executable type of projects such as Console Application,Windows Application the 'Build action' for the config file should be set as " +
                        "'None'.";
                    status = Severity.Error;
                    // Only an executable whose config file is embedded sets FoundIssues and stores
                    // the project item. ProjectEmbeddedResourceFix reuses that item rather than
                    // looking it up again.
                    embResVal.CheckStatus = CheckStatus.FoundIssues;
                    embResVal.ConfigProjectItem = projectItem;
                }
            }
            // The automatic-repair hint depends on CheckStatus rather than on this run's severity.
            // The manual hint below is added whenever the severity is above Information.
            if (embResVal.CheckStatus == CheckStatus.FoundIssues)
            {
                comment.Add("Can be fixed automatically by clicking on the Fix Button. The 'Build action' for the project's config file will be set as '" +
                                            expectedBuildAction + "'.");
            }
            if (status != Severity.Information)
            {
                comment.Add("Can be fixed manually by setting the 'Build action' for the project's config file as '" +
                            expectedBuildAction + "'.");
            }
            if (logger.LoggerMode == LogMode.Simple)
            {
                if (status == Severity.Information)
                    logger.logInfo(logText);
                else
                    logger.logWarning(logText);
            }
            else
            {
                // The validator's own Name is used as the message title.
                logMsg = new LogMessage(status, logText, vaProj.DteProject.Name, embResVal, embResVal.Name, comment);
                returnVal.Add(logMsg);
            }
            return returnVal;
        }

        /// <summary>
        /// Implementation of IValidator method. Performs to sync the project config file build action
        /// property.
        /// </summary>
        /// <param name="val">ProjectEmbeddedResourceValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> ProjectEmbeddedResourceFix(Validator val)
        {
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "";
            ILogger logger = (ILogger)val.Logger;
            ProjectEmbeddedResourceValidator embResVal = (ProjectEmbeddedResourceValidator)val;
            VAProject vaProj = (VAProject)embResVal.Project;
            ProjectItem projectItem = (ProjectItem)embResVal.ConfigProjectItem;
            // When no item was stored by the check, the config file is looked up through the
            // ConfigFile extender property, just as the check does.
            if (projectItem == null)
            {
                string configFileProperty = vaProj.GetProjectExtenderProperty("ConfigFile");
                projectItem = vaProj.GetProjectItemByName(null, configFileProperty);
            }

            projectItem.Properties.Item("BuildAction").Value = prjBuildAction.prjBuildActionNone;

            string buildAction = "";
            // The message text comes from the project type: empty for web projects, which gives
            // "Not Applicable.", "Embedded Resource" for class libraries and "None" otherwise.
            // CheckStatus is then set to NoIssuesFound in every case.
            if (!vaProj.IsWebProject())
            {
                if (vaProj.IsClassLibrary())
                {
                    buildAction = "Embedded Resource";
                }
                else
                {
                    buildAction = "None";
                }
            }
            if (buildAction.Length > 0)
            {
                logText = "'Build action' for config file set to '" + buildAction + "'.";
            }
            else
            {
                logText = "Not Applicable.";
            }
            embResVal.CheckStatus = CheckStatus.NoIssuesFound;
            if (logger.LoggerMode == LogMode.Simple)
                logger.logInfo(logText);
            else
            {
                logMsg = new LogMessage(Severity.Information, logText, vaProj.DteProject.Name, embResVal);
                returnVal.Add(logMsg);
            }
            return returnVal;
        }

        /// <summary>
        /// Implementation of IValidator method. Provides check capability for Project properties.
        /// </summary>
        /// <param name="val">ProjectPropertiesValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> ProjectPropertiesCheck(Validator val)
        {
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "";
            ArrayList comments = null;
            Severity status = Severity.Information;
            string title = "";
            ILogger logger = (ILogger)val.Logger;
            ProjectPropertiesValidator projPropVal = (ProjectPropertiesValidator)val;
            VAProject vaProj = (VAProject)projPropVal.Project;
            // Hashtable does not keep insertion order, so the three properties may be reported in
            // any order. Enumeration order is not tied to the order in which they were added.
            Hashtable propertyMap = new Hashtable();
            // Add ConfigFile to the collection
            string configFileName = vaProj.GetProjectExtenderProperty("ConfigFile");
            propertyMap.Add("ConfigFile", configFileName);
            // Add ConnectionId to the collection
            string connectionId = vaProj.GetProjectExtenderProperty("ConnectionId");
            propertyMap.Add("ConnectionId", connectionId);
            // Add EnhancementOutputLevel to the collection
            string enhOutLevel = vaProj.GetProjectExtenderProperty("EnhancementOutputLevel");
            propertyMap.Add("EnhancementOutputLevel", enhOutLevel);

            // Iterate thru' the properties list
            foreach (String key in propertyMap.Keys)
            {
                // Each property gets a fresh hint list. status, title and logText are fully
                // overwritten on every branch, so nothing carries over between keys.
                comments = new ArrayList();

                string propertyValue = (string)propertyMap[key];
                // An empty value is a Warning with FoundIssues. CheckStatus is only ever raised
                // here, never reset to NoIssuesFound.
                if(propertyValue == "")
                {
                    comments.Add("Can be fixed manually by specifying valid Project property '" + key + "' value.");
                    logText = key + " property value can not be empty.";
                    projPropVal.CheckStatus = CheckStatus.FoundIssues;
                    status = Severity.Warning;
                    title = "'" + key + "' property";
                }
                else
                {
                    // Additional check for config file name
                    ProjectItem configItem = vaProj.GetProjectItemByName(null, configFileName);
                    // The property is told apart by its value, not its key: any key whose value
                    // equals the ConfigFile value goes through this existence check. The project
                    // item is looked up once per key, before the test.
                    if (propertyValue == configFileName && configItem == null)
                    {
                        comments.Add("Can be fixed manually by specifying Project property 'ConfigFile' with valid config file name.");
                        logText = "ConfigFile '" + propertyValue + "' can not be found, a valid config file name should be specified for this property";
                        projPropVal.CheckStatus = CheckStatus.FoundIssues;
                        status = Severity.Warning;
                        title = "'ConfigFile' property not found/synch";
                    }
                    else
                    {
                        // Additional info for enhancement output level
                        if (propertyValue == enhOutLevel)
                        {
                            // Like the config-file check above, the enhancement-level case is
                            // recognised by value. It adds a hint listing the recognised levels,
                            // and any other value just reports what it is set to.
                            logText = "'" + key + "' property value set to '" + propertyValue + "'";
                            comments.Add("EnhancementOutputLevel is used to specify verbosity of the enhancement process. Recognized values are:" +
                                AddinValidator.STARTNEWLINE + "0=Prints minimal output. Suppressing most messages." + AddinValidator.ENDNEWLINE +
                                "1=Prints default output. (default)" + AddinValidator.STARTNEWLINE + "2=Prints additional output about the enhancement process." +
                                AddinValidator.ENDNEWLINE + "3=Prints additional output about project handling." +
                                AddinValidator.STARTNEWLINE + "4=Prints additional output about temporary file handling." + AddinValidator.ENDNEWLINE);
                        }
                        else
                        {
                            logText = "'" + key + "' property value set to '" + propertyValue + "'";
                        }
                        status = Severity.Information;
                        title = "'" + key + "' property";
                    }
                }
                // In Simple mode every property line goes to logWarning, whatever the severity
                // chosen above.
                if (logger.LoggerMode == LogMode.Simple)
                    logger.logWarning(logText);
                else
                {
                    logMsg = new LogMessage(status, logText, vaProj.DteProject.Name, projPropVal, title, comments);
                    returnVal.Add(logMsg);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Implementation of IValidator method. Performs to fix the project properties
        /// </summary>
        /// <param name="val">ProjectPropertiesValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> ProjectPropertiesFix(Validator val)
        {
            return null;
        }

        /// <summary>
        /// Asks the validator's upgrade manager whether the project needs upgrading. If it does, an
        /// Error with FoundIssues is reported; otherwise an Information line says all references
        /// are valid. Outside Simple mode the summary message comes first, followed by the
        /// manager's analysis messages.
        /// </summary>
        public static IList<LogMessage> UpgradeProjectCheck(Validator val)
        {
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "All assembly references are valid.";
            ArrayList comments = new ArrayList();
            Severity status = Severity.Information;
            string title = "Update assembly references";
            ILogger logger = (ILogger)val.Logger;
            UpgradeProjectValidator upgradePrjVal = (UpgradeProjectValidator)val;
            // IsForUpgrade is the only input. This method does not inspect references itself, and
            // CheckStatus is raised only, never reset here.
            if (upgradePrjVal.Manager.IsForUpgrade)
            {
                status = Severity.Error;
                upgradePrjVal.CheckStatus = CheckStatus.FoundIssues;
                logText = "Outdated assembly references have been found in the project.";
            }
            // The automatic-repair hint is attached on both outcomes, including the all-valid one.
            comments.Add("Can be fixed automatically by clicking on the Fix Button. This will update the existing references " +
                "to the installed version of Telerik Data Access in the project, its configuration files and web pages.");
            if (logger.LoggerMode == LogMode.Simple)
                logger.logWarning(logText);
            else
            {
                logMsg = new LogMessage(status, logText, upgradePrjVal.Manager.ProjectName, upgradePrjVal, title, comments);
                returnVal.Add(logMsg);
                // The analysis messages are appended only outside Simple mode, and they follow the
                // summary message.
                returnVal.AddRange(upgradePrjVal.GetAnalyzeMessages());
            }
            return returnVal;
        }

        /// <summary>
        /// Runs the upgrade manager's UpgradeProject and reports Information on success or Error on
        /// failure. Outside Simple mode the manager's upgrade messages follow the summary.
        /// </summary>
        public static IList<LogMessage> UpgradeProjectFix(Validator val)
        {
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "All references have been successfully updated.";
            ArrayList comments = new ArrayList();
            Severity status = Severity.Error;
            string title = "Update assembly references";
            ILogger logger = (ILogger)val.Logger;
            UpgradeProjectValidator upgradePrjVal = (UpgradeProjectValidator)val;
            // NoIssuesFound is set before the upgrade runs and is not changed by its result, so a
            // failed upgrade still leaves the validator clear.
            upgradePrjVal.CheckStatus = CheckStatus.NoIssuesFound;
            // The boolean result of UpgradeProject picks the severity and, on failure, replaces
            // the success text.
            if (upgradePrjVal.Manager.UpgradeProject())
            {
                status = Severity.Information;
            }
            else
            {
                status = Severity.Error;
                logText = "Updating the assembly references failed.";
            }
            if (logger.LoggerMode == LogMode.Simple)
                logger.logWarning(logText);
            else
            {
                logMsg = new LogMessage(status, logText, upgradePrjVal.Manager.ProjectName, upgradePrjVal, title);
                returnVal.Add(logMsg);
                // The upgrade messages are appended only outside Simple mode, and they follow the
                // summary message.
                returnVal.AddRange(upgradePrjVal.GetUpgradeMessages());
            }
            return returnVal;
        }

        /// <summary>
        /// Implementation of IValidator method. Provides check capability for project config connection setting.
        /// </summary>
        /// <param name="val">ProjectConfigConnectionValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static IList<LogMessage> ProjectConfigConnectionCheck(Validator val)
        {
            LogMessage logMsg = null;
            List<LogMessage> returnVal = new List<LogMessage>();
            string logText = "";
            ArrayList comments = null;
            Severity status = Severity.Information;
            string title = "";
            ILogger logger = (ILogger)val.Logger;
            ProjectConfigConnectionValidator projPropVal = (ProjectConfigConnectionValidator)val;
            VAProject vaProj = (VAProject)projPropVal.Project;
            // The keys of NodeMap name child elements to read from the matching connection
            // element. Their values are replaced with the element text found there, and the loop
            // after the try reports each pair.
            Hashtable nodeMap = projPropVal.NodeMap;
            string connectionConfig = vaProj.GetProjectExtenderProperty("ConnectionId");
            // UpdateDatabase decides further down whether a missing connection node is an Error or
            // a Warning.
            string updateDatabase = vaProj.GetProjectExtenderProperty("UpdateDatabase");
            XmlNode configNode = null;
            XmlNode openaccessNode = null;
            // Only XmlException is caught. After one, the code skips straight to reporting
            // whatever NodeMap already held, with no connection-level message.
            try
            {
                configNode = ConfigHelper.getConfigFileNode(projPropVal.ConfigFileFullName, "configuration");
                openaccessNode = ProjectEnabler.GetXmlElement(configNode, "openaccess", false, false);
                XmlNode configConnection = ProjectEnabler.GetXmlElement(openaccessNode, "connections", false, false);
                XmlNode configRefs = ProjectEnabler.GetXmlElement(openaccessNode, "references", false, false);
                XmlNode configRef = null;
                if (configRefs != null)
                {
                    // Only the first `<reference>` child matters here. Its presence or absence
                    // feeds the UpdateDatabase rule below.
                    configRef = ProjectEnabler.GetXmlElement(configRefs, "reference", false, false);
                }
                if (configConnection != null && configConnection.FirstChild != null)
                {
                    XmlNode node = configConnection.FirstChild;
                    XmlElement connElement = null;
                    // connElement ends non-null only when the loop broke on a matching id. Every
                    // other iteration sets it to null, including non-element children, which the
                    // as-cast turns into null.
                    for (; node != null; node = node.NextSibling)
                    {
                        connElement = node as XmlElement;
                        if (connElement != null)
                        {
                            XmlAttribute connAttribute = null;
                            XmlAttribute id = connElement.Attributes["id"];
                            connAttribute = id;
                            // The id must be present, non-empty and exactly equal, case included,
                            // to the ConnectionId project property.
                            if (id != null && connAttribute.Value != "" && connectionConfig.Equals(connAttribute.Value))
                            {
                                break;
                            }
                            else
                            {
                                connElement = null;
                            }
                        }
                    }
                    if (connElement != null)
                    {
                        XmlNode configProp = null;
                        // The keys are copied first because assigning through the Hashtable
                        // indexer while enumerating its Keys collection throws
                        // InvalidOperationException.
                        ArrayList keyCol = new ArrayList(nodeMap.Keys);
                        foreach (string key in keyCol)
                        {
                            configProp = ProjectEnabler.GetXmlTextElement(connElement, key, null, false, false);
                            if (configProp != null && configProp.FirstChild != null)
                            {
                                // Only keys whose element exists and has a first child are
                                // updated. Others keep their previous NodeMap value and are judged
                                // by the loop after the try.
                                nodeMap[key] = ((XmlText)configProp.FirstChild).Data;
                            }
                        }
                    }
                    else
                    {
                        comments = new ArrayList();
                        if (connectionConfig == "")
                        {
                            logText = "Connection node with id (project property 'ConnectionId') empty.";
                        }
                        else
                        {
                            status = Severity.Warning;
                            logText = "Connection node with id '" + connectionConfig + "' is not present in the project's config file.";
                            comments.Add("Can be fixed manually by specifying a valid connection node with id '" + connectionConfig + "' " + AddinValidator.STARTNEWLINE + "<connections>" + AddinValidator.ENDNEWLINE + "…" + AddinValidator.STARTNEWLINE +
                                "<connection id=\"" + AddinValidator.STARTRED + connectionConfig + AddinValidator.ENDRED + "\">" +
                                AddinValidator.ENDNEWLINE + "…" + AddinValidator.STARTNEWLINE + "</connection>" + AddinValidator.ENDNEWLINE + "…" + AddinValidator.STARTNEWLINE +
                                "</connections>" + AddinValidator.ENDNEWLINE);
                            comments.Add("Can be fixed manually by updating the 'ConnectionId' project property with an existing connection node id.");
                            // Example: UpdateDatabase "False" with a `<reference>` present stays a
                            // Warning and gains a hint that the connection may come from a
                            // referenced assembly. "True", or "False" with no reference, makes it
                            // an Error. Any other value keeps the Warning.
                            if (updateDatabase.ToLower().Equals("true") || (updateDatabase.ToLower().Equals("false") && configRef == null))
                                status = Severity.Error;
                            else
                                comments.Add("Please ensure that a valid Connection node with id '" + connectionConfig + "' is present in one of the project's referenced assemblies.");
                        }
                        projPropVal.CheckStatus = CheckStatus.FoundIssues;
                        title = "<connection> node";
                    }
                }
                else
                {
                    logText = "'Connections' node not present in config file.";
                    projPropVal.CheckStatus = CheckStatus.FoundIssues;
                    status = Severity.Warning;
                    title = "<connections> node";
                }
                // Any connection-level problem above Information produces a single message and
                // returns. The per-node report below then does not run.
                if (status != Severity.Information)
                {
                    if (logger.LoggerMode == LogMode.Simple)
                        logger.logWarning(logText);
                    else
                    {
                        logMsg = new LogMessage(status, logText, vaProj.DteProject.Name, projPropVal, title, comments);
                        returnVal.Add(logMsg);
                    }
                    return returnVal;
                }
            }
            catch (XmlException)
            {
            }
            // Reached when the connection element was found, or after an XmlException. Each
            // NodeMap entry yields one message, in the Hashtable's unspecified key order.
            foreach (String key in nodeMap.Keys)
            {
                comments = new ArrayList();
                string configValue = (string)nodeMap[key];
                // Null or empty node text is a Warning with FoundIssues, and the hint shows where
                // the element belongs inside the named connection.
                if (String.IsNullOrEmpty(configValue))
                {
                    comments = new ArrayList();
                    comments.Add("Can be fixed manually by specifying valid node '" + key + "' value" +
                        AddinValidator.STARTNEWLINE + "<connections>" + AddinValidator.ENDNEWLINE + "…" + AddinValidator.STARTNEWLINE +
                        "<connection id=\"" + connectionConfig + "\">" + AddinValidator.ENDNEWLINE + "…" + AddinValidator.STARTRED + AddinValidator.STARTNEWLINE +
                        "<" + key + ">" + AddinValidator.ENDNEWLINE + "[valid value]" + AddinValidator.STARTNEWLINE + "</" + key + ">" + AddinValidator.ENDNEWLINE +
                        AddinValidator.ENDRED + "…" + AddinValidator.STARTNEWLINE + "</connection>" + AddinValidator.ENDNEWLINE + "…" + AddinValidator.STARTNEWLINE +
                        "</connections>" + AddinValidator.ENDNEWLINE);
                    logText = "'" + key + "' node can not be empty.";
                    projPropVal.CheckStatus = CheckStatus.FoundIssues;
                    status = Severity.Warning;
                    title = "<" + key + "> node";
                }
                else
                {
                    comments = new ArrayList();
                    logText = key + " node value set to '" + configValue + "'";
                    status = Severity.Information;
                    // A backendconfigurationname value must also name an existing
                    // backendconfiguration element. This extra lookup is skipped when the
                    // openaccess node could not be read.
                    if (key == "backendconfigurationname" && openaccessNode != null)
                    {
                        XmlNode configBackendnSec = ProjectEnabler.GetXmlElement(openaccessNode, "backendconfigurations", false, false);
                        // The backendconfiguration element is looked up by its id inside
                        // backendconfigurations. If none matches, the line becomes a Warning with
                        // a sample-markup hint, while CheckStatus is not changed.
                        XmlNode backendNode = ProjectEnabler.GetXmlElementById(configBackendnSec, "backendconfiguration", configValue, false, false);
                        if (backendNode == null)
                        {
                            logText = "backendconfiguration node with id '" + configValue + "' is not present in the project's config file.";
                            comments.Add("Can be fixed manually by specifying a valid backendconfiguration node with id '" + configValue + "' " +
                                AddinValidator.STARTNEWLINE + "<backendconfigurations>" + AddinValidator.ENDNEWLINE +
                                "…" + AddinValidator.STARTNEWLINE +
                                "<backendconfiguration id=\"" + AddinValidator.STARTRED + configValue + AddinValidator.ENDRED + "\">" +
                                AddinValidator.ENDNEWLINE + "…" + AddinValidator.STARTNEWLINE + "</backendconfiguration>" + AddinValidator.ENDNEWLINE + "…" + AddinValidator.STARTNEWLINE +
                                "</backendconfigurations>" + AddinValidator.ENDNEWLINE);
                            status = Severity.Warning;
                        }
                    }
                    title = "<" + key + "> node";
                }
                if (logger.LoggerMode == LogMode.Simple)
                    logger.logWarning(logText);
                else
                {
                    logMsg = new LogMessage(status, logText, vaProj.DteProject.Name, projPropVal, title, comments);
                    returnVal.Add(logMsg);
                }
            }
            return returnVal;

        }

        /// <summary>
        /// Implementation of IValidator method. Performs to fix the project properties
        /// </summary>
        /// <param name="val">ProjectPropertiesValidator class instance</param>
        /// <returns>IList of LogMessages</returns>
        public static ArrayList ProjectConfigConnectionFix(Validator val)
        {
            return null;
        }
    }
}
