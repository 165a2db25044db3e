/*
 * A single shared service lookup whose constructor registers the UI and editor services in a
 * dictionary keyed by type. GetService returns a registered entry first and only otherwise asks
 * the static ServiceProvider; it returns null while that is unset. Registering again under the
 * same type replaces the earlier entry.
 */
using System;
using System.Collections.Generic;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// The package's service locator: services registered with it first, then those of the
    /// package's service provider, which the package sets in Initialize.
    /// </summary>
    internal sealed class DslServiceLocator : IDslServiceLocator
    {
        private static readonly DslServiceLocator instance = new DslServiceLocator();
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        private DslServiceLocator()
        {
            this.RegisterService<IDslUIService>(new DslUIService());
            this.RegisterService<IDslEditorService>(new DslEditorService());
        }

        public static DslServiceLocator Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Static, so it is shared by every caller; until it is set, only the services registered
        /// here can be found.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; set; }

        public T GetService<T>() where T : class
        {
            object service;
            if (this.services.TryGetValue(typeof(T), out service))
            {
                // An entry registered under T that is not actually a T gives null here, and the
                // provider is then not consulted.
                return service as T;
            }
            return ServiceProvider == null ? null : ServiceProvider.GetService(typeof(T)) as T;
        }

        public void RegisterService<T>(object service)
        {
            this.services[typeof(T)] = service;
        }

        /// <summary>
        /// Only the instance that is registered is taken out.
        /// </summary>
        public void UnRegisterService<T>(object service)
        {
            object registered;
            // Compared by reference, so passing a different but equal object leaves the
            // registration in place.
            if (this.services.TryGetValue(typeof(T), out registered) && registered == service)
            {
                this.services.Remove(typeof(T));
            }
        }

        public IDslUIService UIService
        {
            get { return this.GetService<IDslUIService>(); }
        }

        public IDslEditorService EditorService
        {
            get { return this.GetService<IDslEditorService>(); }
        }
    }
}
