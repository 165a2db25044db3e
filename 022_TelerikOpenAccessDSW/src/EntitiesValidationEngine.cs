/*
 * Adds a validation error to every entity whose persistent type uses the Horizontal inheritance
 * strategy or is marked Abstract, so no WCF service is generated for it. Null input, null entities
 * and entities without a persistent type are skipped.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
	public class EntitiesValidationEngine : IEntitiesValidationEngine
	{
		#region IEntitiesValidationEngine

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

				const string errorMessage = "A generation of Wcf service will not be performed for this entity cause its inheritance modifier is 'Abstract' or its inheritance strategy is 'Horizontal'.";
				// Either condition alone is enough, and an entity meeting both still gets only one
				// error.
				if (entity.PersistentType.InheritanceStrategy == InheritanceStrategy.Horizontal || entity.PersistentType.TypeInheritanceModifier == Telerik.OpenAccess.Metadata.TypeInheritanceModifier.Abstract)
				{
					entity.AddValidationError(errorMessage);
				}
			}

			return;
		}
		#endregion
	}
}
