// Stands in for the data-access runtime's database (Telerik.OpenAccess.Database): the metadata of
// the persistent classes of the assembly it was opened for (their fields), and opening it from
// several assemblies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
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

        /// <summary>
        /// One persistent type per persistent class, with a member per persistent field (its declared
        /// instance fields but the transient and compiler-made ones), as the classic model maps a class:
        /// the field the class names as its identity field is the identity; a reference to a persistent
        /// class is held in a column of that class's identity type.
        /// </summary>
        public MetadataContainer MetaData
        {
            get
            {
                MetadataContainer container = new MetadataContainer();
                List<Type> persistentTypes = this.PersistentTypes.ToList();
                foreach (Type type in persistentTypes)
                {
                    MetaPersistentType metaType = new MetaPersistentType(type.Name, type.Namespace);
                    string identityField = IdentityField(type);
                    foreach (FieldInfo persistentField in PersistentFields(type))
                    {
                        Type memberType = persistentField.FieldType;
                        if (persistentTypes.Contains(memberType))
                        {
                            FieldInfo key = PersistentFields(memberType).FirstOrDefault(f => string.Equals(f.Name, IdentityField(memberType), StringComparison.OrdinalIgnoreCase));
                            memberType = key == null ? typeof(int?) : key.FieldType.IsValueType ? typeof(Nullable<>).MakeGenericType(key.FieldType) : key.FieldType;
                        }
                        metaType.Members.Add(new MetaPrimitiveMember(persistentField.Name, null, new MetaPrimitiveType(memberType)) { IsIdentity = string.Equals(persistentField.Name, identityField, StringComparison.OrdinalIgnoreCase) });
                    }
                    container.PersistentTypes.Add(metaType);
                }
                return container;
            }
        }

        private static string IdentityField(Type type)
        {
            return ((PersistentAttribute)type.GetCustomAttributes(typeof(PersistentAttribute), false)[0]).IdentityField;
        }

        private static IEnumerable<FieldInfo> PersistentFields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(f => !f.IsDefined(typeof(TransientAttribute), false) && !f.IsDefined(typeof(CompilerGeneratedAttribute), false));
        }
    }
}
