// Stands in for the data-access runtime's database handle (Telerik.OpenAccess.Database): the metadata of the
// persistent classes of the assembly the database was opened for, and the opening over a list of assemblies.
using System.Linq;
using System.Reflection;
using System.Xml;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess
{
    public partial class Database
    {
        /// <summary>A persistent type per [Persistent] class of the assembly, a member per field it declares.</summary>
        public MetadataContainer MetaData
        {
            get
            {
                MetadataContainer container = new MetadataContainer();
                foreach (System.Type type in this.assembly == null ? new System.Type[0] : this.assembly.GetTypes().Where(t => t.IsDefined(typeof(PersistentAttribute), false)))
                {
                    MetaPersistentType persistentType = new MetaPersistentType { Name = type.Name, Namespace = type.Namespace };
                    foreach (FieldInfo info in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        persistentType.Members.Add(new MetaPrimitiveMember(info.Name, info.Name, new MetaPrimitiveType(info.FieldType)));
                    }
                    container.PersistentTypes.Add(persistentType);
                }
                return container;
            }
        }

        /// <summary>The connection as the first of the assemblies configures it.</summary>
        public static Database Get(string connectionId, XmlElement references, Assembly[] assemblies)
        {
            return Get(connectionId, references, assemblies[0]);
        }
    }
}
