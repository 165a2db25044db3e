// Stand-in for the data-access runtime's entity designer, namespace
// Telerik.OpenAccess.Design.Wizard.NextStepAction: the designer's domain model, its constraints
// (registered on a store) and the backend's generation events.
using System;
using Microsoft.VisualStudio.Modeling;

namespace Telerik.OpenAccess.Design.Wizard.NextStepAction
{
	// A rule, constraint or provider registers one instance of itself in the store's property bag.
	public abstract class StoreRegistered<T> where T : StoreRegistered<T>, new()
	{
		public static void Register(Store store)
		{
			store.PropertyBag[typeof(T)] = new T();
		}
	}

	public class Name_MatchMustFollowCSharpIdentifierRulesConstraint : StoreRegistered<Name_MatchMustFollowCSharpIdentifierRulesConstraint> { }
	public class Name_MatchMustFollowVisualBasicIdentifierRulesConstraint : StoreRegistered<Name_MatchMustFollowVisualBasicIdentifierRulesConstraint> { }
	public class GreaterThanOrEqualToZeroConstraint : StoreRegistered<GreaterThanOrEqualToZeroConstraint> { }
	public class NonZeroConstraint : StoreRegistered<NonZeroConstraint> { }
	public class MustBeLessThanOrEqualToYConstraint : StoreRegistered<MustBeLessThanOrEqualToYConstraint> { }
	public class LastPartOfPlatformShouldMatchDevicePlatformDisplayNameConstraint : StoreRegistered<LastPartOfPlatformShouldMatchDevicePlatformDisplayNameConstraint> { }
	public class SelectionValuesMustBeSpecifiedConstraint : StoreRegistered<SelectionValuesMustBeSpecifiedConstraint> { }

	public class EntityDomainModel : DomainModel
	{
		public EntityDomainModel(Store store) : base(store, new Guid("5b6c2f44-1f2e-4c63-9a57-0d3e5e1e7a10")) { }

		public string SaveObjectsRelativePath { get; set; }
		public bool CSharpSupportsSensitiveDataOption { get; set; }
		public bool VisualBasicSupportsSensitiveDataOption { get; set; }
	}

	public class EntityDesignerCollection
	{
		public EntityDesignerCollection(string collectionName)
		{
			this.CollectionName = collectionName;
		}

		public string CollectionName { get; private set; }
	}

	public interface IVsEntityDesignerBackend
	{
	}

	public interface IVsEntityDesignerBackendEvents
	{
		void Generating(int reserved);
		void Generated(int reserved);
	}

	public static class VSHelpers
	{
		public static T GetService<T>(Type serviceType) where T : class
		{
			return Microsoft.VisualStudio.Shell.Package.GetGlobalService(serviceType) as T;
		}
	}
}
