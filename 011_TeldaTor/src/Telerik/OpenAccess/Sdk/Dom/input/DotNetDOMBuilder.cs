using System.Xml;

namespace Telerik.OpenAccess.Sdk.Dom.input
{
	/// <summary>
	/// Creates the nodes a builder makes; a subclass makes its own element and document types.
	/// </summary>
	public class DOMFactory
	{
		public virtual Element element(string name, Namespace ns)
		{
			return new Element(name, ns);
		}

		public virtual Document document(Element root)
		{
			return new Document(root);
		}
	}

	/// <summary>
	/// Builds a document from a System.Xml element, through the factory set (plain nodes by
	/// default).
	/// </summary>
	public class DotNetDOMBuilder
	{
		private DOMFactory factory = new DOMFactory();

		public virtual void setFactory(DOMFactory factory)
		{
			this.factory = factory;
		}

		public virtual Document build(XmlElement root)
		{
			return factory.document(buildElement(root));
		}

		private Element buildElement(XmlElement source)
		{
			Element element = factory.element(source.LocalName, Namespace.getNamespace(source.Prefix, source.NamespaceURI));
			foreach (XmlAttribute a in source.Attributes)
			{
				if (a.Prefix == "xmlns" || a.Name == "xmlns")
					continue;
				element.setAttribute(new Attribute(a.LocalName, a.Value, Namespace.getNamespace(a.Prefix, a.NamespaceURI)));
			}
			foreach (XmlNode node in source.ChildNodes)
			{
				switch (node.NodeType)
				{
					case XmlNodeType.Element:
						element.addContent(buildElement((XmlElement) node));
						break;
					case XmlNodeType.CDATA:
						element.addContent(new CDATA(node.Value));
						break;
					case XmlNodeType.Comment:
						element.addContent(new Comment(node.Value));
						break;
					case XmlNodeType.Text:
					case XmlNodeType.SignificantWhitespace:
						element.addContent(new Text(node.Value));
						break;
				}
			}
			return element;
		}
	}

	/// <summary>
	/// Builds a document from an XML file.
	/// </summary>
	public class DotNetBuilder
	{
		private DOMFactory factory = new DOMFactory();

		public DOMFactory Factory
		{
			get { return factory; }
			set { factory = value; }
		}

		public virtual Document build(string fileName)
		{
			XmlDocument xml = new XmlDocument();
			xml.XmlResolver = null;
			xml.Load(fileName);
			DotNetDOMBuilder builder = new DotNetDOMBuilder();
			builder.setFactory(factory);
			return builder.build(xml.DocumentElement);
		}
	}
}
