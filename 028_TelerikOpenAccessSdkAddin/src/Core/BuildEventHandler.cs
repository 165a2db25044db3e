/*
 * Runs an assembly enhancer for the Visual Studio build by building a
 * VisualStudioIntegrationHelper from the caller's settings and running its cross-domain delegate
 * inside a separate AppDomain. The base class supplies the DTE object and build output through the
 * constructor. AssemblyUsage is an immutable record of an assembly's path, its project and two
 * flags.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.VSHelp;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using System.Security;

namespace Telerik.OpenAccess.Sdk.Addin.Core
{
    class BuildEventHandler : BuildEventHandlerBase
    {
        public BuildEventHandler(_DTE applicationObject, BuildOutput _buildOutput)
            :
            base(applicationObject, _buildOutput)
        {
        }

        
        protected override Type CallEnhancer(string afn, int v, string _configFile, List<string> refs, 
            AppDomain parent, 
            AppDomain use, string keyfile, string keycontainer, string lic, string licenseString)
        {
            var ExecuteHelper =
                new Sdk.Enhancer.VisualStudioIntegrationHelper(afn, v, _configFile, refs, parent, 
                    keyfile, keycontainer, lic, licenseString);
            // DoCallBack runs the delegate inside the use domain, not the current one. The parent
            // domain reaches the helper only through its constructor.
            use.DoCallBack(ExecuteHelper.GetCrossAppDomainDelegate());
            // Returns the helper's type, not anything produced by the run.
            return typeof(Sdk.Enhancer.VisualStudioIntegrationHelper);
        }
    }

    /// <summary>
    /// Marked serializable so that instances can be passed by value across AppDomain boundaries.
    /// </summary>
    [Serializable]
    sealed class AssemblyUsage
    {
        internal readonly string FullPath;
        internal readonly string ProjectName;
        internal readonly bool IsEnhanced;
        internal readonly bool IsProjectOutput;

        internal AssemblyUsage(string proj, string assPath, bool enhanced, bool projectOutput)
        {
            FullPath = assPath;
            ProjectName = proj;
            IsEnhanced = enhanced;
            IsProjectOutput = projectOutput;
        }
    }
}
