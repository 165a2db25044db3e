/*
 * Runs a post-compile enhancement step and an optional database schema create or update for each
 * project that Visual Studio builds, driven by the IDE's build events. OnBuildBegin resets the
 * per-build counters and stores the build action in a static field, which every later handler
 * checks so that Clean builds do nothing. OnBuildProjConfigBegin reads the project's settings and
 * records the intermediate assembly's write time. OnBuildProjConfigDone compares that time with
 * the time after compilation to decide whether Enhance must run; Enhance hosts the enhancer and
 * the schema tool in separate AppDomains and gets enhancer results back through static fields
 * filled by ProvideResult. OnBuildDone prints the totals, so the handlers rely on the IDE calling
 * them in begin, per-project begin, per-project done, done order.
 */
namespace Telerik.OpenAccess.Sdk.Addin.Core
{
    using System;
    using System.IO;

    using System.Reflection;
    using System.Diagnostics;
    using System.Resources;
    using EnvDTE;
    using EnvDTE80;
    using VSLangProj;
    using Microsoft.VisualStudio.CommandBars;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.Shell;
    using System.Collections.Generic;
    using Telerik.OpenAccess.Sdk.Addin.Model;
    using Telerik.OpenAccess.Sdk.Addin.UserOutput;
    using Telerik.OpenAccess.Sdk.Addin.VSAddin;
    using Telerik.OpenAccess.Sdk.Addin.Exceptions;
    using Telerik.OpenAccess.Sdk.Addin.UserControls;
    using System.Collections;
    using Telerik.OpenAccess.Sdk.Addin.Config;
    using Telerik.OpenAccess.Sdk.Addin.Sql;
    using Telerik.OpenAccess.Sdk.Enhancer;
    using System.Security.Policy;
    using System.Security.Permissions;
    using VSMetadata = Telerik.OpenAccess.Sdk.Addin.UserControls.VSMetadata;

    /// <summary>
    /// Base for the IDE build-event sink; a subclass supplies only CallEnhancer. Instance fields
    /// carry one project's state from OnBuildProjConfigBegin to OnBuildProjConfigDone, while
    /// BuildAction, Enabled and the enhancer result slots are static and shared by every instance.
    /// </summary>
    internal abstract class BuildEventHandlerBase
    {
        #region Public interface
        /// <summary>
        /// applicationObject is not kept; the add-in comes from the static
        /// OpenAccessAddin80.TheAddin instead. useIntegration starts true so that the first
        /// OnBuildBegin clears old messages before any project has been read.
        /// </summary>
        public BuildEventHandlerBase(_DTE applicationObject, BuildOutput _buildOutput)
        {
            theAddin = OpenAccessAddin80.TheAddin;

            buildOutput = _buildOutput;

            numProjectsSucceeded = 0;
            numProjectsFailed = 0;
            numSkipped = 0;

            enhanceProject = false;
            updateDatabase = false;

            verboseMode = 0;
            useIntegration = true;
        }
        /// <summary>
        /// Called by the VS platform when a build of a solution or project starts.
        /// </summary>
        /// <param name="Scope">Specifies the scope of the build. Could for instance build a whole solution or a project.</param>
        /// <param name="Action">Specifies the build action. Could for instance build (compile) or perhaps clean items from previous builds.</param>
        public void OnBuildBegin(vsBuildScope Scope, vsBuildAction Action)
        {
            // useIntegration here still holds the value left by the last project of the previous
            // build, or true from the constructor, because it is only recomputed per project.
            if (Enabled == true && useIntegration == true){
                buildOutput.ClearEnhanceMessages(); //remove compile time messages 
            }
            // Counters are zeroed per build so that the summary in OnBuildDone covers this build
            // alone.
            numProjectsSucceeded = 0;
            numProjectsFailed = 0;
            numSkipped = 0;

            // Stored in a static field that OnBuildProjConfigBegin, OnBuildProjConfigDone and
            // OnBuildDone compare against vsBuildActionClean to skip all work for Clean.
            BuildAction = Action;
        }
        /// <summary>
        /// Called by the VS platform when a build of a solution or project is done.
        /// </summary>
        /// <param name="Scope">Specifies the scope of the build. Could for instance build a whole solution or a project.</param>
        /// <param name="Action">Specifies the build action. Could for instance build (compile) or perhaps clean items from previous builds.</param>
        public void OnBuildDone(vsBuildScope Scope, vsBuildAction Action)
        {
            try {
                // When the saveShowOldMenu option is off the method returns at once, so neither
                // the summary is printed nor MdProjectHelper.Reset is called.
                SolutionOptions solutionOptions = theAddin.Solution.Options;
                if (!solutionOptions.saveShowOldMenu) {
                    return;
                }
                if (BuildAction != vsBuildAction.vsBuildActionClean) {
                    if (Enabled == true && useIntegration == true) {
                        string ProductName = "Telerik Data Access";
                        // The summary line appears once any project was counted, e.g. 2 succeeded,
                        // 1 failed, 0 skipped prints "All: 2 succeeded, 1 failed, 0 skipped"
                        // between the ten-equals-sign markers.
                        if ((numProjectsSucceeded > 0) || (numProjectsFailed > 0) || (numSkipped > 0)) {
                            string ss = "==========";
                            buildOutput.WriteOutputWindow(ss + " " + ProductName + " All: " + numProjectsSucceeded + " succeeded, " + numProjectsFailed + " failed, " + numSkipped + " skipped " + ss);
                        }
                        if (numProjectsFailed > 0) {
                            buildOutput.WriteOutputWindow("    " + ProductName + " : Build Cancelled due to enhancement error(s).");
                        }
                    }
                    // Reset runs after every non-Clean build while the option is on, whether or
                    // not enhancement was enabled for any project.
                    MdProjectHelper.Reset();
                }
            } catch {}
        }
        #endregion
        #region Private
        private OpenAccessAddin80 theAddin = null;
        /// <summary>
        /// Filled by ProvideResult while CallEnhancer runs and read, then cleared, by Enhance
        /// straight after CallEnhancer returns.
        /// </summary>
        private static System.Collections.ArrayList tempEnhancerMessagesCol = null;
        /// <summary>
        /// Error count that travels with tempEnhancerMessagesCol; Enhance copies copyOK logic only
        /// when this reads 0.
        /// </summary>
        private static int tempEnhancerErrors = 0;
        private BuildOutput buildOutput = null;
        /// <summary>
        /// Set in OnBuildProjConfigBegin and re-read in OnBuildProjConfigDone;
        /// VEnhancerParameterString and VSchemaParameterString also read it, so they describe
        /// whichever project is current.
        /// </summary>
        private VAProject project = null;
        private int numProjectsSucceeded = 0;
        private int numProjectsFailed = 0;
        private int numSkipped = 0;

