// Stands in for the older core's registry of second class object factories
// (TeldaTor.DataObjects.sco.OpenAccessSCOFactoryRegistry): which factories can back a field of a
// supported collection type, and which one is the default.
using System;
using System.Collections;
using Telerik.OpenAccess.Reflect;

namespace TeldaTor.DataObjects.sco
{
    public class OpenAccessSCOFactoryRegistry
    {
        // field type name -> factory class names, the first one the default
        private static readonly Hashtable factories = new Hashtable();

        protected OpenAccessSCOFactoryRegistry()
        {
        }

        /// <summary>The default factory of the type or of its nearest registered superclass.</summary>
        public static string getDefaultMapping(Class type)
        {
            IList list = getValidSCOFactoryList(type);
            return list.Count == 0 ? null : (string)list[0];
        }

        public static IList getValidSCOFactoryList(Class type)
        {
            for (Class c = type; c != null; c = c.getSuperclass())
            {
                ArrayList list = (ArrayList)factories[c.getName()];
                if (list != null)
                {
                    return new ArrayList(list);
                }
            }
            return new ArrayList();
        }
    }
}
