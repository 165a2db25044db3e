/*
 * Models an XML element: a checked name, a namespace, attributes that are created only when
 * needed, and an ordered list of child nodes. Every add goes through addContent(int, Content),
 * which rejects null, nodes that already have a parent, and cycles before setting the child's
 * parent. Every remove clears that parent again, so a node belongs to at most one element at a
 * time. Reads such as getChildren and getText scan the content list on each call.
 */
using System;
using System.Collections;
using System.Text;
using Telerik.OpenAccess.Sdk.Dom.filter;

namespace Telerik.OpenAccess.Sdk.Dom
{
	/// <summary>
	/// An XML element: a name in a namespace, its attributes and its content (child elements,
	/// text, CDATA sections and comments) in document order. Lists handed out are copies, so the
	/// content may be changed while walking them.
	/// </summary>
	public class Element : Content, Parent
	{
		protected internal string name;
		protected internal Namespace namespace_Renamed;
		private AttributeList attributes;
		private ArrayList content = new ArrayList();

		public Element()
		{
			namespace_Renamed = Namespace.NO_NAMESPACE;
		}

		public Element(string name)
			: this(name, Namespace.NO_NAMESPACE)
		{
		}

		public Element(string name, Namespace ns)
		{
			setName(name);
			// A null namespace becomes NO_NAMESPACE, so getQualifiedName can read the prefix
			// without a null check.
			this.namespace_Renamed = ns ?? Namespace.NO_NAMESPACE;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual Element setName(string name)
		{
			// The verifier returns null for a legal name and a reason otherwise; the reason goes
			// into the exception, and the old name stays in place.
			string reason = Verifier.checkElementName(name);
			if (reason != null)
				throw new IllegalNameException(name, "element", reason);
			this.name = name;
			return this;
		}

		public virtual Namespace getNamespace()
		{
			return namespace_Renamed;
		}

		public virtual string getQualifiedName()
		{
			// For example, prefix "md" and name "field" give "md:field"; an empty prefix gives
			// just "field".
			return namespace_Renamed.Prefix.Length == 0 ? name : namespace_Renamed.Prefix + ":" + name;
		}

		#region text

		/// <summary>
		/// The text and CDATA content joined, or "" when there is none.
		/// </summary>
		public virtual string getText()
		{
			StringBuilder sb = new StringBuilder();
			// Only direct text and CDATA children count: for <a>x<b>y</b>z</a> this gives "xz",
			// while getValue gives "xyz".
			foreach (object o in content)
			{
				if (o is Text || o is CDATA)
					sb.Append(((Content) o).getValue());
			}
			return sb.ToString();
		}

		/// <summary>
		/// Replaces the whole content with the text.
		/// </summary>
		public virtual Element setText(string text)
		{
			removeContent();
			if (text != null)
				addContent(new Text(text));
			return this;
		}

		public virtual string getChildText(string name)
		{
			Element child = getChild(name);
			return child == null ? null : child.getText();
		}

		public override string getValue()
		{
			StringBuilder sb = new StringBuilder();
			foreach (Content c in content)
			{
				// Comments are skipped and child elements add their own values, so the result
				// covers the text of all descendants.
				if (!(c is Comment))
					sb.Append(c.getValue());
			}
			return sb.ToString();
		}

		#endregion

		#region content

		public virtual int getContentSize()
		{
			return content.Count;
		}

		public virtual IList getContent()
		{
			return new ArrayList(content);
		}

		public virtual IList getContent(Filter filter)
		{
			ArrayList result = new ArrayList();
			foreach (object o in content)
			{
				if (filter.matches(o))
					result.Add(o);
			}
			return result;
		}

		public virtual int indexOf(Content child)
		{
			return content.IndexOf(child);
		}

		/// <summary>
		/// Adds a node, a text (string), or every node of a collection.
		/// </summary>
		public virtual Element addContent(object child)
		{
			if (child is string)
				return addContent(new Text((string) child));
			ICollection many = child as ICollection;
			if (many != null)
			{
				// The collection is copied first so adding its items cannot break the loop if that
				// changes the source; if an item fails partway, the items before it stay added.
				foreach (object o in new ArrayList(many))
					addContent(o);
				return this;
			}
			// Anything else must be Content or the cast throws; null passes the cast and is
			// rejected with IllegalAddException below.
			return addContent(content.Count, (Content) child);
		}

		public virtual Element addContent(int index, Content child)
		{
			if (child == null)
				throw new IllegalAddException("Cannot add null content");
			if (child.parent != null)
				throw new IllegalAddException("The content already has an existing parent");
			// Walking up from this element stops cycles: adding root A under its grandchild C
			// finds A on the path C, B, A and throws.
			if (child == this || (child is Element && isAncestor((Element) child)))
				throw new IllegalAddException("An element cannot be added to itself or to its descendants");
			// An index outside 0..Count makes Insert throw before the parent is set, so a failed
			// add leaves both nodes unchanged.
			content.Insert(index, child);
			child.parent = this;
			return this;
		}

		public virtual Element setContent(Content child)
		{
			removeContent();
			return addContent(child);
		}

		/// <summary>
		/// Removes all content and returns it.
		/// </summary>
		public virtual IList removeContent()
		{
			ArrayList old = new ArrayList(content);
			// The parents are cleared so the returned nodes can be added to another element.
			foreach (Content c in old)
				c.parent = null;
			content.Clear();
			return old;
		}

		public virtual bool removeContent(Content child)
		{
			int index = content.IndexOf(child);
			if (index < 0)
				return false;
			content.RemoveAt(index);
			child.parent = null;
			return true;
		}

		public virtual IList removeContent(Filter filter)
		{
			// The matches are gathered first and then removed one by one, so the content list does
			// not change during the scan.
			IList matched = getContent(filter);
			foreach (Content c in matched)
				removeContent(c);
			return matched;
		}

		/// <summary>
		/// Copies of the content, without parent.
		/// </summary>
		public virtual IList cloneContent()
		{
			ArrayList copies = new ArrayList();
			foreach (Content c in content)
				copies.Add(c.Clone());
			return copies;
		}

		private bool isAncestor(Element element)
		{
			for (Element e = this; e != null; e = e.getParent())
			{
				if (e == element)
					return true;
			}
			return false;
		}

		#endregion

		#region children

		public virtual IList getChildren()
		{
			ArrayList result = new ArrayList();
			foreach (object o in content)
			{
				if (o is Element)
					result.Add(o);
			}
			return result;
		}

		public virtual IList getChildren(string name)
		{
			ArrayList result = new ArrayList();
			foreach (object o in content)
			{
				Element e = o as Element;
				// Matches on the local name only; the namespace is ignored.
				if (e != null && e.name == name)
					result.Add(e);
			}
			return result;
		}

		public virtual Element getChild(string name)
		{
			foreach (object o in content)
			{
				Element e = o as Element;
				if (e != null && e.name == name)
					return e;
			}
			return null;
		}

		/// <summary>
		/// Removes the first child of that name.
		/// </summary>
		public virtual bool removeChild(string name)
		{
			Element child = getChild(name);
			return child != null && removeContent(child);
		}

		#endregion

		#region attributes

		private AttributeList getAttributeList()
		{
			// Created on first use, so elements without attributes need no list.
			if (attributes == null)
				attributes = new AttributeList(this);
			return attributes;
		}

		/// <summary>
		/// The attributes, live: an attribute removed from the list leaves the element.
		/// </summary>
		public virtual IList getAttributes()
		{
			return getAttributeList();
		}

		public virtual Attribute getAttribute(string name)
		{
			// Looks only among attributes that are in no namespace.
			return (Attribute) getAttributeList().get(name, Namespace.NO_NAMESPACE);
		}

		public virtual string getAttributeValue(string name)
		{
			Attribute attribute = getAttribute(name);
			return attribute == null ? null : attribute.getValue();
		}

		public virtual string getAttributeValue(string name, string def)
		{
			Attribute attribute = getAttribute(name);
			return attribute == null ? def : attribute.getValue();
		}

		/// <summary>
		/// Sets the attribute's value, adding it when missing.
		/// </summary>
		public virtual Element setAttribute(string name, string value)
		{
			Attribute attribute = getAttribute(name);
			if (attribute == null)
				getAttributeList().Add(new Attribute(name, value));
			else
				attribute.setValue(value);
			return this;
		}

		public virtual Element setAttribute(Attribute attribute)
		{
			getAttributeList().Add(attribute);
			return this;
		}

		public virtual bool removeAttribute(string name)
		{
			return getAttributeList().remove(name, Namespace.NO_NAMESPACE);
		}

		public virtual bool removeAttribute(string name, Namespace ns)
		{
			return getAttributeList().remove(name, ns);
		}

		#endregion

		/// <summary>
		/// A deep copy without parent.
		/// </summary>
		public override object Clone()
		{
			Element copy = (Element) base.Clone();
			// These fields are reset before they are refilled with clones, so the copy never
			// shares this element's attribute or content list.
			copy.attributes = null;
			copy.content = new ArrayList();
			if (attributes != null)
			{
				foreach (Attribute a in attributes)
					copy.getAttributeList().Add(a.Clone());
			}
			foreach (Content c in content)
				copy.addContent(c.Clone());
			return copy;
		}

		public override string ToString()
		{
			return "[Element: <" + getQualifiedName() + "/>]";
		}
	}
}