        /// <summary>
        /// Intermediate assembly write time taken before compilation; an equal value after
        /// compilation means nothing was rebuilt and enhancement is skipped.
        /// </summary>
        private DateTime assemblyPreBuildLastWriteTime;
        private bool enhanceProject = false;
        private bool updateDatabase = false;
        /// <summary>
        /// False when the project could not be found or its UseMSBuild property parses as true;
        /// while false this handler neither enhances nor counts the project.
        /// </summary>
        private bool useIntegration = true;
        
        /// <summary>
        /// Starts as this assembly's full display name; the static constructor trims it to the part
        /// from the first comma, e.g. "A, Version=..., Culture=neutral" becomes ", Version=...,
        /// Culture=neutral", so Enhance can append it to another simple assembly name for
        /// Assembly.Load.
        /// </summary>
        private static string REST_OF_NAME = typeof(BuildEventHandlerBase).Assembly.FullName;
        /// <summary>
        /// One delegate instance is kept so the += in Enhance and the matching -= in its finally
        /// block refer to the same handler; a fresh delegate would not be removed.
        /// </summary>
        private static ResolveEventHandler resolveEventHandler;

        /// <summary>
        /// Runs the enhancer for the intermediate assembly at afn inside the use AppDomain, with
        /// the verbose level, config file, reference paths, signing key data and license data.
        /// Enhance reads the ProvideResult slots straight after this returns, so results must be
        /// posted before returning, and the returned type must expose a static parameterless
        /// RemoveTempFiles returning bool because Enhance invokes it by reflection.
        /// </summary>
        protected abstract System.Type CallEnhancer(string afn, int v, string _configFile, List<string> refs, AppDomain parent, AppDomain use, string keyfilename, string keycontainer, string licenseKey, string licenseString);

        static BuildEventHandlerBase()
        {
            int pos0;
            // If the full name has no comma the suffix becomes empty, so Assembly.Load in Enhance
            // receives just the bare simple name.
            if (REST_OF_NAME != null) {
                pos0 = REST_OF_NAME.IndexOf(',');
                if (pos0 == -1) {
                    REST_OF_NAME = "";
                } else {
                    REST_OF_NAME = REST_OF_NAME.Substring(pos0);
                }
            }

            // The ResolveHelper's GetAssembly method serves every AssemblyResolve request raised
            // while Enhance has the handler attached.
            ResolveHelper resolveHelper = new ResolveHelper();
            resolveEventHandler = new ResolveEventHandler(resolveHelper.GetAssembly);
        }

        /// <summary>
        /// The type of build e.g. build or clean
        /// </summary>
        private static vsBuildAction BuildAction;

        /// <summary>
        /// Determines if the enhancement will be performed
        /// </summary>
        private static bool Enabled = true;

        /// <summary>
        /// Parsed from the EnhancementOutputLevel project property and compared against
        /// VerboseLevels values; 0 is the quietest level.
        /// </summary>
        private int verboseMode = 0;

        #region Enhancer
        /// <summary>
        /// Output thresholds compared with verboseMode using &gt;= or &gt;; VERB_ENHANCERSTEPS
        /// shares value 2 with VERB_ENHANCERHANDLING, so both names gate the same level.
        /// </summary>
        internal enum VerboseLevels
        {
            VERB_MINIMALOUTPUT = 0,
            VERB_DEFAULTOUTPUT = 1,
            VERB_ENHANCERHANDLING = 2,
            VERB_PROJECTHANDLING = 3,
            VERB_TEMPFILEHANDLING = 4,

            VERB_ENHANCERSTEPS = 2,

        };

        /// <summary>
        /// Returns the last write time of the intermediate assembly
        /// </summary>
        /// <param name="_project"></param>
        /// <param name="projectConfigName"></param>
        /// <param name="platformName"></param>
        private DateTime GetPreBuildAssemblyTimeStamp(VAProject _project, string projectConfigName, string platformName)
        {
            string intermediateAssemblyWithPath = "";
            string outputAssemblyWithPath = "";
            string fullPathOfProject = "";
            // Fallback result of the current time plus two hours. Two fallbacks taken at different
            // moments normally differ, so the before/after comparison in
            // EnhancingOrUpdateDatabaseRequiredForThisProject sees a change and lets enhancement
            // run.
            DateTime LWT = DateTime.Now;
            LWT = LWT.AddHours(2);
            if (_project == null) {
                return LWT;
            }
            try {
                // For a missing file File.GetLastWriteTime returns a fixed default time instead of
                // throwing, so before and after readings of a never-built assembly compare equal;
                // only exceptions fall back to the future time.
                GetIntermediateAndOutputAssemblyPath(_project, projectConfigName, platformName, ref intermediateAssemblyWithPath, ref outputAssemblyWithPath, ref fullPathOfProject);
                LWT = System.IO.File.GetLastWriteTime(intermediateAssemblyWithPath);
                return LWT;
            } catch (System.Exception) {
                return LWT;
            }
        }

