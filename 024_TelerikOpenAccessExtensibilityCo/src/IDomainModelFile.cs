using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
	/// <summary>
	/// Defines the contract for the domain model file SolutionExplorer item.
	/// </summary>
	public interface IDomainModelFile : IProjectFile
	{
		/// <summary>
		/// Gets or sets a <see cref="MetadataContainer"/> representing the domain model file.
		/// </summary>
		MetadataContainer Model { get; set; }

		/// <summary>
		/// Submits the changes to the model to the underlying text model.
		/// </summary>
		void SubmitModelChanges();
	}
}
