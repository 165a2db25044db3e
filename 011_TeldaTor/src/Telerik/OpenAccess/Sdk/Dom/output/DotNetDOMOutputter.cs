using System.Xml;

namespace Telerik.OpenAccess.Sdk.Dom.output
{
	/// <summary>
	/// Copies a document into a System.Xml document. Elements without a namespace of their own are
	/// put into the namespace given to the outputter.
	/// </summary>
	public class DotNetDOMOutputter
	{
		private readonly string defaultNamespace;

		public DotNetDOMOutputter()
			: this(null)
		{
		}

		public DotNetDOMOutputter(string defaultNamespace)
		{
			this.defaultNamespace = defaultNamespace ?? "";
		}

		/// <summary>
		/// Returns the copy of the root element, appended to xmlDoc when it has no root yet.
		/// </summary>
		public virtual XmlElement output(Document doc, XmlDocument xmlDoc)
		{
			XmlElement root = output(doc.getRootElement(), xmlDoc);
			if (xmlDoc.DocumentElement == null)
				xmlDoc.AppendChild(root);
			return root;
		}

		public virtual XmlElement output(Element element, XmlDocument xmlDoc)
		{
			Namespace ns = element.getNamespace();
			XmlElement result = ns.URI.Length == 0
				? xmlDoc.CreateElement(element.getName(), defaultNamespace)
				: xmlDoc.CreateElement(ns.Prefix, element.getName(), ns.URI);
			foreach (Attribute attribute in element.getAttributes())
			{
				Namespace ans = attribute.getNamespace();
				XmlAttribute a = ans.URI.Length == 0 ? xmlDoc.CreateAttribute(attribute.getName()) : xmlDoc.CreateAttribute(ans.Prefix, attribute.getName(), ans.URI);
				a.Value = attribute.getValue();
				result.Attributes.Append(a);
			}
			foreach (Content c in element.getContent())
			{
				if (c is Element)
				{
					// An element the workbench model keeps but does not write to its file is left out.
					if (!(c is TeldaTor.DataObjects.tools.workbench.model.MdElement) || ((TeldaTor.DataObjects.tools.workbench.model.MdElement) c).SaveElement)
						result.AppendChild(output((Element) c, xmlDoc));
				}
				else if (c is CDATA)
					result.AppendChild(xmlDoc.CreateCDataSection(c.getValue()));
				else if (c is Comment)
					result.AppendChild(xmlDoc.CreateComment(c.getValue()));
				else
					result.AppendChild(xmlDoc.CreateTextNode(c.getValue()));
			}
			return result;
		}
	}
}
