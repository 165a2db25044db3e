// Stands in for the data-access runtime's naming strategy: the names the association editor
// proposes for an association and its navigation ends.
using System.Linq;

namespace Telerik.OpenAccess.Metadata
{
    public partial interface INamingStrategy
    {
        string GetAssociationName(MetaPersistentType source, MetaPersistentType target, MetadataContainer container, bool isJoinTableAssociation);

        string GetReferencePropertyName(MetaPersistentType owner, MetaPersistentType target, MetaMember foreignKey);

        string GetReferencePropertyCollectionName(MetaPersistentType owner, MetaPersistentType target, MetaMember foreignKey);
    }

    public partial class DefaultNamingStrategy
    {
        /// <summary>The source_target name, numbered when the container already has an association of that name.</summary>
        public string GetAssociationName(MetaPersistentType source, MetaPersistentType target, MetadataContainer container, bool isJoinTableAssociation)
        {
            string name = this.GetAssociationName(source, target);
            return container == null || !this.GenerateUniqueNames ? name : SuggestNameWithANumberSuffix(name, container.Associations.Select(a => a.Name));
        }
    }
}
