// Stands in for the data-access runtime's reader of configurations that travel inside an assembly
// (Telerik.OpenAccess.Config.References.ReferenceData): the "openaccess" section of a config
// embedded as a resource.
using System.IO;
using System.Reflection;
using System.Xml;

namespace Telerik.OpenAccess.Config.References
{
    public class ReferenceData
    {
        /// <summary>
        /// The "openaccess" element of the first embedded config that has one, with the resource's
        /// name as its location; null when the assembly carries none.
        /// </summary>
        public static XmlElement GetConfigRoot(Assembly assembly, ref string location)
        {
            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (!name.EndsWith(".config"))
                {
                    continue;
                }
                XmlDocument document = new XmlDocument();
                using (Stream stream = assembly.GetManifestResourceStream(name))
                {
                    document.Load(stream);
                }
                XmlElement root = document.DocumentElement.LocalName == "openaccess" ? document.DocumentElement : document.DocumentElement["openaccess"];
                if (root != null)
                {
                    location = name;
                    return root;
                }
            }
            return null;
        }
    }
}
