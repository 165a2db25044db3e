/*
 * Checks each entity that has properties and a persistent type for nullable identity (primary key)
 * members, in three ways: the mapped column's nullability flag, the member's metadata type, and
 * the matching public instance property on the CLR type from GetMappedClrType. Each finding adds
 * the same ValidationMessage; a column or metadata-type finding stops checking that entity's
 * remaining key members.
 */
namespace Telerik.OpenAccess.DSW.AddIns.ServiceGenerationAddIns
{
    using System;
    using System.Linq;

    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// Validates the nullability of the primary key.
    /// </summary>
    public class NonNullablePrimaryKeyValidator : IEntitiesValidationEngine
    {
        /// <summary>
        /// Represents the validation error that is displayed in the case the entity contains a nullable primary key.
        /// </summary>
        public const string ValidationMessage = "Nullable primary keys are not supported!";

        /// <summary>
        /// Validates con the nullability of the id.
        /// </summary>
        /// <param name="entities">
        /// The entities.
        /// </param>
        public void Validate(System.Collections.Generic.IEnumerable<Entity> entities)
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

                var pkMembers = MetadataWorker.GetIdentityMembers(entity.PersistentType);

                var mappedType = this.GetMappedClrType(entity);

                // With no mapped CLR type the array is empty, so the CLR property check further
                // down is skipped and only metadata decides.
                var clrProperties = mappedType == null ? new System.Reflection.PropertyInfo[] { } : mappedType.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

                foreach (var member in pkMembers)
                {
                    // IsNullable is a nullable bool, so an unset value counts as not nullable
                    // here.
                    if (member.Column != null && member.Column.IsNullable != null && member.Column.IsNullable.Value)
                    {
                        entity.AddValidationError(ValidationMessage);
                        break;
                    }

                    // A member type that is not a MetaPrimitiveType is recognised as nullable only
                    // by its generic metadata name.
                    var memberType = member.MemberType as MetaPrimitiveType;

                    if (memberType != null)
                    {
                        if (memberType.IsNullable)
                        {
                            entity.AddValidationError(ValidationMessage);
                            break;
                        }
                    }
                    else if (member.MemberType.Name == "Nullable`1")
                    {
                        entity.AddValidationError(ValidationMessage);
                        break;
                    }

                    if (clrProperties.Length > 0)
                    {
                        var clrProperty = clrProperties.FirstOrDefault(p => p.Name == member.PropertyName);

                        // Only a property whose name equals the member's property name and whose
                        // type is a closed System.Nullable<T> is reported; for example int? has
                        // the definition Nullable`1 and is reported, while int passes. This step
                        // does not break, so each such key member adds its own message.
                        if (clrProperty == null || !(clrProperty.PropertyType.IsGenericType && clrProperty.PropertyType.GetGenericTypeDefinition().FullName == "System.Nullable`1"))
                        {
                            continue;
                        }

                        entity.AddValidationError(ValidationMessage);
                    }
                }
            }
        }

        /// <summary>
        /// The get mapped clr type.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <returns>
        /// The <see cref="Type"/>.
        /// </returns>
        protected virtual Type GetMappedClrType(Entity entity)
        {
            var config = new BackendConfiguration();
            // The context is created only to resolve metadata, with a fixed backend and provider.
            config.Runtime.OnlyMetadata = true;
            config.Backend = "MsSql";
            config.ProviderName = "System.Data.SqlClient";

            try
            {
                var context = new OpenAccessContext("dummyConString", config, entity.PersistentType.MetaDataContainer);

                return context.GetPersistentType(entity.PersistentType.FullName);
            }
            catch (OpenAccessException)
            {
            }

            // Only OpenAccessException is swallowed into null; any other exception reaches the
            // caller.
            return null;
        }
    }
}
