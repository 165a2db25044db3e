using System;

namespace Telerik.OpenAccess.Sdk.Dom
{
	/// <summary>
	/// A node inside an element or a document: an element, a comment or a CDATA section. A node
	/// has at most one parent.
	/// </summary>
	public abstract class Content : ICloneable
	{
		/// <summary>
		/// The owning Element, or the Document for a root element, or null.
		/// </summary>
		protected internal object parent;

		public virtual Element getParent()
		{
			return parent as Element;
		}

		public virtual Document getDocument()
		{
			if (parent is Document)
				return (Document) parent;
			Element element = parent as Element;
			return element == null ? null : element.getDocument();
		}

		/// <summary>
		/// Removes this node from its parent and returns it.
		/// </summary>
		public virtual Content detach()
		{
			Element element = parent as Element;
			if (element != null)
				element.removeContent(this);
			else if (parent is Document)
				((Document) parent).setRootElement(null);
			return this;
		}

		/// <summary>
		/// The text value of the node.
		/// </summary>
		public abstract string getValue();

		/// <summary>
		/// A copy without parent.
		/// </summary>
		public virtual object Clone()
		{
			Content copy = (Content) MemberwiseClone();
			copy.parent = null;
			return copy;
		}
	}

	/// <summary>
	/// An XML comment.
	/// </summary>
	public class Comment : Content
	{
		private string text;

		public Comment(string text)
		{
			this.text = text;
		}

		public virtual string getText()
		{
			return text;
		}

		public override string getValue()
		{
			return text;
		}
	}

	/// <summary>
	/// A CDATA section; it counts as text of its element.
	/// </summary>
	public class CDATA : Content
	{
		private string text;

		public CDATA(string text)
		{
			this.text = text;
		}

		public virtual string getText()
		{
			return text;
		}

		public override string getValue()
		{
			return text;
		}
	}

	/// <summary>
	/// Character data of an element.
	/// </summary>
	public class Text : Content
	{
		private string text;

		public Text(string text)
		{
			this.text = text;
		}

		public virtual string getText()
		{
			return text;
		}

		public override string getValue()
		{
			return text;
		}
	}
}
