// Stands in for the data-access runtime's metadata worker (Telerik.OpenAccess.Metadata): adding and
// removing views and constraints of the relational model.
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public partial class MetadataWorker
    {
        /// <summary>Removes the view; the types mapped to it lose their table.</summary>
        public void RemoveView(MetaView view)
        {
            foreach (MetaPersistentType type in this.Container.PersistentTypes.Where(t => t.Table == view))
            {
                type.Table = null;
            }
            this.Container.Views.Remove(view);
        }

        public void AddConstraint(MetaConstraint constraint)
        {
            if (!this.Container.Constraints.Contains(constraint))
            {
                this.Container.Constraints.Add(constraint);
            }
        }
    }
}
