/*
 * Adds a validation error to each entity whose persistent type has no identity members, as
 * reported by MetadataWorker. Null input is ignored. Entities that are null or lack a persistent
 * type or property list are skipped.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.DSW
{
	public class EntitiesPrimaryKeyValidationEngine : IEntitiesValidationEngine
	{
		#region Constants

		/// <summary>
		/// Public so other code can recognise this particular error by its text.
		/// </summary>
		public const string NoPKDefinedError = "There is no primary key defined.";

		#endregion

		 #region IEntitiesValidationEngine Members

		public void Validate(IEnumerable<Entity> entities)
		{
			if (entities == null)
			{
				return;
			}

			foreach (Entity entity in entities)
			{
				// An entity whose Properties is null is skipped even though the key count comes
				// from the persistent type.
				if (entity == null || entity.PersistentType == null || entity.Properties == null)
				{
					continue;
				}

				// An entity with a composite key, for example two identity members, gives a count
				// of 2 and passes.
				int pkCount = MetadataWorker.GetIdentityMembers(entity.PersistentType).Count;
				if (pkCount < 1)
				{
					entity.AddValidationError(NoPKDefinedError);
				}
			}
		}

		#endregion
	}
}
