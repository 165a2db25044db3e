/*
 * Flags every entity whose persistent type has at least one derived type, attaching a validation
 * error so no WCF Data Service is generated for it. Null input, null entities and entities without
 * a persistent type are skipped silently.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.DSW
{
	public class EntitiesInheritanceValidationEngine : IEntitiesValidationEngine
	{
		 #region IEntitiesValidationEngine Members

		public void Validate(IEnumerable<Entity> entities)
		{
			if (entities == null)
			{
				return;
			}

			foreach (Entity entity in entities)
			{
				if (entity == null || entity.PersistentType == null)
				{
					continue;
				}

				// A null DerivedTypes collection counts the same as an empty one, so the entity is
				// not treated as a base class.
				bool isBaseClass = entity.PersistentType.DerivedTypes != null && entity.PersistentType.DerivedTypes.Count > 0;
				if (isBaseClass)
				{
					string errorMessage = "A WCF Data Service will not be generated for this entity cause it has derived types. Only one IQueryable property for each type hierarchy will be generated.";
					// The error is attached to the entity rather than thrown, so the loop goes on
					// and every base class in the input is flagged.
					entity.AddValidationError(errorMessage);
				}
			}
		}

		#endregion
	}
}
