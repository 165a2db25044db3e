namespace Telerik.Data.Dsl.DslPackage
{
    using System.Collections.Generic;

    internal static class DomainModelExtensions
    {
        /// <summary>
        /// The diagrams that present the model.
        /// </summary>
        internal static IEnumerable<EntityDiagramsDiagram> GetDiagrams(this DomainModel model)
        {
            return EntityDiagramsSerializationHelper.GetDiagrams(model);
        }
    }
}
