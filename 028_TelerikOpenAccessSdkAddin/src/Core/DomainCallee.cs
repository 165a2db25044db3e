using System;
using System.Reflection;
using Microsoft.Win32;
using Telerik.OpenAccess.Config.References;


namespace Telerik.OpenAccess.Sdk.Addin.Core {
    /// <summary>
    /// Marked serializable so the type can be named in a delegate passed to another application
    /// domain.
    /// </summary>
    [Serializable]
    class DomainCallee {

        // Executes in Domain B

        public DomainCallee() {}
        /// <summary>
        /// Reports through domain data slots: "result" is "true", "false" or "error", and
        /// "configReq" is "true" or "false", or null if the call failed before it was set.
        /// </summary>
        public static void IsPersistentLibrary() {

            try {
                
                // Have to clear the config requirement from the current domain
                // so that getConfigRoot doesn't return leftover stuff.
                AppDomain.CurrentDomain.SetData("configReq", null);

                String assLocation = (String)AppDomain.CurrentDomain.GetData("path");
                Assembly assembly = Assembly.LoadFrom(assLocation);

                bool enhanced = false;
                object[] attributes = assembly.GetCustomAttributes(true);
                foreach (object o in attributes) {
                    // Compared by full name, so an attribute type loaded from a different copy of
                    // the runtime assembly still matches.
                    if (o.GetType().FullName == typeof(Telerik.OpenAccess.RT.EnhancedExAttribute).FullName) {
                        enhanced = true;
                        break;
                    }
                }

                {
                    String location = null;
                    bool hasConfig = ReferenceData.GetConfigRoot(assembly, ref location) != null;
                    AppDomain.CurrentDomain.SetData("configReq", hasConfig.ToString().ToLower());
                    // An assembly with a config root counts as persistent even without the
                    // enhancement attribute.
                    if (!enhanced) {
                        enhanced = hasConfig;
                    }
                    AppDomain.CurrentDomain.SetData("result", enhanced ? "true" : "false");
                }
            } catch (Exception) {

                // Loading or inspecting the assembly failed; the caller decides in the main domain.
                AppDomain.CurrentDomain.SetData("result", "error");
            }
        }


    }
}
