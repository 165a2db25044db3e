using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Names derived from entities.
    /// </summary>
    public static class EntitiesUtility
    {
        /// <summary>
        /// The plural of the entity's class name, e.g. "Categories" for "Category".
        /// </summary>
        public static string GetPluralEntityName(this Entity entity)
        {
            return Inflector.Pluralize(entity.PersistentType.Name);
        }
    }
}
