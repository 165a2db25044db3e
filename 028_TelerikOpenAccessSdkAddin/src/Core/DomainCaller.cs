using System;
using System.Collections;


namespace Telerik.OpenAccess.Sdk.Addin.Core {
    /// <summary>
    /// This domain call calls DomainCallee inside of a second domain
    /// to determine which references from our dte EnvDTE.Reference 
    /// collection support configuration requirements.
    /// </summary>
    class DomainCaller
    {
        public DomainCaller() {}
            

        internal static void CheckPersistentLibraries(ArrayList names, ArrayList paths) {

            if (names.Count == 0)
                return;

            AppDomain domain = null;
            try {
                AppDomainSetup setup = new AppDomainSetup();
                setup.LoaderOptimization = LoaderOptimization.SingleDomain;
                setup.ApplicationBase = Telerik.OpenAccess.Sdk.Addin.VersionInfo.VersionInfoManager.GetAddinPath();
                setup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                System.Security.Policy.Evidence evidence = null;
                domain = AppDomain.CreateDomain("Telerik.OpenAccess.Sdk.Addin.DomainCallee",   // Name of DomainCallee
                    evidence,
                    setup
                    );

                // Walks backwards so RemoveAt does not shift the entries still to be visited;
                // names and paths must stay index-aligned.
                for (int i = names.Count - 1; i >= 0; i--) {
                    string path = (string)paths[i];

                    // Entries with a null or empty path are kept without being checked.
                    if (path != null && path != "") {

                        // Passings all these things into DomainCallee.IsPersistentLibrary
                        domain.SetData("path", path);
                        domain.DoCallBack(new CrossAppDomainDelegate(DomainCallee.IsPersistentLibrary));
                        
                        // Retrieving this from DomainCallee.IsPersistentLibrary
                        string result = (string)domain.GetData("result");

                        // An "error" result keeps the entry, so a reference whose load failed is
                        // not dropped.
                        if (result == null || result == "false") {
                            names.RemoveAt(i);
                            paths.RemoveAt(i);
                        }
                    }
                }
            }
            finally {
                // Unloading the domain releases every assembly loaded during the checks, which
                // also runs when a callback throws.
                if (domain != null) {
                    AppDomain.Unload(domain);
                    domain = null;
                }
            }
        }

        /// <summary>
        /// This code runs in the main AppDomain to
        /// perform AppDomain based operations that are
        /// not possible while debugging when they are
        /// in the Domain callback.
        ///
        /// This avoids problems of a disconnected GUI
        /// and running code when debugging the 
        /// Reference Selector
        ///
        /// When we have a high level process like this
        /// we can consolidate lots of additional checks
        /// that we want to make at the "higher level"
        /// for the reference list before we return it
        /// in the Reference Selector.
        /// </summary>
        internal static void CheckPersistentLibraries(Hashtable referencesWithConfigReq) {

            AppDomain domain = null;
            try {
                AppDomainSetup setup = new AppDomainSetup();
                setup.LoaderOptimization = LoaderOptimization.SingleDomain;
                setup.ApplicationBase = Telerik.OpenAccess.Sdk.Addin.VersionInfo.VersionInfoManager.GetAddinPath();
                setup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                System.Security.Policy.Evidence evidence = null;
                domain = AppDomain.CreateDomain("Telerik.OpenAccess.Sdk.Addin.DomainCallee",   // Name of DomainCallee
                    evidence,
                    setup
                    );

				// Keys are copied first because the table is modified inside the loop, which would
				// invalidate a live key enumeration.
				object[] keys = new object[referencesWithConfigReq.Count];
				referencesWithConfigReq.Keys.CopyTo(keys, 0);

				for (int i = referencesWithConfigReq.Count - 1; i >= 0; i--) {
					object key = keys[i];

                    //Using EnvDTE.Project to check if its an OA project in the calldee
                    EnvDTE.Project dProject = null;

					// Passings all these things into DomainCallee.IsPersistentLibrary
					string configReqKey2 = null;
					// Website projects expose VsWebSite references; all other keys are assumed to
					// be VSLangProj references and a different type throws here.
					if (key is VsWebSite.AssemblyReference) {
						dProject = ((VsWebSite.AssemblyReference)key).ReferencedProject;
						configReqKey2 = ((VsWebSite.AssemblyReference)key).FullPath;
					} else {
						dProject = ((VSLangProj.Reference)key).SourceProject;
						configReqKey2 = ((VSLangProj.Reference)key).Path;
					}

                    domain.SetData("path", configReqKey2);
                    domain.DoCallBack(new CrossAppDomainDelegate(DomainCallee.IsPersistentLibrary));

					// Retrieving this from DomainCallee.IsPersistentLibrary
                    string result = (string)domain.GetData("result");
                    // Read together with result because a failed callee leaves configReq null.
                    string configReq = (string)domain.GetData("configReq");

                    //If DoCallBack failed we will get error as the resuslt
                    if (result == "error" || (result == "true" && configReq == null)) {

                         string isOARef="true";
                         if (dProject != null && dProject.Name != null) {
                            // we will know it is a Oa project by checking for 
                            // our DLL in the references of the OA project
                             Addin.VASolution solution = Addin.VSAddin.OpenAccessAddin80.TheAddin.Solution;
                             isOARef = solution.isOpenAccessProject(dProject)? "true" : "false";

                         } else {

                            // if there is no assocoated Project
                            // then it doesn't have configs...
                            isOARef = "false";
                         }

                         // Only an error result is replaced; a "true" result stays true and only
                         // its config flag is filled in.
                         if (result == "error")
                             result = isOARef;

                         configReq = isOARef;
						
                    }


                    // Surviving keys map to a bool telling whether configuration is required; a
                    // failed callback that is resolved to a non-OpenAccess project gives "false"
                    // here and is removed.
                    if (result == null || result == "false") {
						referencesWithConfigReq.Remove(key);
                    } else {
                        referencesWithConfigReq[key] = (configReq == "true");
                    }

                }
            }
            finally {
                if (domain != null) {
                    AppDomain.Unload(domain);
                    domain = null;
                }
            }
        }

    }
}
