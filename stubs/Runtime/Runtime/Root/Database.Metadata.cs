// Stands in for the data-access runtime's database (Telerik.OpenAccess.Database): the metadata of
// the persistent classes of the assembly it was opened for, and opening it from several assemblies.
using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess
{
    public partial class Database
    {
        /// <summary>The connection named connectionId in the first assembly that configures it.</summary>
        public static Database Get(string connectionId, XmlElement references, Assembly[] assemblies)
        {
            Exception last = null;
            foreach (Assembly assembly in assemblies)
            {
                try
                {
                    return Get(connectionId, references, assembly);
                }
                catch (OpenAccessException e)
                {
                    last = e;
                }
            }
            throw last ?? new ArgumentException("No assembly given.", "assemblies");
        }

        /// <summary>The metadata of the persistent classes of the assembly.</summary>
        internal static MetadataContainer GetMetaData(Assembly assembly)
        {
            return new Database(null) { assembly = assembly }.MetaData;
        }

        /// <summary>One persistent type per persistent class, with a member per public property; the one the class names as its identity field is the identity.</summary>
        public MetadataContainer MetaData
        {
            get
            {
                MetadataContainer container = new MetadataContainer();
                foreach (Type type in this.PersistentTypes)
                {
                    MetaPersistentType metaType = new MetaPersistentType(type.Name, type.Namespace);
                    string identityField = ((PersistentAttribute)type.GetCustomAttributes(typeof(PersistentAttribute), false)[0]).IdentityField;
                    foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        metaType.Members.Add(new MetaPrimitiveMember(property.Name, property.Name, new MetaPrimitiveType(property.PropertyType)) { IsIdentity = string.Equals(property.Name, identityField, StringComparison.OrdinalIgnoreCase) });
                    }
                    container.PersistentTypes.Add(metaType);
                }
                return container;
            }
        }
    }
}
