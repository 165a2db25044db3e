using System.Collections.Generic;
using System.Xml;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public partial class RlinqContextData
    {
        public const string RlinqFilesExtension = ".rlinq";
    }

    /// <summary>
    /// Reads the parts of an rlinq document that the context data needs without loading the
    /// designer's store: the metadata container ("orm"), the entity sets of the domain container
    /// and the connection name of the model settings.
    /// </summary>
    internal static class RlinqReaderHelper
    {
        internal static MetadataContainer GetContainerFromXmlDocument(XmlDocument doc)
        {
            XmlNode orm = doc.SelectSingleNode("//*[local-name()='orm']");
            if (orm == null)
            {
                return null;
            }
            using (XmlReader reader = new XmlNodeReader(orm))
            {
                reader.MoveToContent();
                return MetadataXmlSerializer.Instance.DeserializeFromReader(reader);
            }
        }

        /// <summary>
        /// The entity set name of each type, keyed by the type name as the entity set gives it.
        /// </summary>
        internal static Dictionary<string, string> GetEndpointNames(XmlDocument doc)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (XmlElement entitySet in doc.SelectNodes("//*[local-name()='entitySetProperty']"))
            {
                string type = entitySet.GetAttribute("type");
                if (!string.IsNullOrEmpty(type) && !result.ContainsKey(type))
                {
                    result.Add(type, entitySet.GetAttribute("name"));
                }
            }
            return result;
        }

        internal static string GetConnectionNameFromXml(XmlDocument doc)
        {
            XmlNode name = doc.SelectSingleNode("//*[local-name()='ModelSettings']/*[local-name()='AppConfigConnectionPropertyName']");
            return name != null ? name.InnerText : string.Empty;
        }
    }
}
