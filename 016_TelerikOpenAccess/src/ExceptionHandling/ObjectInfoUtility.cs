/*
 * Describes an arbitrary object through reflection as a tree of info objects, so it can be stored
 * or sent. GetObjectInformation picks the kind of node: primitive-like values become text,
 * enumerables become a list of item nodes, and other objects become a node with member entries.
 * GetObjectPropertyInformation builds those member entries and calls back into
 * GetObjectInformation for each value. A depth counter passed through these mutual calls stops the
 * descent. The two public static fields change the behaviour of every call in the process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Provides methods for gathering info about any type of object.
    /// </summary>
    public static class ObjectInfoUtility
    {
        /// <summary>
        /// Default Maximum level of reflection on complex types.
        /// </summary>
        public static int MaxReflectionLevelOnComplexTypes = 2;

        /// <summary>
        /// List of propery names to be skipped from the serialization process.
        /// </summary>
        public static List<string> ExcludedPropertyNames = new List<string>() { "TargetSite", "Data" };

        /// <summary>
        /// Gets information describing any object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>etails about the object.</returns>
        public static ObjectInfo GetObjectInformation(object obj)
        {
            return GetObjectInformation(0, obj);
        }

        internal static ObjectInfo GetObjectInformation(int detailsLevel, object obj)
        {
            // The depth is checked before it is raised. With the default limit of 2, the root, its
            // members and their members are described, while members one level further keep their
            // name but get a null Value. A null object also gives null.
            if (obj == null || detailsLevel > MaxReflectionLevelOnComplexTypes)
            {
                return null;
            }

            detailsLevel++;

            var type = obj.GetType();

            // String is tested here, before the IEnumerable branch, so text stays one value
            // instead of becoming a list of chars.
            if (type.IsPrimitive || obj is string || obj is decimal || obj is Guid)
            {
                PrimitiveObjectInfo result = new PrimitiveObjectInfo() { Type = type.FullName, AssemblyQualifiedName = type.AssemblyQualifiedName, Value = (obj == null ? "NULL" : obj.ToString()) };
                return result;
            }

            var enumerable = obj as IEnumerable;
            if (enumerable != null)
            {
                var result = new MultiComplexObjectInfo() { Type = type.FullName, AssemblyQualifiedName = type.AssemblyQualifiedName };
                foreach (var item in enumerable)
                {
                    result.Items.Add(GetObjectInformation(detailsLevel, item));
                }

                return result;
            }

            SingleComplexObjectInfo complexResult = null;
            // Exceptions restart the depth at 0 for their own members. An exception found deep in
            // a graph, such as an InnerException, therefore gets the full depth budget again from
            // that point.
            if (obj is Exception)
            {
                complexResult = new SingleComplexObjectInfo() { Type = type.FullName, AssemblyQualifiedName = type.AssemblyQualifiedName, Properties = GetObjectPropertyInformation(0, obj) };
            }
            else
            {
                complexResult = new SingleComplexObjectInfo() { Type = type.FullName, AssemblyQualifiedName = type.AssemblyQualifiedName, Properties = GetObjectPropertyInformation(detailsLevel, obj) };
            }
            return complexResult;
        }

        internal static List<ObjectPropertyInfo> GetObjectPropertyInformation(int detailsLevel, object obj)
        {
            if (obj == null)
            {
                return Enumerable.Empty<ObjectPropertyInfo>().ToList();
            }

            List<ObjectPropertyInfo> result = new List<ObjectPropertyInfo>();

            PropertyInfo[] allProperties = null;
            FieldInfo[] fields = null;
            try
            {
                allProperties = obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
                fields = obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            }
            catch (System.Reflection.TargetInvocationException)
            {
            }
            foreach (var propertyInfo in allProperties)
            {
                if (propertyInfo.CanRead && propertyInfo.GetIndexParameters().Length == 0)
                {
                    // A null ExcludedPropertyNames excludes nothing. The listed names apply to
                    // properties of every type, not only exceptions, and are not applied to the
                    // fields read below.
                    if ((ExcludedPropertyNames == null) || !ExcludedPropertyNames.Contains(propertyInfo.Name))
                    {
                        object value = null;
                        // Only TargetInvocationException is caught here; reflection wraps an
                        // exception thrown by the getter in it. The property is then recorded with
                        // a null value.
                        try
                        {
                            value = propertyInfo.GetValue(obj, null);
                        }
                        catch (System.Reflection.TargetInvocationException)
                        { 
                        }
                        result.Add(new ObjectPropertyInfo() { Name = propertyInfo.Name, Value = GetObjectInformation(detailsLevel, value) });
                    }
                }
            }

            foreach (var fieldInfo in fields)
            {
                object value = null;
                try
                {
                    value = fieldInfo.GetValue(obj);
                }
                catch (System.Reflection.TargetInvocationException)
                {
                }
                result.Add(new ObjectPropertyInfo() { Name = fieldInfo.Name, Value = GetObjectInformation(detailsLevel, value) });
            }

            return result;
        }
    }
}
