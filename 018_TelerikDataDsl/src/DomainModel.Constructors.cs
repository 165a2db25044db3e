/*
 * Constructors for the partial DomainModel. The Store overload resolves the store's default
 * partition for the DomainModel class, or passes null when the store is null, and chains to the
 * partition overload.
 */
namespace Telerik.Data.Dsl
{
	partial class DomainModel : DomainModelBase
	{
		public DomainModel(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainModelBase.DomainClassId) : null), propertyAssignments)
		{
		}
		public DomainModel(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{ }
	}
}
