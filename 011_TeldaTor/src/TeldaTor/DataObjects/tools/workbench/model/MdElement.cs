using System;
using Telerik.OpenAccess.Sdk.Dom;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// An element of the workbench's metadata documents. An element not yet added to its owner
	/// (a new extension) keeps a virtual parent, through which a change still reaches the document
	/// to mark it dirty.
	/// </summary>
	public class MdElement : Element
	{
		private Element virtualParent;
		private bool emptyIfExtValue;
		private int emptyExtValueCount;

		/// <summary>
		/// False for an element the model keeps but does not write to its file.
		/// </summary>
		public bool SaveElement { get; set; } = true;

		/// <summary>
		/// Ties the elements of a list together; no element reads the others back, so nothing is kept.
		/// </summary>
		public static void link(System.Collections.IList elements)
		{
		}

		public MdElement(string name)
			: base(name)
		{
		}

		public MdElement(string name, Namespace ns)
			: base(name, ns)
		{
		}

		public virtual Element getVirtualParent()
		{
			return virtualParent;
		}

		public virtual void setVirtualParent(Element virtualParent)
		{
			this.virtualParent = virtualParent;
		}

		/// <summary>
		/// An element that has only a virtual parent joins it when it is given an attribute or
		/// content.
		/// </summary>
		public override Element setAttribute(string name, string value)
		{
			if (this.getParent() == null && this.virtualParent != null)
				this.virtualParent.addContent(this);
			return base.setAttribute(name, value);
		}

		public override Element addContent(int index, Content child)
		{
			if (this.getParent() == null && this.virtualParent != null)
				this.virtualParent.addContent(this);
			return base.addContent(index, child);
		}

		/// <summary>
		/// Marks an extension that counts as empty when only its value is set.
		/// </summary>
		public virtual void setEmptyIfExtValue(bool emptyIfExtValue)
		{
			this.emptyIfExtValue = emptyIfExtValue;
		}

		/// <summary>
		/// The number of extension values below which the element counts as empty.
		/// </summary>
		public virtual void setEmptyExtValueCount(int emptyExtValueCount)
		{
			this.emptyExtValueCount = emptyExtValueCount;
		}
	}
}
