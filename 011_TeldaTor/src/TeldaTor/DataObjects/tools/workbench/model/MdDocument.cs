using System;
using Telerik.OpenAccess.Sdk.Dom;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// A workbench metadata document; it is dirty once one of its elements changed.
	/// </summary>
	public class MdDocument : Document
	{
		private bool dirty;

		public MdDocument(Element root)
			: base(root)
		{
		}

		public virtual bool isDirty()
		{
			return dirty;
		}

		public virtual void setDirty(bool dirty)
		{
			this.dirty = dirty;
		}
	}
}
