/*
 * Event data shared by the workbench's metadata events: the source object, project, datastore, an
 * integer flag set and a consumed marker. MdBase.fireMdChangeEvent stops going through its
 * listener list once a listener has called consume.
 */
using System;

namespace TeldaTor.DataObjects.tools.workbench.model 
{
	/// <summary>
	/// Event for MdChangeEvents
	/// </summary>
	[Serializable]
	public class MdEvent : EventArgs
	{
		protected object source;
		protected internal int flags;
		private bool consumed;
		MdProject project;
		MdDataStore dataStore;

		public MdEvent(object src, MdProject project, MdDataStore dataStore) 
		{
			this.source = src;
			this.project = project;
			this.dataStore = dataStore;
		}

		public virtual bool hasFlagSet(int flag) 
		{
			// True only when every bit of flag is set. Example: with flags 5, mask 4 gives true,
			// while mask 6 gives false because bit 2 is missing.
			return (flags & flag) == flag;
		}

		public virtual int getFlags() 
		{
			return flags;
		}

		public virtual void setFlags(int flags) 
		{
			this.flags = flags;
		}

		/// <summary>
		/// Consumed events are no longer notified to MdChangeListeners
		/// </summary>
		/// <returns></returns>
		public virtual bool isConsumed() 
		{
			return consumed;
		}

		/// <summary>
		/// Consumes the event
		/// </summary>
		public virtual void consume() 
		{
			consumed = true;
		}

		public virtual MdProject getProject()
		{
			return project;
		}

		public virtual MdDataStore getDataStore() 
		{
			return dataStore;
		}

		public virtual object getSource() 
		{
			return source;
		}
	}
}
