using System;

namespace Telerik.OpenAccess.Sdk.Dom
{
	/// <summary>
	/// An XML document: one root element.
	/// </summary>
	public class Document : ICloneable, Parent
	{
		private Element rootElement;

		public Document()
		{
		}

		public Document(Element rootElement)
		{
			setRootElement(rootElement);
		}

		public virtual bool hasRootElement()
		{
			return rootElement != null;
		}

		public virtual Element getRootElement()
		{
			if (rootElement == null)
				throw new InvalidOperationException("Root element not set");
			return rootElement;
		}

		/// <summary>
		/// An element added to a document becomes its root.
		/// </summary>
		public virtual Document addContent(Element element)
		{
			return setRootElement(element);
		}

		/// <summary>
		/// Detaches the root element when it is the one given.
		/// </summary>
		public virtual bool removeContent(Element element)
		{
			if (element == null || element != rootElement)
				return false;
			setRootElement(null);
			return true;
		}

		/// <summary>
		/// The new root must not have a parent; the old root is detached.
		/// </summary>
		public virtual Document setRootElement(Element rootElement)
		{
			if (rootElement != null && rootElement.parent != null)
				throw new IllegalAddException("The element \"" + rootElement.getQualifiedName() + "\" already has a parent");
			if (this.rootElement != null)
				this.rootElement.parent = null;
			this.rootElement = rootElement;
			if (rootElement != null)
				rootElement.parent = this;
			return this;
		}

		public virtual object Clone()
		{
			Document copy = (Document) MemberwiseClone();
			copy.rootElement = null;
			if (rootElement != null)
				copy.setRootElement((Element) rootElement.Clone());
			return copy;
		}
	}
}
