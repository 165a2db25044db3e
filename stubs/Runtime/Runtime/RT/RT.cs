// Stands in for the data-access runtime's RT helpers: class lookup, persistent-class discovery,
// type-name resolution, property/field alias helpers and a plain set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Telerik.OpenAccess.Reflect;

namespace Telerik.OpenAccess.RT
{
    public class ClassHelper
    {
        public static Class forName(string name)
        {
            Type type = TypeResolver.ResolveTypeName(name, true);
            return new TypeClass(type);
        }

        public static Class FromClass(Type type)
        {
            return new TypeClass(type);
        }
    }

    public static class TypeResolver
    {
        /// <summary>Finds a type by name in the loaded assemblies; throws when asked to and none is found.</summary>
        public static Type ResolveTypeName(string name, bool throwOnError)
        {
            Type type = Type.GetType(name, false);
            if (type == null)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(name, false);
                    if (type != null)
                    {
                        break;
                    }
                }
            }
            if (type == null && throwOnError)
            {
                throw new TypeLoadException("Unable to find/load class '" + name + "'.");
            }
            return type;
        }
    }

    public static class PersistentClassesProvider
    {
        /// <summary>
        /// The persistent classes ([Persistent]) sorted by full name: at design time those the add-in's runtime support
        /// describes from the solution's build output (its proxy types, name to { type, is value type }), else those of
        /// the loaded assemblies.
        /// </summary>
        public static IList GetClassesSorted()
        {
            Type designTime = TypeResolver.ResolveTypeName("Telerik.OpenAccess.Sdk.Addin.API.RuntimeSupport", false);
            IDictionary proxies = designTime == null ? null : (IDictionary)designTime.GetMethod("GetProxyTypes").Invoke(null, null);
            if (proxies != null)
            {
                return proxies.Values.Cast<object[]>().Select(v => (Type)v[0]).OrderBy(t => t.FullName, StringComparer.Ordinal).ToList();
            }
            List<Type> types = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] assemblyTypes;
                try
                {
                    assemblyTypes = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    assemblyTypes = e.Types.Where(t => t != null).ToArray();
                }
                types.AddRange(assemblyTypes.Where(t => t.IsDefined(typeof(PersistentAttribute), false)));
            }
            return types.OrderBy(t => t.FullName, StringComparer.Ordinal).ToList();
        }

        public static object Value(object item)
        {
            return item;
        }

        public static int IndexOf(string fullName, IList classes)
        {
            for (int i = 0; i < classes.Count; i++)
            {
                Type type = Value(classes[i]) as Type;
                if (type != null && type.FullName == fullName)
                {
                    return i;
                }
            }
            return -1;
        }
    }

    /// <summary>The bindable properties of a persistent type, and the rules the data forms use for them.</summary>
    public class PropertyDescriptorHelper
    {
        private readonly Type rootType;

        public PropertyDescriptorHelper(Type rootType, object context, bool readOnly)
        {
            this.rootType = rootType;
            this.Context = context;
            this.ReadOnly = readOnly;
        }

        public object Context { get; private set; }

        public bool ReadOnly { get; private set; }

        /// <summary>
        /// The properties of the items reached from the root type through the accessors (a collection
        /// gives its element type); collections are left out unless asked for. No root type gives none.
        /// </summary>
        public System.ComponentModel.PropertyDescriptorCollection GetItemProperties(System.ComponentModel.PropertyDescriptor[] listAccessors, Attribute[] attributes, bool includeCollections)
        {
            Type type = this.rootType;
            foreach (System.ComponentModel.PropertyDescriptor accessor in listAccessors ?? new System.ComponentModel.PropertyDescriptor[0])
            {
                type = accessor.PropertyType == typeof(string) ? accessor.PropertyType : ElementType(accessor.PropertyType) ?? accessor.PropertyType;
            }
            if (type == null)
            {
                return System.ComponentModel.PropertyDescriptorCollection.Empty;
            }
            return new System.ComponentModel.PropertyDescriptorCollection(System.ComponentModel.TypeDescriptor.GetProperties(type, attributes).Cast<System.ComponentModel.PropertyDescriptor>()
                .Where(pd => includeCollections || pd.PropertyType == typeof(string) || pd.PropertyType == typeof(byte[]) || ElementType(pd.PropertyType) == null).ToArray());
        }

        /// <summary>The field a property stands for, named by its [FieldAlias].</summary>
        public static FieldInfo GetAliasedField(PropertyInfo property, bool throwOnError)
        {
            FieldAliasAttribute alias = Attribute.GetCustomAttribute(property, typeof(FieldAliasAttribute), true) as FieldAliasAttribute;
            FieldInfo field = alias == null ? null : property.DeclaringType.GetField(alias.FieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null && throwOnError)
            {
                throw new MissingFieldException(property.DeclaringType.FullName, alias == null ? property.Name : alias.FieldName);
            }
            return field;
        }

        /// <summary>The item type of a collection type, or null for a type that is no collection.</summary>
        public static ItemTypeAttribute DeductItemTypeFromGeneric(Type collectionType)
        {
            Type itemType = ElementType(collectionType);
            return itemType == null ? null : new ItemTypeAttribute(itemType);
        }

        private static Type ElementType(Type collectionType)
        {
            if (collectionType.IsArray)
            {
                return collectionType.GetElementType();
            }
            Type enumerable = collectionType.IsGenericType && collectionType.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? collectionType
                : collectionType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable == null ? null : enumerable.GetGenericArguments()[0];
        }

        /// <summary>A reference to another persistent class (not a primitive, string or collection).</summary>
        public static bool IsReference(Type type)
        {
            return type.IsDefined(typeof(PersistentAttribute), false);
        }
    }

    public class PureSet<T> : HashSet<T>
    {
        public PureSet()
        {
        }

        public PureSet(int capacity)
        {
        }
    }


    [AttributeUsage(AttributeTargets.Assembly)]
    public class EnhancedExAttribute : Attribute
    {
    }
}

namespace Telerik.OpenAccess
{
    // The runtime declares the attribute that generated classes name as Telerik.OpenAccess.FieldAlias.
    [AttributeUsage(AttributeTargets.Property)]
    public class FieldAliasAttribute : Attribute
    {
        public FieldAliasAttribute(string fieldName)
        {
            this.FieldName = fieldName;
        }

        public string FieldName { get; private set; }
    }
}
