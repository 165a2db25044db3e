namespace Telerik.OpenAccess.DSW.AddIns.ServiceGenerationAddIns
{
    using System.Collections.Generic;
    using System.Linq;

    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// Validates that an entity has one primary key defined.
    /// </summary>
    public class SinglePrimaryKeyValidator : IEntitiesValidationEngine
    {
        /// <summary>
        /// Represents the text of the validation error that represents the fact that zero PKs are defined.
        /// </summary>
        public const string NoPKDefinedError = "There is no primary key defined.";

        /// <summary>
        /// Validates that the specified entities have one primary key defined.
        /// </summary>
        /// <param name="entities">
        /// The entities to be validated.
        /// </param>
        public void Validate(IEnumerable<Entity> entities)
        {
            if (entities == null)
            {
                return;
            }

            foreach (var entity in entities)
            {
                if (entity == null || entity.Properties == null || entity.PersistentType == null)
                {
                    continue;
                }

                // The rule is exactly one identity member. A composite key of two columns fails
                // just as a missing key does.
                var pkMembers = MetadataWorker.GetIdentityMembers(entity.PersistentType).Count;

                if (pkMembers == 0)
                {
                    // The "no key" message is kept free of duplicates, but the "more than one"
                    // message is not checked the same way and can repeat across runs.
                    if (!entity.ValidationErrors.Contains(NoPKDefinedError))
                    {
                        entity.AddValidationError(NoPKDefinedError);
                    }
                }
                else if (pkMembers > 1)
                {
                    entity.AddValidationError("There are more than one primary keys defined.");
                }
            }
        }
    }
}
