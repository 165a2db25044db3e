namespace Telerik.OpenAccess.DSW.AddIns.ServiceGenerationAddIns
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// Validates entity names.
    /// </summary>
    public class EntityNameValidator : IEntitiesValidationEngine
    {
        /// <summary>
        /// Represents the maximum permitted length of an name.
        /// </summary>
        public const int NameMaxLenght = 480;

        /// <summary>
        /// Represents the validation error that display that the name is invalid. 
        /// Names may not be <see cref="System.String.Empty" /> or contain only whitespace characters.
        /// </summary>
        public const string EmptyNameValidationError = "Entity name should not be empty or whitespace;";

        /// <summary>
        /// Represents the validation error that display that the name does not comply with ECMA standard.
        /// </summary>
        public const string NotCompliantNameValidationError = "Entity name or mapped type name is not compliant with ECMA specification for Data Services Metadata;";

        /// <summary>
        /// Represents the validation error that display that the name is invalid because it starts with under score. 
        /// </summary>
        public const string NameStartsWithUnderscoreValidationError = "Entity name and mapped type name should not start with underscore ('_');";

        /// <summary>
        /// Represents the validation error that display that the name is invalid because it has more than <see cref="NameMaxLenght"/> symbols.
        /// </summary>
        public const string TooLongNameValidationError = "Entity name or mapped type name is too long;";

        /// <summary>
        /// Represents the validation error that display that the property name is invalid because it starts with underscore '_'.
        /// </summary>
        /// <remarks>
        /// {0} -> the property name..
        /// </remarks>
        public const string PropertyNameStartsWithUnderscoreError = "Property name '{0}' should not start with underscore '_');";

        /// <summary>
        /// Represents the validation error that display that the property name does not comply with ECMA standard.
        /// </summary>
        /// <remarks>
        /// {0} -> the property name..
        /// </remarks>
        public const string PropertyNameNotCompliantError = "Property name '{0}' is not compliant with ECMA specification for Data Services Metadata;";

        /// <summary>
        /// Represents the validation error that display that the name is invalid because it has more than <see cref="NameMaxLenght"/> symbols.
        /// </summary>
        /// <remarks>
        /// {0} -> the property name..
        /// </remarks>
        public const string PropertyNameTooLong = "Property name '{0}' is too long;";

        /// <summary>
        /// Represents the validation error that display that the a property has no name.
        /// </summary>
        public const string PropertyNameEmptyError = "Entity contains a property with no name;";

        /// <summary>
        /// The name pattern.
        /// </summary>
        private static readonly Regex namePattern = new Regex(@"^[\p{L}\p{Nl}][\p{L}\p{Nl}\p{Nd}\p{Mn}\p{Mc}\p{Pc}\p{Cf}]{0,}$", RegexOptions.Compiled);

        /// <summary>
        /// Validates an enumeration of entities.
        /// </summary>
        /// <param name="entities">
        /// The entities.
        /// </param>
        public void Validate(IEnumerable<Entity> entities)
        {
            // A null sequence is ignored rather than treated as an error, so callers may pass null
            // when there is nothing to check.
            if (entities == null)
            {
                return;
            }

            // Count and ElementAt re-enumerate the sequence on each pass, so the sequence has to
            // yield the same entities in the same order every time it is enumerated.
            for (var entityIndex = 0; entityIndex < entities.Count(); entityIndex++)
            {
                var entity = entities.ElementAt(entityIndex);

                // Entities that lack properties or a persistent type are skipped, and they get no
                // validation error from this validator.
                if (entity == null || entity.Properties == null || entity.PersistentType == null)
                {
                    continue;
                }

                var entityPropertyName = entity.PersistentType.Name;
                // The mapped CLR type name is checked only while the entity has no errors at all,
                // including errors added earlier by other validators. Otherwise the same message
                // would be added twice.
                if (ValidateEntityName(ref entity, entityPropertyName))
                {
                    var mappedType = this.GetMappedClrType(entity);
                    if (mappedType != null)
                    {
                        ValidateEntityName(ref entity, mappedType.Name);
                    }
                }

                // Property names are checked whatever the outcome of the name checks, so one
                // entity can collect both name errors and property errors.
                foreach (var member in entity.PersistentType.GetMembers(true))
                {
                    var prop = member.PropertyName;
                    this.ValidatePropertyNames(ref entity, prop);
                }
            }
        }

        /// <summary>
        /// Tries to construct a metadata container for the mapped entity, and then retrieve the CLR type for it.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <returns>
        /// The <see cref="Type"/>.
        /// </returns>
        protected virtual Type GetMappedClrType(Entity entity)
        {
            // The configuration is metadata-only, so the connection string is never used to open a
            // connection. The backend and provider are still set so that the context can be built.
            var config = new BackendConfiguration();
            config.Runtime.OnlyMetadata = true;
            config.Backend = "MsSql";
            config.ProviderName = "System.Data.SqlClient";

            try
            {
                // A failure to build the metadata context is treated as "no mapped type", and the
                // caller then skips the second name check.
                var context = new OpenAccessContext("dummyConString", config, entity.PersistentType.MetaDataContainer);
                return context.GetPersistentType(entity.PersistentType.FullName);
            }
            catch (OpenAccessException)
            {
            }

            return null;
        }

        /// <summary>
        /// Validates the entity name. Adds validation errors and sets the IsValid property accordingly.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// true if there are no validation errors.
        /// </returns>
        private bool ValidateEntityName(ref Entity entity, string name)
        {
            // Returning true here lets the caller go on to check the mapped type name, even though
            // this entity already has an error.
            if (string.IsNullOrWhiteSpace(name))
            {
                entity.AddValidationError(EmptyNameValidationError);
                return true;
            }

            // An underscore-prefixed name fails the pattern, so only the underscore message is
            // shown for it, not the generic one as well.
            if (!namePattern.IsMatch(name))
            {
                if (name.StartsWith("_"))
                {
                    entity.AddValidationError(NameStartsWithUnderscoreValidationError);
                }
                else
                {
                    entity.AddValidationError(NotCompliantNameValidationError);
                }
            }

            // The length check is separate from the pattern check, so a name of 481 valid letters
            // gets only the too-long error.
            if (name.Length > NameMaxLenght)
            {
                entity.AddValidationError(TooLongNameValidationError);
            }

            // This counts every error on the entity, not just the ones added by this call.
            return entity.ValidationErrors.Count() == 0;
        }

        /// <summary>
        /// Validates the property name.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <param name="propName">
        /// The prop name.
        /// </param>
        private void ValidatePropertyNames(ref Entity entity, string propName)
        {
            // Empty names return early because the pattern and length checks would add nothing
            // useful.
            if (string.IsNullOrWhiteSpace(propName))
            {
                entity.AddValidationError(PropertyNameEmptyError);
                return;
            }

            if (!namePattern.IsMatch(propName))
            {
                if (propName.StartsWith("_"))
                {
                    entity.AddValidationError(string.Format(PropertyNameStartsWithUnderscoreError, propName));
                }
                else
                {
                    entity.AddValidationError(string.Format(PropertyNameNotCompliantError, propName));
                }
            }

            // The length limit for property names is the same 480 characters used for entity
            // names.
            if (propName.Length > NameMaxLenght)
            {
                entity.AddValidationError(string.Format(PropertyNameTooLong, propName));
            }
        }
    }
}
