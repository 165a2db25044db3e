// Stand-in for the modeling package's service container (ModelingPackage over the shell's Package):
// the shell's Package keeps services by Type.GUID, and under Mono a type without a Guid attribute
// has the empty GUID, so all such services would share one entry. The package keeps the services
// added to it by their type and asks the shell's Package for the others.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public abstract partial class ModelingPackage : IServiceContainer
	{
		private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

		public new object GetService(Type serviceType)
		{
			object service;
			if (this.services.TryGetValue(serviceType, out service))
			{
				ServiceCreatorCallback callback = service as ServiceCreatorCallback;
				return callback == null ? service : (this.services[serviceType] = callback(this, serviceType));
			}
			service = base.GetService(serviceType);
			// Under Mono every type without a Guid attribute finds the shell's menu command service; only a service of the type asked for is given.
			return serviceType.GUID != Guid.Empty || serviceType.IsInstanceOfType(service) ? service : null;
		}

		void IServiceContainer.AddService(Type serviceType, object serviceInstance) { this.services.Add(serviceType, serviceInstance); }
		void IServiceContainer.AddService(Type serviceType, object serviceInstance, bool promote) { this.services.Add(serviceType, serviceInstance); }
		void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback) { this.services.Add(serviceType, callback); }
		void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) { this.services.Add(serviceType, callback); }
		void IServiceContainer.RemoveService(Type serviceType) { this.services.Remove(serviceType); }
		void IServiceContainer.RemoveService(Type serviceType, bool promote) { this.services.Remove(serviceType); }
	}
}
