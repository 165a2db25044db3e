/*
 * Resolves type names and `System.Type` objects to design-time `Class` descriptions, and every
 * lookup goes through `DesigntimeClass.forName`. The generic-definition lookup falls back to the
 * input class when the name can't be reduced or resolved. The `setAccessible` overloads are
 * no-ops.
 */
using System;
using Telerik.OpenAccess.Reflect;
using TeldaTor.util.classhelper;



namespace Telerik.OpenAccess.Sdk.CodeModelWrapper
{
    public class ClassHelperImpl : ClassHelper
    {
        /// <summary>
        /// The `validate` and `loader` arguments are ignored, and the lookup is always by full
        /// (non-partial) name.
        /// </summary>
        public override Class classForName(String clazz, bool validate, Object loader)
        {
            return DesigntimeClass.forName(clazz, false);
        }

        public override Class classForName(String className, bool isPartialClassName)
        {
            Class cls = DesigntimeClass.forName(className, isPartialClassName);
            return cls;
        }

        /// <summary>
        /// Any lookup failure is rethrown as `ArgumentOutOfRangeException` carrying the type name,
        /// with the original exception as inner.
        /// </summary>
        public override Class FromClass(System.Type cls)
        {
            if (cls == null)
            {
                throw new ArgumentNullException("cls");
            }
            else
            {
                try
                {                   
                    String clsname = cls.FullName;
                    return DesigntimeClass.forName(clsname, false);
                }
                catch (Exception e)
                {
                    throw new ArgumentOutOfRangeException("Unable to find/load class '" + cls.FullName + "'.", e);
                }
            }
        }

        /// <summary>
        /// Cuts the name at the first '[' after the backtick, so "List`1[[System.Int32]]" becomes
        /// "List`1". The input is returned unchanged when there is no backtick, no bracket after
        /// it, or the lookup fails.
        /// </summary>
        public override Class GetGenericTypeDefinition(Class cls)
        {
            int tickIndex = cls.getName().IndexOf('`');
            if (tickIndex < 0)
                return cls;
            int rangleIndex = cls.getName().IndexOf('[', tickIndex);
            if (rangleIndex < 0)
                return cls;
            try
            {
                return DesigntimeClass.forName(cls.getName().Substring(0, rangleIndex), false);
            }
            catch (Exception)
            {
                return cls;
            }
        }

        public override void setAccessible(Telerik.OpenAccess.Reflect.Field field, bool value)
        {
            //do nothing
        }

        public override void setAccessible(Telerik.OpenAccess.Reflect.Constructor ctor, bool value)
        {
            //do nothing
        }
    }
}
