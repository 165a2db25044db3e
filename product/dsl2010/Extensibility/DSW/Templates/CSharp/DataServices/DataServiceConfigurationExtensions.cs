/*
 * Applies to one entity set the rights built from three permission flags; reading is always
 * granted.
 */
namespace Telerik.DataAccess.DataServices
{
    using System.Data.Services;

    /// <summary>The rights of an entity set from whether it may be inserted, updated and deleted.</summary>
    public static class DataServiceConfigurationExtensions
    {
        public static void SetAccessRules(this DataServiceConfiguration config, string entitySet, bool insert, bool update, bool delete)
        {
            EntitySetRights rights = EntitySetRights.AllRead;
            if (insert)
            {
                rights |= EntitySetRights.WriteAppend;
            }

            if (update)
            {
                // Update allows both whole replacement and merge. For example, insert and delete
                // set with update not set gives AllRead | WriteAppend | WriteDelete.
                rights |= EntitySetRights.WriteReplace | EntitySetRights.WriteMerge;
            }

            if (delete)
            {
                rights |= EntitySetRights.WriteDelete;
            }

            config.SetEntitySetAccessRule(entitySet, rights);
        }
    }
}
