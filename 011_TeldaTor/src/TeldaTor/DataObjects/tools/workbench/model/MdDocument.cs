using System;
using Telerik.OpenAccess.Sdk.Dom;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// A workbench metadata document; it is dirty once one of its elements changed, and tells its
	/// change listeners when it becomes dirty.
	/// </summary>
	public class MdDocument : Document
	{
		private bool dirty;

		public event MdChangeListenerDelegate MdChangeListenerDelegateVar;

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
			bool wasDirty = this.dirty;
			this.dirty = dirty;
			if (dirty && !wasDirty && MdChangeListenerDelegateVar != null)
				MdChangeListenerDelegateVar(this, new MdChangeEvent(this, null, null, 0));
		}
	}
}
