using System.IO;
using System.Xml;
using TeldaTor.metadata.parser;

namespace Telerik.OpenAccess.Sdk.Dom.output
{
	/// <summary>
	/// Hands documents to a metadata parser as the XML it would read from the file.
	/// </summary>
	public class SAXOutputter
	{
		private readonly MetaDataParser handler;

		public SAXOutputter(MetaDataParser handler)
		{
			this.handler = handler;
		}

		public virtual void output(Document doc)
		{
			string xml = new XMLOutputter().outputString(doc);
			using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
			{
				this.handler.parse(reader);
			}
		}
	}
}
