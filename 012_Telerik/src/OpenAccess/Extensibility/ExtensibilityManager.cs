/*
 * Acts as the extensibility hub. It registers itself and helper services into a host service
 * container, then uses MEF to discover add-ins in this assembly, the extensibility directory and
 * that directory's direct subdirectories. When composition fills the Plugins import,
 * OnImportsSatisfied creates the UI managers and initializes them, then the plugins, passing this
 * object to each. It then serves as the service container they use, forwarding every call to the
 * wrapped container. It also gathers add-in commands on request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Design;
using System.IO;

using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Extensibility.Contracts.Extensibility;
using Telerik.VS.Data.Design;
using Telerik.Data.Dsl.DslPackage;
using System.Reflection;

namespace Telerik.OpenAccess.Extensibility
{
    public class ExtensibilityManager : IExtensibilityManager, IAddinService, IServiceContainer, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// Created on first use in OnImportsSatisfied. It stays null until composition has run.
        /// </summary>
        private List<IUserInterfaceManager> managers;

        private IServiceContainer serviceContainer;

        /// <summary>
        /// Filled by ComposeParts in the constructor with every IOpenAccessAddin export found in
        /// the catalogs.
        /// </summary>
        [ImportMany]
        internal IEnumerable<IOpenAccessAddin> Plugins { get; set; }

        IEnumerable<IOpenAccessAddin> IAddinService.Plugins { get { return Plugins; } }

        /// <summary>
        /// Services are registered before composition on purpose. ComposeParts triggers
        /// OnImportsSatisfied, which initializes managers and plugins, and those look up services
        /// such as IAddinService through this object.
        /// </summary>
        public ExtensibilityManager(IServiceContainer serviceContainer)
        {
            this.serviceContainer = serviceContainer;
            this.serviceContainer.AddService(typeof(IExtensibilityManager), this);
            this.serviceContainer.AddService(typeof(IAddinService), this);
            this.serviceContainer.AddService(typeof(IAddinUIService), DslServiceLocator.Instance.UIService);
            this.serviceContainer.AddService(typeof(ICodeGenerationHelper), new CodeGenerationHelper());


            // The aggregate holds the assembly that defines CommandGroup, plus the extensibility
            // directory and each of its direct subdirectories.
            var catalog = new AggregateCatalog();

            //Adds the current Assembly as a source of plugins
            catalog.Catalogs.Add(new AssemblyCatalog(typeof(CommandGroup).Assembly));

            //Adds a DirectoryCatalog as a source of plugins

            string path = Utils.GetAbsoluteDslExtensibilityDirPath();
            // A directory catalog scans only the DLLs at the top level of the given path.
            catalog.Catalogs.Add(new DirectoryCatalog(path));

            //DirectoryCatalog does not scan subdirectories, so each direct subdirectory is added on its own
            var subDirs = Directory.GetDirectories(path);
            foreach (var item in subDirs)
            {
                catalog.Catalogs.Add(new DirectoryCatalog(item));
            }

            // No extra export providers are supplied, so every import is satisfied only from the
            // catalog.
            var container = new CompositionContainer(catalog, new ExportProvider[] { });
            // This fills Plugins and calls OnImportsSatisfied on this instance before the
            // constructor returns.
            container.ComposeParts(this);
        }

        #region IPartImportsSatisfiedNotification Members

        /// <summary>
        /// Managers are initialized before plugins. Each call appends another
        /// SolutionExplorerManager, so running composition again would add a second one.
        /// </summary>
        public void OnImportsSatisfied()
        {
            if (managers == null)
            {
                managers = new List<IUserInterfaceManager>();
            }

            managers.Add(new SolutionExplorerManager());

            foreach (var manager in managers)
            {
                manager.Initialize(this);
            }

            foreach (var plugin in Plugins)
            {
                plugin.Initialize(this);
            }
        }

        #endregion

        #region IExtensibilityManager Members

        public IEnumerable<IUserInterfaceManager> UserInterfaceManagers
        {
            get { return managers; }
        }

        #endregion

        #region IAddinService

        /// <summary>
        /// Commands from each plugin are combined in plugin order. A plugin that returns null for
        /// the level is skipped. The result is an empty list when nothing contributes.
        /// </summary>
        IEnumerable<ICommandGroup> IAddinService.GetCommands(ContextLevels level)
        {
            List<ICommandGroup> groups = new List<ICommandGroup>();
            foreach (var plugin in Plugins)
            {
                var list = plugin.GetCommands(level);
                if (list != null)
                {
                    groups.AddRange(list);
                }
            }

            return groups;
        }
        #endregion

        #region IServiceContainer


        /// <summary>
        /// Each IServiceContainer member forwards to the wrapped container. Managers and plugins
        /// given this object therefore share the host's registrations.
        /// </summary>
        void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
        {
            serviceContainer.AddService(serviceType, callback, promote);
        }

        void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback)
        {
            serviceContainer.AddService(serviceType, callback);
        }

        void IServiceContainer.AddService(Type serviceType, object serviceInstance, bool promote)
        {
            serviceContainer.AddService(serviceType, serviceInstance, promote);
        }

        void IServiceContainer.AddService(Type serviceType, object serviceInstance)
        {
            serviceContainer.AddService(serviceType, serviceInstance);
        }

        void IServiceContainer.RemoveService(Type serviceType, bool promote)
        {
            this.serviceContainer.RemoveService(serviceType, promote);
        }

        void IServiceContainer.RemoveService(Type serviceType)
        {
            this.serviceContainer.RemoveService(serviceType);
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Lookups go to the wrapped container. This includes IAddinService, which the constructor
        /// registered as this object.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType)
        {
            return serviceContainer.GetService(serviceType);
        }

        #endregion

    }
}
