using System.Collections.Generic;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// What a service generation engine needs: the solution, the domain model (context) with the
    /// entities chosen from it, the projects to write into and the service name.
    /// </summary>
    public class ServiceGenerationSettings
    {
        public ServiceGenerationSettings()
        {
            this.SelectedEntities = new List<Entity>();
        }

        public ISolution Solution { get; set; }

        public Context SelectedContext { get; set; }

        public List<Entity> SelectedEntities { get; set; }

        public IProject DataAccessLayerProject { get; set; }

        public IProject WebOutputProject { get; set; }

        public IProject CodeBehindProject { get; set; }

        public string ServiceName { get; set; }
    }
}
