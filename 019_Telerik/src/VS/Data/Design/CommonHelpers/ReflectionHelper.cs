/*
 * Typed helpers over reflection. They read custom attributes of a given type from any attribute
 * provider, and keep the types from a list that implement an interface looked up by its full name.
 * They also find a public member of a type by exact name. GetAttribute is built on GetAttributes,
 * and a member returned by GetProvider can be passed to either.
 */
#region Using Directives

using System;
using System.Reflection;
using System.Collections.Generic;

#endregion

namespace Telerik.VS.Data.Design.CommonHelpers
{
    public static class ReflectionHelper
    {
        public static T GetAttribute<T>(ICustomAttributeProvider provider, bool inherit)
        {
            T[] attribute = GetAttributes<T>(provider, inherit);
            // A value is returned only when there is exactly one match; zero or several matches
            // give default(T), which is null for reference types.
            if (attribute != null && attribute.Length == 1)
            {
                return attribute[0];
            }
            else
            {
                return default(T);
            }
        }

        public static T[] GetAttributes<T>(ICustomAttributeProvider provider, bool inherit)
        {
            object[] customAttributes = null;

            customAttributes = provider.GetCustomAttributes(typeof(T), inherit);

            if (customAttributes == null)
            {
                return new T[0];
            }

            // The provider was asked only for attributes of typeof(T), so each cast matches the
            // requested type.
            return Array.ConvertAll(customAttributes, new Converter<object, T>( delegate(object attrib){ return (T)attrib; } ));
        }

        public static IList<Type> GetTypesByInterface(IList<Type> types, Type interfaceType)
        {
            List<Type> result = new List<Type>();

            // Works on a copy, so the caller's list is only read.
            List<Type> listOfInterfaces = new List<Type>(types);

            result.AddRange(listOfInterfaces.FindAll(delegate(Type type)
            {
                try
                {
                    // The interface is matched by full name, and a type that fails to load counts
                    // as not implementing it.
                    return type.GetInterface(interfaceType.FullName) != null;
                }
                catch (ReflectionTypeLoadException)
                {
                    return false;
                }
            }));

            return result;
        }

        public static ICustomAttributeProvider GetProvider<T>(string name)
        {
            // GetMembers without binding flags returns public members only, and the first ordinal
            // name match wins, so among overloads the first one returned is used.
            foreach (MemberInfo info in typeof(T).GetMembers())
            {
                if (info.Name.Equals(name, StringComparison.Ordinal))
                    return info;
            }
            
            return null;
        }
    }
}
