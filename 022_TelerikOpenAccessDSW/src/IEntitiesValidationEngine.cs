using System.Collections.Generic;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Checks the entities chosen for a service and records the problems on each entity.
    /// </summary>
    public interface IEntitiesValidationEngine
    {
        void Validate(IEnumerable<Entity> entities);
    }
}
