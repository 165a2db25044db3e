// Stands in for the data-access runtime's model file source: the model (the orm element of a
// .rlinq) read with the metadata XML serializer from the resource of an assembly that holds the file.
using System.IO;
using System.Reflection;
using System.Xml;

namespace Telerik.OpenAccess.Metadata
{
    public class XmlMetadataSource : XmlMetadataSourceBase
    {
        private readonly Assembly assembly;
        private readonly string resourceName;

        public XmlMetadataSource(Assembly assembly, string resourceName)
        {
            this.assembly = assembly;
            this.resourceName = resourceName;
        }

        protected override MetadataContainer CreateModel()
        {
            XmlDocument model = new XmlDocument();
            using (Stream stream = this.assembly.GetManifestResourceStream(this.resourceName))
            {
                model.Load(stream);
            }
            return MetadataXmlSerializer.Instance.DeserializeFromReader(new XmlNodeReader(model.SelectSingleNode("//*[local-name()='orm']")));
        }
    }
}
