// Stands in for the data-access runtime's database (Telerik.OpenAccess.Database): the metadata of
// the persistent classes of the assembly it was opened for (their fields), their tables as the
// config's mapping names them, and opening it from several assemblies.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Xml;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.SPI;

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

        /// <summary>The tables of the persistent classes of the assembly, as the mapping elements of its config name them.</summary>
        internal static MetadataContainer GetSchema(Assembly assembly, XmlElement[] mappings)
        {
            return new Database(null) { assembly = assembly, mappings = mappings }.Schema;
        }

        /// <summary>
        /// The tables of the persistent classes of the assembly, as their metadata maps them, with the
        /// columns the mapping has by default: the internal key "&lt;class&gt;_id" of a class without
        /// identity field and, unless its "jdbc-optimistic-locking" is other than version, the version
        /// column "voa_version". A class marked "jdbc-do-not-create-table" does not update its table.
        /// </summary>
        internal MetadataContainer Schema
        {
            get
            {
                MetadataContainer model = this.MetaData;
                foreach (MetaPersistentType type in model.PersistentTypes)
                {
                    XmlElement mapped = this.Mapped(type);
                    type.ShouldUpdateSchema = Extension(Children(mapped, "extension"), "jdbc-do-not-create-table") != "true";
                    if (!type.Members.OfType<MetaPrimitiveMember>().Any(m => m.IsIdentity))
                    {
                        type.Table.Columns.Insert(0, new MetaColumn(type.Name.ToLowerInvariant() + "_id", "int", false, null, null, null, true, false, false, null, null));
                    }
                    string locking = Extension(Children(mapped, "extension"), "jdbc-optimistic-locking");
                    if (string.IsNullOrEmpty(locking) || locking == "version")
                    {
                        type.Table.Columns.Add(new MetaColumn("voa_version", "smallint", false, null, null, null, false, false, false, null, null));
                    }
                }
                return model;
            }
        }

        /// <summary>The config's mapping element of the persistent type's class, or null.</summary>
        private XmlElement Mapped(MetaPersistentType type)
        {
            return this.mappings.SelectMany(m => Children(m, "namespace")).Where(n => n.GetAttribute("name") == type.Namespace)
                .SelectMany(n => Children(n, "class")).FirstOrDefault(c => c.GetAttribute("name") == type.Name);
        }

        private static IEnumerable<XmlElement> Children(XmlElement element, string name)
        {
            return element == null ? new XmlElement[0] : element.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == name);
        }

        private static string Extension(IEnumerable<XmlElement> elements, string key)
        {
            XmlElement extension = elements.FirstOrDefault(e => e.LocalName == "extension" && e.GetAttribute("key") == key);
            return extension == null ? null : extension.GetAttribute("value");
        }

        /// <summary>
        /// One persistent type per persistent class, with a member per persistent field (its declared
        /// instance fields but the transient and compiler-made ones) under the name of the property over
        /// it (else its own), as the classic model maps a class:
        /// the field the class names as its identity field is the identity; a reference to a persistent
        /// class is held in a column of that class's identity type. Each type has its table and each
        /// member its column, by default under the names and sizes that the config's mapping elements
        /// give (a class's "jdbc-table-name", a field's "jdbc-column-name", "jdbc-length" and
        /// "jdbc-scale"). The container has the connection's backend.
        /// </summary>
        public MetadataContainer MetaData
        {
            get
            {
                DbConnectionStringBuilder url = new DbConnectionStringBuilder { ConnectionString = this.ConnectionURL };
                object backend;
                Backend backendType;
                Enum.TryParse(url.TryGetValue("Backend", out backend) ? (string)backend : null, true, out backendType);
                MetadataContainer container = new MetadataContainer { BackendType = backendType };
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
                            FieldInfo key = IdentityKey(memberType);
                            memberType = key == null ? typeof(int?) : key.FieldType.IsValueType ? typeof(Nullable<>).MakeGenericType(key.FieldType) : key.FieldType;
                        }
                        metaType.Members.Add(new MetaPrimitiveMember(persistentField.Name, PropertyOver(persistentField) ?? persistentField.Name, new MetaPrimitiveType(memberType)) { IsIdentity = string.Equals(persistentField.Name, identityField, StringComparison.OrdinalIgnoreCase) });
                    }
                    container.PersistentTypes.Add(metaType);
                }
                MetadataContainer model = new DefaultSchemaMapper(Backend.MySql).GetDefaultMappedSchema(container, null).DefaultRelationalModel;
                foreach (MetaPersistentType type in model.PersistentTypes)
                {
                    XmlElement mapped = this.Mapped(type);
                    // A table name may name its schema ("shop.Product", as reverse mapping writes it).
                    string tableName = Extension(Children(mapped, "extension"), "jdbc-table-name") ?? type.Table.Name;
                    type.Table.SchemaName = tableName.Contains('.') ? tableName.Substring(0, tableName.LastIndexOf('.')) : type.Table.SchemaName;
                    type.Table.Name = tableName.Substring(tableName.LastIndexOf('.') + 1);
                    // The table is the mapping's: a model that holds it is not mapped again by default.
                    type.Table.UseDefaultMapping = false;
                    foreach (MetaPrimitiveMember member in type.Members.OfType<MetaPrimitiveMember>().Where(m => m.Column != null))
                    {
                        XmlElement mappedField = Children(mapped, "field").FirstOrDefault(f => f.GetAttribute("name") == member.Name);
                        IEnumerable<XmlElement> extensions = mappedField == null ? new XmlElement[0] : mappedField.GetElementsByTagName("*").OfType<XmlElement>();
                        member.Column.Name = Extension(extensions, "jdbc-column-name") ?? member.Name;
                        int size;
                        member.Column.Length = int.TryParse(Extension(extensions, "jdbc-length"), out size) ? size : member.Column.Length;
                        member.Column.Scale = int.TryParse(Extension(extensions, "jdbc-scale"), out size) ? size : member.Column.Scale;
                    }
                }
                return model;
            }
        }

        /// <summary>The name of the property over a persistent field: the first of its class whose getter reads the field (an ldfld of the field's token in the getter's IL), or null.</summary>
        private static string PropertyOver(FieldInfo field)
        {
            byte[] load = new[] { (byte)OpCodes.Ldfld.Value }.Concat(BitConverter.GetBytes(field.MetadataToken)).ToArray();
            foreach (PropertyInfo property in field.DeclaringType.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                MethodInfo getter = property.GetGetMethod(true);
                byte[] il = getter == null || getter.GetMethodBody() == null ? new byte[0] : getter.GetMethodBody().GetILAsByteArray();
                for (int i = 0; i + load.Length <= il.Length; i++)
                {
                    if (il.Skip(i).Take(load.Length).SequenceEqual(load))
                    {
                        return property.Name;
                    }
                }
            }
            return null;
        }

        /// <summary>The field that the persistent class names as its identity field, or null.</summary>
        internal static FieldInfo IdentityKey(Type type)
        {
            return PersistentFields(type).FirstOrDefault(f => string.Equals(f.Name, IdentityField(type), StringComparison.OrdinalIgnoreCase));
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
