using System.IO;
using System.Text;
using System.Xml;

namespace Telerik.OpenAccess.Sdk.Dom.output
{
	/// <summary>
	/// Writes documents and elements as XML text in the given format.
	/// </summary>
	public class XMLOutputter
	{
		private readonly Format format;

		public XMLOutputter()
			: this(Format.getRawFormat())
		{
		}

		public XMLOutputter(Format format)
		{
			this.format = format;
		}

		public virtual void output(Document doc, Stream stream)
		{
			using (StreamWriter writer = new StreamWriter(stream, GetEncoding(), 1024, true))
			{
				output(doc, writer);
			}
		}

		/// <summary>
		/// Writes the XML declaration and the document; the writer is flushed, not closed.
		/// </summary>
		public virtual void output(Document doc, TextWriter writer)
		{
			using (XmlWriter xml = XmlWriter.Create(writer, Settings(false)))
			{
				ToXml(doc.getRootElement()).WriteTo(xml);
			}
			writer.Flush();
		}

		public virtual string outputString(Element element)
		{
			StringBuilder sb = new StringBuilder();
			using (XmlWriter xml = XmlWriter.Create(sb, Settings(true)))
			{
				ToXml(element).WriteTo(xml);
			}
			return sb.ToString();
		}

		public virtual string outputString(Document doc)
		{
			MemoryStream stream = new MemoryStream();
			output(doc, stream);
			return GetEncoding().GetString(stream.ToArray());
		}

		/// <summary>
		/// The format's encoding; UTF-8 is written without byte order mark.
		/// </summary>
		private Encoding GetEncoding()
		{
			Encoding encoding = Encoding.GetEncoding(format.getEncoding());
			return encoding is UTF8Encoding ? new UTF8Encoding(false) : encoding;
		}

		private XmlWriterSettings Settings(bool omitDeclaration)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = omitDeclaration;
			settings.Indent = format.getIndent() != null;
			settings.IndentChars = format.getIndent() ?? "";
			settings.CloseOutput = false;
			return settings;
		}

		private static XmlElement ToXml(Element element)
		{
			return new DotNetDOMOutputter().output(element, new XmlDocument());
		}

	}
}
