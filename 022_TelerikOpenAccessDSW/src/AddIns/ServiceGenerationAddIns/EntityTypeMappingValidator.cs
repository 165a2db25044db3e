namespace Telerik.OpenAccess.DSW.AddIns.ServiceGenerationAddIns
{
    using System.Collections.Generic;

    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// Validates that entities have clr type with the same name, that is mapped properly.
    /// </summary>
    public class EntityTypeMappingValidator : IEntitiesValidationEngine
    {
        /// <summary>
        /// Represents the design-time error that is of the type is not mapped to a table or view.
        /// </summary>
        public const string TypeIsNotMappedToTable = "Type is not mapped to a table or view!";

        /// <summary>
        /// Represents the design time error that is shown if the member is not mapped to a column.
        /// </summary>
        /// <remarks>{0} -> the member name.</remarks>
        public const string MemberIsNotMappedToColumn = @"Member '{0}' is not mapped to a column;";

        /// <summary>
        /// Validates an enumeration of entities.
        /// </summary>
        /// <param name="entities">
        /// The entities.
        /// </param>
        public void Validate(IEnumerable<Entity> entities)
        {
            if (entities == null)
            {
                return;
            }

            foreach (var entity in entities)
            {
                // Entities without properties or a persistent type are skipped silently and keep
                // whatever errors they already have.
                if (entity == null || entity.Properties == null || entity.PersistentType == null)
                {
                    continue;
                }

                var type = entity.PersistentType;

                // A type that uses default mapping passes even with no table, because its table is
                // not set explicitly.
                if (!type.UseDefaultMapping && type.Table == null)
                {
                    entity.AddValidationError(TypeIsNotMappedToTable);
                }

                // Its members are held to the same rule: each needs its column unless the type uses
                // default mapping.
                foreach (var property in entity.PrimitiveProperties)
                {
                    if (!type.UseDefaultMapping && ((MetaPrimitiveMember)property.PersistentMember).Column == null)
                    {
                        entity.AddValidationError(string.Format(MemberIsNotMappedToColumn, property.Name));
                    }
                }
            }
        }
    }
}
