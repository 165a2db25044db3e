/*
 * Looks up, creates, updates and removes child elements of an XmlNode. GetXmlElement and
 * GetXmlElementById funnel into GetXmlElementByAttrKey, which takes the first child with a given
 * name, then scans it and its following siblings for a matching attribute, optionally adding the
 * element when none matches. Elements created here named openaccess get a fixed namespace; all
 * others inherit the parent's namespace.
 */
using System;
using System.Collections;
using System.Xml;

namespace Telerik.OpenAccess.Sdk.Addin.Xml
{
	internal class XmlHelper
	{
		private XmlHelper()
		{
		}

		internal static XmlNode GetXmlElement(XmlNode parentNode, string elementName, bool create, bool prepend)
		{
			// Passes a null id, so this returns the first child named elementName or, with create
			// set, a new empty one.
			XmlNode node = GetXmlElementById(parentNode, elementName, null, create, prepend);

			return node;
		}

		public static string GetXmlAttribute(XmlElement element, string attrName)
		{
			XmlAttribute atrib = null;
			if ((atrib = element.Attributes[attrName]) != null)
			{
				return atrib.Value;
			}
			return null;
		}

		internal static XmlNode GetXmlElementById(XmlNode parentNode, string elementName, string idAttrValue, bool create, bool prepend)
		{
			string key = "id";
			XmlNode node = GetXmlElementByAttrKey(parentNode, elementName, key, idAttrValue, create, prepend);

			return node;
		}

		internal static XmlNode GetXmlElementByAttrKey(XmlNode parentNode, string elementName, string attrKey, string attrValue, bool create, bool prepend)
		{
			XmlNode node = null;
			if (parentNode != null)
			{
				// The indexer returns the first child element with this name; the loop then walks
				// every following sibling regardless of its name.
				node = parentNode[elementName];

				while (node != null)
				{
					// A null attrValue accepts that first named child at once.
					if (attrValue == null)
					{
						break;
					}
					XmlElement elem = node as XmlElement;
					if (elem != null)
					{
						XmlAttribute atrib = null;
						if ((atrib = elem.Attributes[attrKey]) != null && (attrValue == null || atrib.Value == attrValue))
						{
							break;
						}
					}
					node = node.NextSibling;
				}

				// Not found: with create set, a new element carrying attrKey set to attrValue is
				// added first or last; otherwise null returns, as it does for a null parent.
				if (node == null)
				{
					if (create)
					{
						string nsUrl;
						if (elementName == "openaccess")
							nsUrl = "http://www.telerik.com/OpenAccess";
						else
							nsUrl = parentNode.NamespaceURI;

						XmlElement e = parentNode.OwnerDocument.CreateElement(elementName, nsUrl);

						if (attrValue != null)
						{
							e.SetAttribute(attrKey, attrValue);
						}

						if (prepend)
							parentNode.PrependChild(e);
						else
							parentNode.AppendChild(e);

						node = e;
					}
				}
			}
			return node;
		}

		internal static XmlNode GetXmlElementByAttrKey(XmlNode parentNode, string elementName, string attrKey, string attrValue, bool partialMatch, bool create, bool prepend)
		{
			XmlNode node = null;
			if (parentNode != null)
			{
				node = parentNode[elementName];

				while (node != null)
				{
					if (attrValue == null)
					{
						break;
					}
					XmlElement elem = node as XmlElement;
					if (elem != null)
					{
						XmlAttribute atrib = null;
						if ((atrib = elem.Attributes[attrKey]) != null && !String.IsNullOrEmpty(atrib.Value) )
						{
							// Missing or empty attributes are skipped; Contains is an ordinal
							// substring test, so Order matches Sales.Order under partialMatch, yet
							// a created element stores attrValue exactly.
							bool matched = partialMatch ? atrib.Value.Contains(attrValue) : atrib.Value.Equals(attrValue);
							if (matched)
								break;
						}
						
					}
					node = node.NextSibling;
				}

				if (node == null)
				{
					if (create)
					{
						string nsUrl;
						if (elementName == "openaccess")
							nsUrl = "http://www.telerik.com/OpenAccess";
						else
							nsUrl = parentNode.NamespaceURI;

						XmlElement e = parentNode.OwnerDocument.CreateElement(elementName, nsUrl);

						if (attrValue != null)
						{
							e.SetAttribute(attrKey, attrValue);
						}
						if (prepend)
							parentNode.PrependChild(e);
						else
							parentNode.AppendChild(e);

						node = e;
					}
				}
			}
			return node;
		}

		internal static bool RemoveXmlNode(XmlNode parentNode, string elementLocalName)
		{
			bool retval = false;

			// Matches are collected first because removing nodes while enumerating the live
			// ChildNodes list would disturb the enumeration; LocalName matching accepts any
			// namespace.
			ArrayList removeNodes = new ArrayList();
			foreach (XmlNode node in parentNode.ChildNodes)
			{
				XmlElement elem = node as XmlElement;
				if (elem != null && elem.LocalName == elementLocalName)
				{
					removeNodes.Add(elem);
				}
			}

			foreach (XmlElement elem in removeNodes)
			{
				parentNode.RemoveChild(elem);
			}

			return retval;
		}

		internal static XmlNode GetXmlTextElement(XmlNode parentNode, string elementName, string elementData, bool create, bool update)
		{
			XmlNode node = null;
			if (parentNode != null)
			{
				node = parentNode[elementName];
				// Creates only when no child has this name; the new element holds elementData as
				// text and goes last.
				if (node == null && create != false)
				{
					string nsUrl;
					if (elementName == "openaccess")
						nsUrl = "http://www.telerik.com/OpenAccess";
					else
						nsUrl = parentNode.NamespaceURI;
				
					node = parentNode.OwnerDocument.CreateElement(elementName, nsUrl);

					node.AppendChild(parentNode.OwnerDocument.CreateTextNode(elementData));
					parentNode.AppendChild(node);
				}
				else
				{
					// An existing element changes only with update set: its first text child is
					// overwritten, or a text node is appended when the first child is not text.
					if (update && node != null)
					{
						XmlText text = node.FirstChild as XmlText;
						if (text != null)
						{
							text.Data = elementData;
						}
						else
						{
							node.AppendChild(parentNode.OwnerDocument.CreateTextNode(elementData));
						}
					}
				}
			}
			return node;
		}

		/// <summary>
		/// A key value pair must have one child node, and that child node must not have child nodes.
		/// </summary>
		internal static bool IsChildKeyValuePair(XmlNode node)
		{
			// An element whose only child is a text node passes; one with two child elements
			// fails.
			if (node.ChildNodes.Count == 1 && !node.FirstChild.HasChildNodes)
			{
				return true;
			}
			return false;
		}

	}
}
