using System;
using System.Xml;

namespace Telerik.OpenAccess.Sdk.Dom
{
	/// <summary>
	/// Checks names and character data against the XML rules; each check returns the reason a
	/// value is illegal, or null when it is legal.
	/// </summary>
	public sealed class Verifier
	{
		private Verifier()
		{
		}

		public static string checkElementName(string name)
		{
			return checkName(name, "Element");
		}

		public static string checkAttributeName(string name)
		{
			if (name == "xmlns")
				return "An attribute may not be named xmlns";
			return checkName(name, "Attribute");
		}

		public static string checkCharacterData(string text)
		{
			if (text == null)
				return "A null is not a legal XML value";
			try
			{
				XmlConvert.VerifyXmlChars(text);
			}
			catch (XmlException)
			{
				return "The text contains a character that is not legal in XML";
			}
			return null;
		}

		/// <summary>
		/// An attribute may not use the prefix of its element, or of another attribute, for a
		/// different URI.
		/// </summary>
		public static string checkNamespaceCollision(Attribute attribute, Element element)
		{
			Namespace ns = attribute.getNamespace();
			if (ns.Prefix == "")
				return null;
			Namespace own = element.getNamespace();
			if (own.Prefix == ns.Prefix && own.URI != ns.URI)
				return "The namespace prefix \"" + ns.Prefix + "\" collides with the element namespace";
			foreach (Attribute other in element.getAttributes())
			{
				Namespace otherNs = other.getNamespace();
				if (other != attribute && otherNs.Prefix == ns.Prefix && otherNs.URI != ns.URI)
					return "The namespace prefix \"" + ns.Prefix + "\" collides with an attribute namespace";
			}
			return null;
		}

		private static string checkName(string name, string construct)
		{
			if (String.IsNullOrEmpty(name))
				return construct + " names cannot be empty";
			if (name.IndexOf(':') >= 0)
				return construct + " names cannot contain colons";
			try
			{
				XmlConvert.VerifyNCName(name);
			}
			catch (XmlException)
			{
				return construct + " names must be legal XML names";
			}
			return null;
		}
	}
}
