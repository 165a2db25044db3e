// Stands in for the data-access runtime's fluent mapping base (Telerik.OpenAccess.Metadata.Fluent):
// the mapping class that the fluent template generates makes its model in CreateModel.
namespace Telerik.OpenAccess.Metadata.Fluent
{
    /// <summary>A model made in code by the derived mapping class.</summary>
    public abstract class FluentMetadataSource : MetadataSource
    {
    }
}