        /// <summary>
        /// Called by the VS platform when a build of a project configuration starts.
        /// </summary>
        /// <param name="ProjectName">The name of the project for which a build is starting.</param>
        /// <param name="ProjectConfigName">The name of the configuration to build e.g. debug or release.</param>
        /// <param name="PlatformName">The name of the Platform being build for e.g. Any CPU, AnyC, or x86.</param>
        /// <param name="SolutionConfigName">The name of the configuration on solution level.</param>
        public void OnBuildProjConfigBegin(string ProjectName, string ProjectConfigName, string PlatformName, string SolutionConfigName)
        {
            // Clean builds leave all per-project state untouched.
            if (BuildAction != vsBuildAction.vsBuildActionClean) {
                this.project = this.theAddin.Solution.GetProject(ProjectName);
                // The null test short-circuits, so GetProjectUseIntegration is never called with a
                // missing project; a missing project just turns integration off for it.
                this.useIntegration = project != null && GetProjectUseIntegration(project);

                if (this.useIntegration) {
                    this.enhanceProject = project.IsEnhancingTrue();
                    this.updateDatabase = project.IsDatabaseUpdateTrue();

                    // The timestamp is only taken when an action is requested; otherwise the field
                    // keeps the previous project's value, which the done handler ignores because
                    // both flags are false.
                    if ((enhanceProject) || (updateDatabase)) {
                        assemblyPreBuildLastWriteTime = GetPreBuildAssemblyTimeStamp(project, ProjectConfigName, PlatformName);
                    }
                    // A non-numeric EnhancementOutputLevel makes Int32.Parse throw here, and the
                    // exception leaves this handler.
                    verboseMode = GetProjectVerboseMode(project);
                }
            }
        }
        

