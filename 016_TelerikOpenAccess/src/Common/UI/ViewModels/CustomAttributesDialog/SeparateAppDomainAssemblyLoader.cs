/*
 * Creates a child AppDomain and an instance of T inside it. Assemblies loaded for inspection then
 * stay out of the current domain and are released when Dispose unloads the child domain. The load
 * methods call through to the proxy and turn any exception into false. During construction only,
 * an AssemblyResolve handler on the current domain helps locate assemblies needed while the proxy
 * is created and unwrapped.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Policy;

namespace Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog
{
    internal class SeparateAppDomainAssemblyLoader<T> : IDisposable
        where T : AssemblyLoaderProxy
    {
        internal const string SEPARATE_APPDOMAIN_NAME = "DataAccessTemporatyAppDomain";

        private AppDomain localDomain;
        private T assemblyLoaderProxy;
        private bool resolving;

        protected internal AppDomain LocalDomain
        {
            get
            {
                return localDomain;
            }
            set
            {
                localDomain = value;
            }
        }

        protected internal T AssemblyLoaderProxy
        {
            get
            {
                return assemblyLoaderProxy;
            }
            set
            {
                assemblyLoaderProxy = value;
            }
        }

        public SeparateAppDomainAssemblyLoader()
        {
            // Attached only for the constructor and removed once the proxy exists.
            AppDomain.CurrentDomain.AssemblyResolve += this.CurrentDomain_AssemblyResolve;

            AppDomain newDomain = this.BuildChildDomain(AppDomain.CurrentDomain);
            localDomain = newDomain;

            Type loaderType = typeof(T);

            if (loaderType.Assembly != null)
            {
                // CreateInstanceFrom loads T's assembly from its file in the child domain. Unwrap
                // returns a proxy in this domain, which can require resolving that assembly here,
                // and that is why the handler is attached.
                T assLoaderProxy = (T)localDomain.CreateInstanceFrom(loaderType.Assembly.Location, loaderType.FullName).Unwrap();
                this.assemblyLoaderProxy = assLoaderProxy;
            }

            AppDomain.CurrentDomain.AssemblyResolve -= this.CurrentDomain_AssemblyResolve;
        }

        public void Dispose()
        {
            // Unloading releases every assembly loaded in the child domain; the proxy cannot be
            // used afterwards.
            AppDomain.Unload(localDomain);
        }

        public bool LoadAssemblyByName(string fullName)
        {
            try
            {
                this.assemblyLoaderProxy.LoadAssemblyByName(fullName);
            }
            catch (Exception)
            {
                // Any load failure is reported as false so the caller can try another way, as the
                // project helper does by name.
                return false;
            }

            return true;
        }
        public bool LoadAssemblyByPath(string fullPath, bool isInternallyVisible = false)
        {
            try
            {
                this.assemblyLoaderProxy.LoadAssemblyByPath(fullPath, isInternallyVisible);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }


        private AppDomain BuildChildDomain(AppDomain parentDomain)
        {
            Evidence childDomainEvidence = new Evidence(parentDomain.Evidence);
            // The child domain gets the parent's setup, so it probes the same base directory and
            // configuration.
            AppDomainSetup childDomainSetup = parentDomain.SetupInformation;
            return AppDomain.CreateDomain(SEPARATE_APPDOMAIN_NAME, childDomainEvidence, childDomainSetup);
        }

        private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Assembly.Load inside this handler can raise AssemblyResolve again for the same name;
            // the flag makes that nested call return null.
            if (this.resolving)
            {
                return null;
            }

            this.resolving = true;
            try
            {
                var assemblyLoaded = System.Reflection.Assembly.Load(args.Name);
                if (assemblyLoaded != null)
                {
                    return assemblyLoaded;
                }
            }
            catch
            {
            }
            finally
            {
                this.resolving = false;
            }

            string[] tokens = args.Name.Split(new char[] { ',' });
            string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + tokens[0].Trim() + ".dll";
            return System.Reflection.Assembly.LoadFrom(assemblyPath);
        }
    }
}
