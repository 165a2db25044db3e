namespace TeldaTor.DataObjects.tools.workbench.model 
{
	/// <summary>
	/// The base class for all Md* classes.
	/// Provides a listnerList that can be used to send events.
	/// </summary>
	public class MdBase 
	{
		/// <summary>
		/// Listeners here are separate from the event delegate. Both are notified on each fire.
		/// </summary>
		protected internal MdEventListenerList listenerList = new MdEventListenerList();

		public event MdChangeListenerDelegate MdChangeListenerDelegateVar;

		/// <summary>
		/// Invokes all registered Listeners with the specified event.
		/// </summary>
		/// <param name="eventParam"></param>
		protected virtual void OnMdChange(MdChangeEvent eventParam)
		{
			if (MdChangeListenerDelegateVar != null)
			{
				MdChangeListenerDelegateVar(this, eventParam); // Invokes the delegates. 
			}
		}

		public virtual void addMdChangeListener(MdChangeListener listener) 
		{
			listenerList.addListener(listener);
		}

		public virtual void removeMdChangeListener(MdChangeListener listener) 
		{
			listenerList.removeListener(listener);
		}

		/// <summary>
		/// Delegates always run first, even if one of them consumes the event.
		/// </summary>
		public virtual void fireMdChangeEvent(MdProject project, MdDataStore datastore, int flags) 
		{
			MdChangeEvent vevent = new MdChangeEvent(this, project, datastore, flags);
			//first notify delegates
			OnMdChange(vevent);
			//now notifyListenerList
		    System.Collections.IEnumerator it = listenerList.getListeners(typeof(MdChangeListener));
			// Iteration stops as soon as a listener consumes the event, so later listeners are
			// skipped.
			while (it.MoveNext()  && !vevent.isConsumed()) 
			{
				MdChangeListener listener = (MdChangeListener) (it.Current);
				listener.metaDataChanged(this, vevent);
			}
		}

		public virtual void fireMdChangeEvent(MdProject project, MdDataStore datastore) 
		{
			fireMdChangeEvent(project, datastore, 0);
		}
	}
}
