// Stand-in for the data-access runtime's entity designer, namespace
// Telerik.OpenAccess.Dsl.OpenAccessDesignDomainModel: the designer's document data and its
// presentation registrations.
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;

namespace Telerik.OpenAccess.Dsl.OpenAccessDesignDomainModel
{
	public class EntityDesignerDocData
	{
		private readonly List<EntityDesignerCollection> collections = new List<EntityDesignerCollection>();

		public Store Store { get; set; }
		public IList<EntityDesignerCollection> Collections { get { return this.collections; } }
		public int CurrentCollectionIndex { get; set; }
		public string OpenAccessDesignerFullPath { get; set; }
		public string SolutionFullPath { get; set; }

		public int IndexOfCollection(string collectionName)
		{
			return this.collections.FindIndex(c => c.CollectionName == collectionName);
		}
	}

	public class PresentationData
	{
		public class ReadOnlyValueProvider : StoreRegistered<ReadOnlyValueProvider> { }

		public class UIHelpers
		{
			public class OpenMappingForClassPresenter_RequestName : StoreRegistered<OpenMappingForClassPresenter_RequestName> { }
			public class OpenModelForClassPresenter_RequestName : StoreRegistered<OpenModelForClassPresenter_RequestName> { }
			public class OpenMappingForFieldPresenter_RequestName : StoreRegistered<OpenMappingForFieldPresenter_RequestName> { }
			public class OpenModelForFieldPresenter_RequestName : StoreRegistered<OpenModelForFieldPresenter_RequestName> { }
		}
	}
}