        /// <summary>
        /// Called by the VS platform when a build of a project configuration is done. 
        /// </summary>
        /// <param name="ProjectName"></param>
        /// <param name="ProjectConfigName"></param>
        /// <param name="PlatformName"></param>
        /// <param name="SolutionConfigName"></param>
        /// <param name="Success"></param>
        public void OnBuildProjConfigDone(string ProjectName, string ProjectConfigName, string PlatformName, string SolutionConfigName, bool Success)
        {
            if (BuildAction != vsBuildAction.vsBuildActionClean) {
                bool EnhanceOrUpdateDbNecessary = false;
                bool cancelBuild = false;
                // A project whose compile failed is treated as skipped and never enhanced.
                bool skipBuild = !Success;
                bool success = true;
                // Stays true throughout this method, so the failure tests below reduce to success
                // alone.
                bool compileIntermediate = true;

                string productName = null;
                try {
                    if (Enabled == true && useIntegration == true) {
                        if (!skipBuild) {
                            if (this.enhanceProject || this.updateDatabase) {
                                // The project is looked up by name again rather than relying on
                                // the instance left by the begin handler.
                                this.project = this.theAddin.Solution.GetProject(ProjectName);
                                productName = "Telerik Data Access";

                                if (this.project == null) {
                                    buildOutput.WriteOutputWindow(productName + ": Unable to get project properties for: " + ProjectName);
                                    skipBuild = true;
                                } else {
                                    // True only when an action is requested and the intermediate
                                    // assembly's write time moved since OnBuildProjConfigBegin,
                                    // i.e. the compiler produced a new file.
                                    EnhanceOrUpdateDbNecessary = EnhancingOrUpdateDatabaseRequiredForThisProject(project, ProjectConfigName, PlatformName);
                                }
                            } else {
                                // Projects with neither enhancement nor database update enabled
                                // are counted as skipped.
                                skipBuild = true;
                            }
                        } else if (this.verboseMode >= (int)VerboseLevels.VERB_ENHANCERHANDLING) {
                            buildOutput.WriteOutputWindow(productName + ": skipped " + ProjectName);
                        }
                    }
                    if (!skipBuild) {
                        if ((EnhanceOrUpdateDbNecessary == true) && ((Enabled == true) && (useIntegration == true))) {
                            buildOutput.WriteOutputWindow("");
                            if (this.verboseMode >= (int)VerboseLevels.VERB_ENHANCERHANDLING) {
                                buildOutput.WriteOutputWindow(productName + " Visual Studio Integration (EnhancementOutputLevel=" + this.verboseMode +")");
                            }
                            if (this.enhanceProject || this.updateDatabase) {
                                try {
                                    // Enhance returns false on enhancer or schema errors;
                                    // exceptions escaping it are reported here and treated the
                                    // same way.
                                    success = Enhance(this.project, ProjectConfigName, PlatformName, productName);
                                } catch (System.Exception ex) {
                                    buildOutput.WriteOutputWindowAndTaskList("Enhancement failed, see output window for more information.");
                                    buildOutput.WriteOutputWindow(productName + ": Error during enhance\r\n");
                                    buildOutput.WriteOutputWindow(ex.ToString());
                                    buildOutput.WriteOutputWindow(ex.StackTrace);
                                    success = false;
                                }
                            }
                            // A failed enhancement stops the rest of the solution build through
                            // the DTE "Build.Cancel" command; if that command throws, cancelBuild
                            // stays false and the remaining projects are not recounted.
                            if ((success == false) || (compileIntermediate == false)) {
                                try {
                                    (project.DteProject.DTE as DTE).ExecuteCommand("Build.Cancel", "");
                                    cancelBuild = true;
                                } catch (System.Exception) {}
                            }
                        }
                    }
                    // Counting depends on useIntegration, so projects with integration off appear
                    // in none of the three totals.
                    if (this.useIntegration) {
                        if (skipBuild) {
                            this.numSkipped++;
                        }else if ((success == true) && (compileIntermediate != false)) {
                            this.numProjectsSucceeded++;
                        } else {
                            this.numProjectsFailed++;
                            if (cancelBuild == true) {
                                // After a cancel, every project not yet counted becomes skipped,
                                // e.g. 5 solution projects with 2 succeeded and 1 failed give 5 -
                                // (1 + 2) = 2 skipped.
                                this.numSkipped = theAddin.Solution.DteSolution.Projects.Count - (numProjectsFailed + numProjectsSucceeded);
                            }
                        }
                    }
                        
                } catch (System.Exception ex) {
                    // productName may still be null here; string concatenation treats it as empty.
                    buildOutput.WriteOutputWindow(productName + ":\r\n" + ex.ToString());
                } finally {
                    if ((Enabled == true) && (useIntegration == true)) {
                        // Reached only when Enhance returned false or threw; skipped projects keep
                        // success true and their files are left alone.
                        if ((success == false) || (compileIntermediate != true)) {
                            string outputPath = null;
                            string outputAssemblyWithPath = "";
                            string intermediateAssemblyWithPath = "";
                            GetIntermediateAndOutputAssemblyPath(project, ProjectConfigName, PlatformName, ref outputAssemblyWithPath, ref intermediateAssemblyWithPath, ref outputPath);

                            if (System.IO.File.Exists(outputAssemblyWithPath)) {
                                DateTime txDate = new DateTime(2005, 08, 01);
                                System.IO.File.SetLastWriteTime(outputAssemblyWithPath, txDate);
                            }
                            if (System.IO.File.Exists(intermediateAssemblyWithPath)) {
                                System.IO.File.Delete(intermediateAssemblyWithPath);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns 0 when the property is null or empty; e.g. "4" enables the temp-file messages in
        /// Enhance, while "2" enables handling messages but not those.
        /// </summary>
        private int GetProjectVerboseMode(VAProject project)
        {
            string propertyValue = project.GetProjectExtenderProperty("EnhancementOutputLevel");
            int value = 0;

            if (propertyValue != null && propertyValue != "") {
                value = Int32.Parse(propertyValue);
            }

            return value;
        }

        /// <summary>
        /// The value is inverted: UseMSBuild "true" gives false (integration off), "False" gives
        /// true, and an empty or unparsable value keeps the default true.
        /// </summary>
        private bool GetProjectUseIntegration(VAProject project)
        {
            bool value = true;

            string propertyValue = project.GetProjectExtenderProperty("UseMSBuild");
            if (propertyValue != null && !propertyValue.Equals("")){
                try {
                    value = !Boolean.Parse(propertyValue);
                } catch {}
            }
            return value;
        }

        /// <summary>
        /// True only when enhancing or a database update is requested and the intermediate write
        /// time differs from the one saved at build begin, e.g. 10:00:00 before and 10:05:12 after;
        /// any exception is reported and gives false.
        /// </summary>
        private bool EnhancingOrUpdateDatabaseRequiredForThisProject(VAProject _project, string projectConfigName, string platformName)
        {
            bool value = false;
            if (_project == null) {
                return value;
            }

            try {
                value = (this.enhanceProject || this.updateDatabase);
                if (value == true) {
                    DateTime LWT = GetPreBuildAssemblyTimeStamp(_project, projectConfigName, platformName);
                    if (DateTime.Compare(assemblyPreBuildLastWriteTime, LWT) == 0) {
                        value = false;
                    }
                }
            } catch (System.Exception e) {
                string productName = "Telerik Data Access";
                buildOutput.WriteOutputWindow(productName + ": Enhancement required for " + project.GetProjectName() + " Configuration " + projectConfigName + "\n");
                buildOutput.WriteOutputWindow(productName + ": " + e.ToString());
                value = false;
            }
            return value;
        }

        /// <summary>
        /// Stores the path under the "DataDirectory" key of the given AppDomain; the
        /// FileIOPermission passed with it is demanded whenever code reads that slot through
        /// GetData.
        /// </summary>
        private static void SetDataDirectory(AppDomain domain, String datadir) {
            domain.SetData("DataDirectory", datadir, new FileIOPermission(FileIOPermissionAccess.PathDiscovery, datadir));
        }

        /// <summary>
        /// Enhances the intermediate assembly in a child AppDomain, copies the result to the output
        /// folder, then optionally creates or updates the database schema in a second child domain.
        /// Returns true when no critical error occurred and the written messages counted zero
        /// errors; project state shared with the IDE (AssemblyResolve, current directory,
        /// DataDirectory) is restored in the inner finally block.
        /// </summary>
        private bool Enhance(VAProject _project, string projectConfigName, string platformName, string productName)
        {
            bool success = false;
            string intermediateAssemblyWithPath = "";
            string outputAssemblyWithPath = "";
            string fullPathOfProject = "";
            string configFile = null;
            
            List<string> references;
            bool criticalError = false;
            bool updateDB = _project.IsDatabaseUpdateTrue();
            bool createDB = updateDB;
            bool enhanceProject = _project.IsEnhancingTrue();
            VSMetadata metadata = new VSMetadata();
            metadata.Project = _project;

            // Check if the project is there and if it is an enhanceable project type 
            if (_project != null && (_project.IsEnhancingSupported() || updateDB)) {
                bool alwaysSignEnhancedAssembly = updateDB;
                int warnings = 0;
                int errors = 0;

                // When only a database update is requested for a project that cannot be enhanced,
                // this block is skipped and errors stays 0, so success becomes true.
                if (_project.IsEnhancingSupported()) {
                    // Get the name of the assembly file (location)

                    GetIntermediateAndOutputAssemblyPath(_project, projectConfigName, platformName, ref intermediateAssemblyWithPath, ref outputAssemblyWithPath, ref fullPathOfProject);

                    // Returns before any AppDomain or resolve handler is set up, and counts the
                    // failure here directly.
                    if (!File.Exists(intermediateAssemblyWithPath)) {
                        buildOutput.WriteOutputWindow("The assembly '" + intermediateAssemblyWithPath + "' cannot be found for enhancing.");
                        buildOutput.WriteOutputWindow("Probably an unsupported _project type is used. Please use the command line enhancer 'VEnhance'.");
                        numProjectsFailed++;
                        return false;
                    }

                    System.AppDomain currentDomain = null;
                    System.Type enhType = null;
                    try {
                        // Only the project's direct references are gathered; referenced projects
                        // are not followed.
                        references = GetReferencedAssemblies(_project);

                        // This library path becomes the ApplicationBase of both child domains
                        // created below.
                        string parentDir = ResolveHelper.GetLibPath(this.GetType());
                        // Attached here and detached in the inner finally block so the host
                        // resolves assemblies through ResolveHelper only during enhancement.
                        System.AppDomain.CurrentDomain.AssemblyResolve += resolveEventHandler;

                        // The host's current DataDirectory is kept in dataDir so the inner finally
                        // block can put it back.
                        object dataDir = AppDomain.CurrentDomain.GetData("DataDirectory");
                        string dataDirS = dataDir as string;
                        // Without a host value, the web project path is used, or else the project
                        // directory; an empty result is turned into null so SetDataDirectory is
                        // not called with it.
                        if (string.IsNullOrEmpty(dataDirS)) {
                            dataDirS = GetDataDirectoryPath(_project);
                        }
                        if (dataDirS != null && dataDirS.Length == 0) {
                            dataDirS = null;
                        }
                        //Create a separate application domain to load the enhancer.

                        AppDomainSetup appDomainSetup = new AppDomainSetup();
                        // The child domain gets its own copies of assemblies, uses the library
                        // path as base, and reuses the host's configuration file.
                        appDomainSetup.LoaderOptimization = LoaderOptimization.SingleDomain;
                        appDomainSetup.ApplicationBase = parentDir;
                        appDomainSetup.ConfigurationFile = System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                        Evidence evidence = null;

                        // Load the SDK to make sure it's resolved correctly
                        Assembly sdkAssembly = Assembly.Load("Telerik.OpenAccess.SDK" + REST_OF_NAME);
                        // sdkAssembly is later handed to WriteEnhancerMessages, so it must be
                        // loaded in the host before enhancement runs.
                        sdkAssembly.GetName(false);


                        // Enhancer domain; it is unloaded either before the schema step or in the
                        // outer finally block.
                        currentDomain = System.AppDomain.CreateDomain("Telerik.OpenAccess.Sdk.Addin.Enhancer", evidence, appDomainSetup);

                        //Save the current directory before enhancing, because that might not exist any more.
                        string currentDir = System.Environment.CurrentDirectory;

                        // myEnhancerErrors collects every message to show; numEnhancerErrors holds
                        // the enhancer's own error count and gates copying and the schema summary.
                        System.Collections.ArrayList myEnhancerErrors = null;
                        int numEnhancerErrors = 0;
                        try {
                            // createDB equals updateDB, so a config file is looked up whenever a
                            // database update was requested; otherwise configFile stays null for
                            // CallEnhancer.
                            if (createDB) {
                                configFile = _project.GetFullyQualifiedConfigFileName();
                            } else if (updateDB) {
                                ConnectionDataManager.GetConnectionData(_project);
                                configFile = _project.GetFullyQualifiedConfigFileName();
                            } else if (alwaysSignEnhancedAssembly) {
                                try {
                                    configFile = _project.GetFullyQualifiedConfigFileName();
                                } catch (AddinException) {
                                    configFile = "";
                                } 
                            } 
                            if (enhanceProject == true) {
                                SigningInfo si = _project.GetSigningInfo();
                                // A null SigningInfo counts as no delay signing, and keyFileName
                                // and keyContainerName below become null.
                                bool delaySign = si == null ? false : si.DelaySign;
                                // If the project has delay signing - we have to sign the assembly after the enhancing finishes.
                                // The enhancer doesn't support it yet. We will report this to the user.
                                if (delaySign == true) {
                                    // With delay signing the enhancer is not called, so nothing is
                                    // copied and only this message is reported.
                                    AddError2EnhancerErrors(ref myEnhancerErrors, "Delayed Signing currently not supported.", intermediateAssemblyWithPath, 0, _project);
                                } else {
                                    // Prints an equivalent command line for the standalone
                                    // enhancer before the in-process call.
                                    buildOutput.WriteOutputWindow(VEnhancerParameterString(si));

                                    string keyFileName = (si != null ? si.KeyFileName : null);
                                    string keyContainerName = (si != null ? si.KeyContainerName : null);
                                    if (si != null) {
                                        // An error recorded while reading signing settings is
                                        // rethrown as AddinException, which the catch below turns
                                        // into one error entry per description.
                                        Exception e = si.Error;
                                        if (e != null) {
                                            throw new AddinException(_project, e);
                                        }
                                    }
                                    string licenseKey = Tools.Enhancer.GetLicense();
                                    string licenseString = Tools.Enhancer.GetLicenseText();

                                    enhType = CallEnhancer(intermediateAssemblyWithPath, verboseMode, configFile, references, System.AppDomain.CurrentDomain, currentDomain, keyFileName, keyContainerName, licenseKey, licenseString);
                                    // The static slots are taken and reset right away so the next
                                    // project cannot see this project's messages.
                                    myEnhancerErrors = tempEnhancerMessagesCol; tempEnhancerMessagesCol = null;
                                    numEnhancerErrors = tempEnhancerErrors; tempEnhancerErrors = 0;
                                    // The enhanced intermediate assembly is copied over the output
                                    // assembly only when the enhancer reported zero errors.
                                    if (numEnhancerErrors == 0) {
                                        CopyEnhancedFiles(intermediateAssemblyWithPath, outputAssemblyWithPath, productName);
                                    }
                         
                                }
                            }
                        } catch (SQLUserException e) {
                            // Each handler turns the failure into entries in myEnhancerErrors,
                            // except a general exception, which is logged and marks criticalError.
                            AddError2EnhancerErrors(ref myEnhancerErrors, e.Message, null, 0, _project);
                        } catch (AddinException e) {
                            if (myEnhancerErrors == null) {
                                myEnhancerErrors = new ArrayList();
                            }
                            var it = e.ErrorDescriptions;
                            foreach (string s in it) {
                                EnhancerError ee = new EnhancerError(s);
                                ee.Project = _project != null ? _project.Name : null;
                                myEnhancerErrors.Add(ee);
                            }
                        } catch (System.Exception e) {
                            buildOutput.WriteOutputWindow(productName + ": " + e.GetType().Name + " during enhancement");
                            buildOutput.WriteOutputWindow(e.ToString());
                            buildOutput.WriteOutputWindow(e.StackTrace);
                            criticalError = true;
                        }
                        // WriteEnhancerMessages fills errors and warnings, which later decide both
                        // the schema step and the return value.
                        if (myEnhancerErrors != null) {
                            buildOutput.WriteEnhancerMessages(metadata, myEnhancerErrors, sdkAssembly, _project, ref errors, ref warnings, productName);
                            myEnhancerErrors = null;
                            buildOutput.WriteOutputWindow("\nEnhancement complete -- " + errors + " errors, " + warnings + " warnings");
                            if (numEnhancerErrors == 0) {
                                buildOutput.WriteOutputWindow(_project.Name + " -> " + outputAssemblyWithPath + "\r\n");
                            }
                        } else if (criticalError == true) {
                            buildOutput.WriteOutputWindow("Enhancement complete -- 1 errors, 0 warnings\r\n");
                        } else if (enhanceProject == true) {
                            buildOutput.WriteOutputWindow("Enhancement complete -- 0 errors, 0 warnings\r\n");
                        }

                        bool createdDB = false;
                        try {
                            if (updateDB) {
                                // The schema step runs only when the written messages counted no
                                // errors.
                                if (createDB && errors == 0) {
                                    if (myEnhancerErrors == null) {
                                        myEnhancerErrors = new System.Collections.ArrayList();
                                    }

                                    // The enhancer domain is unloaded before a fresh domain is
                                    // made for the schema work; the new domain is unloaded in the
                                    // outer finally block.
                                    if (currentDomain != null) {
                                        AppDomain.Unload(currentDomain);
                                    }

                                    // DataDirectory is set both in the host and in the new domain,
                                    // so either side resolves paths against the same directory.
                                    if (dataDirS != null) {
                                        SetDataDirectory(AppDomain.CurrentDomain, dataDirS);
                                    }
                                    currentDomain = System.AppDomain.CreateDomain("Telerik.OpenAccess.Sdk.Addin.CreateOrUpdateSchema", evidence, appDomainSetup);
                                    if (dataDirS != null) {
                                        SetDataDirectory(currentDomain, dataDirS);
                                    }
                                    // Its result picks the wording: true leads to "-migrate" and
                                    // "Update DatabaseSchema", false to "-create" and "Create
                                    // DatabaseSchema".
                                    createdDB = CreateDBCommands.CheckForCreateOrUpdateDB(_project);
                                    buildOutput.WriteOutputWindow(VSchemaParameterString(createdDB));

                                    IList msgList = theAddin.CreateOrUpdateSchema(currentDomain, _project);
                                    if (msgList != null && msgList.Count > 0) {
                                        buildOutput.WriteMessageList(msgList, true);
                                    }
                                }
                            }
                        } catch (SQLUserException e) {
                            AddError2EnhancerErrors(ref myEnhancerErrors, e.Message, null, 0, _project);
                            Exception baseEx = e.GetBaseException();
                            if (baseEx != e) {
                                buildOutput.WriteOutputWindow(baseEx.Message);
                                buildOutput.WriteOutputWindow(baseEx.StackTrace);
                                String filename = null;
                                int line = 0;
                                int pos = baseEx.StackTrace.IndexOf("\r\n");
                                if (pos != -1) {
                                    string line1 = baseEx.StackTrace.Substring(0, pos);
                                    pos = line1.IndexOf(":line ");
                                    if (pos != -1) {
                                        line = Convert.ToInt32(line1.Substring(pos + ":line ".Length));
                                        int pos2 = line1.IndexOf(" in ");
                                        if (pos2 != -1) {
                                            filename = line1.Substring(pos2 + " in ".Length, pos - (pos2 + " in ".Length));
                                        }
                                    }
                                }
                                AddError2EnhancerErrors(ref myEnhancerErrors, baseEx.Message, filename, line, _project);
                            }
                            criticalError = true;
                        } catch (AddinException e) {
                            if (myEnhancerErrors == null) {
                                myEnhancerErrors = new ArrayList();
                            }
                            EnhancerError ee = new EnhancerError(e.ErrorWithFix);
                            ee.Project = _project != null ? _project.Name : null;
                            myEnhancerErrors.Add(ee);
                            criticalError = true;
                        } catch (System.Configuration.ConfigurationErrorsException e) {
                            AddError2EnhancerErrors(ref myEnhancerErrors, e.Message, e.Filename, e.Line, _project);
                            criticalError = true;
                        } catch (System.Exception e) {
                            // Authorization failures print just their message; other exceptions
                            // also print the innermost exception and both stack traces.
                            if (e is Telerik.OpenAccess.Exceptions.AuthorizationException) {
                                buildOutput.WriteOutputWindow(productName + ": Authorization Exception thrown");
                                buildOutput.WriteOutputWindow(productName + ": " + e.Message);
                            } else {
                                buildOutput.WriteOutputWindow(productName + ": " + e.GetType().Name);
                                Exception baseEx = e.GetBaseException();
                                if (baseEx != e) {
                                    buildOutput.WriteOutputWindow(baseEx.Message);
                                    buildOutput.WriteOutputWindow(baseEx.StackTrace);
                                }
                                buildOutput.WriteOutputWindow(e.Message);
                                buildOutput.WriteOutputWindow(e.StackTrace);
                            }
                            AddError2EnhancerErrors(ref myEnhancerErrors, e.Message, null, 0, _project);
                            criticalError = true;
                        } finally {
                            // Undoes the host-wide changes made for enhancement, including the
                            // current directory that enhancing may have changed.
                            System.AppDomain.CurrentDomain.AssemblyResolve -= resolveEventHandler;
                            System.Environment.CurrentDirectory = currentDir;
                            if (dataDirS != null) {
                                // DataDirectory is restored to the saved object only when this
                                // method set a non-null value.
                                System.AppDomain.CurrentDomain.SetData("DataDirectory", dataDir);
                            }
                        }
                        // The schema summary depends on the enhancer reporting no errors; its
                        // wording follows createdDB.
                        if (numEnhancerErrors == 0) {
                            if (createDB) {
                                if (myEnhancerErrors != null) {
                                    buildOutput.WriteEnhancerMessages(metadata, myEnhancerErrors, sdkAssembly, _project, ref errors, ref warnings, productName);
                                    myEnhancerErrors = null;
                                    string resultTXT = null;
                                    if (!createdDB) {
                                        resultTXT = "\nCreate DatabaseSchema complete -- " + errors + " errors, " + warnings + " warnings\r\n";
                                    } else {
                                        resultTXT = "\nUpdate DatabaseSchema complete -- " + errors + " errors, " + warnings + " warnings\r\n";
                                    }
                                    buildOutput.WriteOutputWindow(resultTXT.ToString());
                                } else if (criticalError == true) {
                                    buildOutput.WriteOutputWindow("Update DatabaseSchema complete -- 1 errors, 0 warnings\r\n");
                                }
                            }
                        }
                    } catch (System.Exception ex) {
                        buildOutput.WriteOutputWindow(productName + " failed:");
                        Exception baseEx = ex.GetBaseException();
                        if (baseEx != ex) {
                            buildOutput.WriteOutputWindow(baseEx.Message);
                            buildOutput.WriteOutputWindow(baseEx.StackTrace);
                        }
                        buildOutput.WriteOutputWindow(ex.Message);
                        buildOutput.WriteOutputWindow(ex.StackTrace);
                    } finally {
                        // Runs after success or failure: the child domain is unloaded, and if
                        // CallEnhancer returned a type its temporary files are removed through
                        // reflection.
                        references = null;
                        if (currentDomain != null) {
                            AppDomain.Unload(currentDomain);
                        }
                        if (enhType != null) {
                            if (this.verboseMode >= (int)VerboseLevels.VERB_TEMPFILEHANDLING) {
                                buildOutput.WriteOutputWindow(productName + ": Removing temporary files...");
                            }
                            // Looks up a public static parameterless RemoveTempFiles and casts its
                            // result to bool.
                            MethodInfo m = enhType.GetMethod("RemoveTempFiles", new Type[0]);
                            bool res = (bool)m.Invoke(null, new object[0]);
                            if (this.verboseMode >= (int)VerboseLevels.VERB_TEMPFILEHANDLING) {
                                buildOutput.WriteOutputWindow(productName + ": Temporary files " + (res ? "successfully" : "not") + " removed.");
                            }
                        } else {
                            // Level 2 or higher reports that no enhancer type was returned to
                            // clean up after.
                            if (this.verboseMode > (int)VerboseLevels.VERB_DEFAULTOUTPUT) {
                                if (enhanceProject) {
                                    buildOutput.WriteOutputWindow(productName + ": Unable to remove temporary directory");
                                }
                            }
                        }
                    }
                }
                // An error count from either message batch or any critical error leaves success
                // false.
                if (!(criticalError || errors != 0)) {
                    success = true;
                }
            } else {
                _project = null;
            }
            return success;
        }

        static private void AddError2EnhancerErrors(ref ArrayList enhancerErrors, string errorText, string file, int line,
                                                    VAProject project)
        {
            if (enhancerErrors == null) {
                enhancerErrors = new ArrayList();
            }
            EnhancerError ee = new EnhancerError(file, errorText);
            ee.Line = line;
            ee.Project = project != null ? project.Name : null;
            enhancerErrors.Add(ee);
        }

        /// <summary>
        /// Overwrites the output assembly with the enhanced intermediate one, then copies the
        /// matching .pdb, e.g. obj\Debug\App.dll brings obj\Debug\App.pdb. A failed assembly copy
        /// skips the .pdb, and both failures go to the output window and task list instead of
        /// throwing.
        /// </summary>
        private void CopyEnhancedFiles(string intermediateAssemblyWithPath, string outputAssemblyWithPath, string productName)
        {
            string srcPdbAssemblyName;
            string tgtPdbAssemblyName;
            bool copyOK = false;

            try {
                File.Copy(intermediateAssemblyWithPath, outputAssemblyWithPath, true);
                copyOK = true;
            } catch (System.Exception ex) {
                buildOutput.WriteOutputWindowAndTaskList(productName + ": Copy assembly file failed" + ex.ToString());
            }

            if (copyOK) {
                srcPdbAssemblyName = Path.ChangeExtension(intermediateAssemblyWithPath, ".pdb");
                tgtPdbAssemblyName = Path.ChangeExtension(outputAssemblyWithPath, ".pdb");
                if (File.Exists(srcPdbAssemblyName)) {
                    try {
                        File.Copy(srcPdbAssemblyName, tgtPdbAssemblyName, true);
                    } catch (System.Exception ex) {
                        buildOutput.WriteOutputWindowAndTaskList(productName + ": Copy pdb file failed" + ex.ToString());
                    }
                }
            }
        }
        
        ///<summary>
        /// This function return a List of assemblies properties:
        /// - Path
        /// </summary>
        internal static List<string> GetReferencedAssemblies(VAProject envProject)
        {
            // Direct references only.
            return GetReferencedAssemblies(envProject.DteProject, false);
        }

        ///<summary>
        /// This function return a List of assemblies properties:
        /// - Path, recursively if desired
        /// </summary>
        internal static List<string> GetReferencedAssemblies(VAProject envProject, bool recursive)
        {
            // With recursive set, references of referenced projects are merged in as well.
            return GetReferencedAssemblies(envProject.DteProject, recursive);
        }

        ///<summary>
        /// This function return a List of assemblies properties or reference name
        /// - Path
        /// - If desired Path of source project 
        /// </summary>
        private static List<string> GetReferencedAssemblies(Project envProject, bool recursive)
        {
            List<string> _referencedAssemblies = null;
            // The DTE project's Object is cast to VSProject, so project types whose Object is
            // something else throw here.
            VSProject vsProject = ((VSProject)envProject.Object);
            References refColl = vsProject.References;

            _referencedAssemblies = new List<string>();
            foreach (Reference reference in refColl) {
                string refPath = reference.Path;
                // References without a path are skipped, and Contains keeps each path once in
                // first-seen order.
                if (!string.IsNullOrEmpty(refPath) && !_referencedAssemblies.Contains(refPath)) {
                    _referencedAssemblies.Add(refPath);
                }

                // Project references add their source project's reference paths, again without
                // duplicates.
                if (recursive && reference.SourceProject != null) {
                    List<string> _pathAssemblies = GetReferencedAssemblies((Project)reference.SourceProject, true);
                    foreach (string s in _pathAssemblies) {
                        if (!_referencedAssemblies.Contains(s)) {
                            _referencedAssemblies.Add(s);
                        }
                    }
                }
            }
            return _referencedAssemblies;
        }

        private string GetDataDirectoryPath(VAProject _project)
        {
            // A web project path wins over the project directory.
            string webProj = _project.GetWebProjectPath();
            if (webProj != null) {
                return webProj;
            }
            return _project.GetProjectDir();
        }

        private void GetIntermediateAndOutputAssemblyPath(VAProject _project, string projectConfigName, string platformName,
                                                               ref string intermediateAssemblyWithPath, ref string outputAssemblyWithPath,
                                                               ref string fullPathOfProject)
        {
            string outputPath = null;
            string outputFileName = null;
            string intermediatePath = null;
            GetProjectProperties(_project, projectConfigName, platformName, ref fullPathOfProject, ref outputPath, ref outputFileName, ref intermediatePath);
            string projectType = _project.DteProject.Kind;

            // For this project Kind the configuration paths are returned as they are, with no
            // project directory or file name added.
            if (projectType.Equals("{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}")) {
                intermediateAssemblyWithPath = intermediatePath;
                outputAssemblyWithPath = outputPath;
                return;
            }
            // Get the intermediate assembly path

            bool csProject = projectType.Equals("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}");

            // Projects whose Kind marks them as csProject never consult the web path; others use
            // it as base when present.
            string webPath = csProject ? null : _project.GetWebProjectPath();
            if (webPath != null) {
                // Plain concatenation, so the parts need trailing separators, e.g. "C:\p\" +
                // "obj\Debug\" + "App.dll" gives "C:\p\obj\Debug\App.dll".
                intermediateAssemblyWithPath = webPath + intermediatePath + outputFileName;
            } else {
                intermediateAssemblyWithPath = fullPathOfProject + intermediatePath + outputFileName;
            }

            //Get the output assembly path
            if (!Path.IsPathRooted(outputPath)) {
                // A relative output path such as "bin\Debug\" is resolved against the project
                // directory, giving "C:\p\bin\Debug\" before the file name is appended.
                outputPath = System.IO.Path.GetFullPath(fullPathOfProject + outputPath);
            }
            outputAssemblyWithPath = outputPath + outputFileName;
        }

        internal void GetProjectProperties(VAProject project, string projectConfigName, string platformName,
                                              ref string fullPathOfProject, ref string outputPath, ref string outputFileName, ref string intermediatePath)
        {
            // Outputs start empty, so any failure below leaves empty strings rather than old
            // values.
            fullPathOfProject = "";
            outputPath = "";
            outputFileName = "";
            intermediatePath = "";
            try {
                fullPathOfProject = project.GetProjectDir();
                Configuration configuration = null;
                // Without a configuration name the active configuration is used; otherwise name
                // and platform must both match ignoring case, e.g. "debug"/"any cpu" matches
                // "Debug"/"Any CPU".
                if (projectConfigName == null) {
                    configuration = project.DteProject.ConfigurationManager.ActiveConfiguration;
                } else {
                    try {
                        foreach (object configurationProperty in project.DteProject.ConfigurationManager) {
                            Configuration c = ((Configuration)configurationProperty);
                            string name = c.ConfigurationName;
                            string plat = c.PlatformName;
                            if (name.ToUpper() == projectConfigName.ToUpper() && plat.ToUpper() == platformName.ToUpper()) {
                                configuration = c;
                                break;
                            }
                        }
                    } catch (System.Exception) {
                    }
                }

                // No match is reported and returns with empty paths.
                if (configuration == null) {
                    string productName = "Telerik Data Access";
                    buildOutput.WriteOutputWindow(productName + ": Error: Unable to get configuration for: " + projectConfigName);
                    return;
                }

                outputPath = (string)configuration.Properties.Item("OutputPath").Value;
                intermediatePath = (string)configuration.Properties.Item("IntermediatePath").Value;
                outputFileName = project.GetProjectProperty("OutputFileName");
            } catch (System.Exception) {}
        }

        /// <summary>
        /// Called during CallEnhancer to hand back the message list and error count; messages must
        /// be an ArrayList or null, or the cast throws.
        /// </summary>
        public static void ProvideResult(object messages, int numerrors)
        {
            BuildEventHandlerBase.tempEnhancerMessagesCol = (System.Collections.ArrayList)messages;
            BuildEventHandlerBase.tempEnhancerErrors = numerrors;
        }
        /// <summary>
        /// Builds a VEnhance.exe command line for display, quoting the executable, assembly,
        /// config, reference and key paths. A key file takes precedence over a key container, and
        /// the -config part is left out when no config file is found.
        /// </summary>
        public string VEnhancerParameterString(SigningInfo si)
        {
            string installDir = OpenAccessAddin80.GetInstallDir();
            string VEnhancerParametersFilename = @"""" + installDir + @"\sdk\VEnhance.exe""";
            string assembyNameParam = @" -assembly:""" + project.GetIntermediateAssemblyName() + @"""";
            string configFile = project.GetFullyQualifiedConfigFileNameNoException();
            string verbosemodeParam = @" -verboseMode:" + verboseMode;

            System.Collections.ArrayList myEnhancerErrors = new System.Collections.ArrayList();
            System.Collections.ArrayList refs = project.GetProjectReferencesWithFullyQualifiedPath(false, myEnhancerErrors);
            string referencesParam = "";
            for (int i = 0; i < refs.Count; i++) {
                referencesParam += @" -reference:""";
                referencesParam = referencesParam + myEnhancerErrors[i].ToString() + @"""";
            }
            string keyParam = "";
            if (si != null) {
                if (si.KeyFileName != null) {
                    keyParam = @" -keyFile:""" + si.KeyFileName + @"""";
                } else if (si.KeyContainerName != null) {
                    keyParam = @" -keyContainer:""" + si.KeyContainerName + @"""";
                }
            }
            return VEnhancerParametersFilename + assembyNameParam + (configFile == null ? "" : (@" -config:""" + configFile + @"""")) + verbosemodeParam + referencesParam + keyParam;
        }

        /// <summary>
        /// Builds a VSchema.exe command line for display from the current project's final assembly
        /// name; dbCreated true selects "-migrate", false selects "-create". Paths are not quoted.
        /// </summary>
        internal string VSchemaParameterString(bool dbCreated)
        {
            string installDir = OpenAccessAddin80.GetInstallDir();
            string VSchemaParametersFilename = installDir + @"\bin\VSchema.exe";
            string assemblyNameParam = @" -assembly:" + project.GetFinalAssemblyName();
            string configFile = project.GetFullyQualifiedConfigFileNameNoException();
            if (configFile != null) {
                configFile = @" -config:" + configFile;
            }
            string reset;
            if (dbCreated) {
                reset = " -migrate";
            } else {
                reset = " -create";
            }
            return VSchemaParametersFilename + assemblyNameParam + reset;
        }
        #endregion
        #endregion
    }
}
