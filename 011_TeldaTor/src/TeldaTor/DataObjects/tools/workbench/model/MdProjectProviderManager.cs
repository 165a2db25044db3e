/*
 * Keeps a process-wide table of MdProjectProvider instances keyed by arbitrary objects, where a
 * null key stands for the default entry. Lookups by a set of objects check each one in order,
 * walking up a control's parent chain, and fall back to the default provider.
 */
namespace TeldaTor.DataObjects.tools.workbench.model
{
    using System.Collections;
    using System.Windows.Forms;


    public class MdProjectProviderManager
    {
        /// <summary>
        /// Static, so every caller shares the same registrations; Hashtable returns null for a key
        /// that was never set.
        /// </summary>
        private static Hashtable providers = new Hashtable();
        /// <summary>
        /// Stands in for null because Hashtable rejects null keys; a caller passing the string
        /// "NULL_KEY" reaches the same entry.
        /// </summary>
        private static readonly object NULL_KEY = "NULL_KEY";

        /// <summary>
        /// Returns the first match in array order; if none matches, it returns the default
        /// provider, which is null if none was registered.
        /// </summary>
        public static MdProjectProvider findProjectProvider(object[] o)
        {
            for (int i = 0; i < o.Length; i++)
            {
                MdProjectProvider provider = findProjectProvider(o[i]);
                if (provider != null)
                {
                    return provider;
                }
            }
            return getDefaultProjectProvider();
        }

        private static MdProjectProvider findProjectProvider(object o)
        {
            if (o is MdProjectProvider)
            {
                return (MdProjectProvider)o;
            }
            if (o is Control)
            {
                // Checks the control itself and then each ancestor up to the top, so the nearest
                // enclosing provider wins.
                for (Control control = (Control)o; control != null; control = control.Parent)
                {
                    if (control is MdProjectProvider)
                    {
                        return (MdProjectProvider)control;
                    }
                }
            }
            return null;
        }

        public static MdProjectProvider getDefaultProjectProvider()
        {
            return getProjectProvider(NULL_KEY);
        }

        public static MdProjectProvider getProjectProvider(object key)
        {
            // Mapping null here and in setProjectProvider makes getProjectProvider(null) and
            // getDefaultProjectProvider read the same entry.
            if (key == null)
            {
                key = NULL_KEY;
            }
            return (MdProjectProvider)providers[key];
        }

        public static void setProjectProvider(MdProjectProvider projectProvider, object key)
        {
            if (key == null)
            {
                key = NULL_KEY;
            }
            providers[key] = projectProvider;
        }
    }
}
