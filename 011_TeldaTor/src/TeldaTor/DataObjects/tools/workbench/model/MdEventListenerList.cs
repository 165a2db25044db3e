namespace TeldaTor.DataObjects.tools.workbench.model
{
	using System;
	using System.Collections;
	
	/// <summary> Simple list that can maintain a list of event listeners.  You can
	/// programmatically query the list for listeners by class as well as add
	/// or delete listeners dynamically.
	/// </summary>
	public class MdEventListenerList
	{
		/// <summary>
		/// Enumerates a copy of the matching listeners; remove() unregisters the last listener
		/// returned by Current from the owning list.
		/// </summary>
		private class MdEventListenerIterator:IEnumerator
		{
			private void  InitBlock(MdEventListenerList enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public virtual System.Object Current
			{
				// --- Iterator fun: note that event list uses array duplication
				//     so we don't need to worry about a listener being deleted
				//     ... etc ... it's safe!
				
				get
				{
					last = iterator.Current;
					return last;
				}
			}
			/// <summary>Returns the MdEventListenerList instance this iterator instance belongs to.</summary>
			public MdEventListenerList Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			private MdEventListenerList enclosingInstance;
			public MdEventListenerIterator(MdEventListenerList enclosingInstance, System.Collections.IEnumerator iterator)
			{
				InitBlock(enclosingInstance);
				this.iterator = iterator;
			}
			
			
			public virtual bool MoveNext()
			{
				return iterator.MoveNext();
			}
			
			
			internal System.Collections.IEnumerator iterator;
			
			internal System.Object last;
			public virtual void  remove()
			{
				Enclosing_Instance.removeListener((MdEventListener) last);
			}

			public virtual void Reset()
			{
				// Reset is not supported; call getListeners again for a new pass.
				throw new System.NotSupportedException();
			}
		}
		
		/// <summary> List of listener/listenerClass pairs。  We need to maintain
		///my own list so we have control over order (i.e.  a Hashtable won't
		///work).
		/// </summary>
		
		private IList listenerList = new System.Collections.ArrayList();
		
		/// <summary> Add a new listener pair to the list of listeners.
		/// <P>
		/// </summary>
		/// <param name="listener">The listener to be added.
		/// </param>
	   public virtual void  addListener(MdEventListener listener)
      {
         if (listener == null)
         {
            return ;
         }
         
         // Entries are stored in pairs: the listener's class at an even index, the listener right
         // after it.
         listenerList.Add(TeldaTor.util.classhelper.ClassHelper.get().FromClass(listener.GetType()));
         listenerList.Add(listener);
      }
		
		/// <summary> Remove a listener.
		/// <P>
		/// </summary>
		/// <param name="listener">The Listener to be removed.
		/// </param>
	   public virtual void  removeListener(MdEventListener listener)
      {
         
         if (listener == null)
         {
            return ;
         }
         int i;
         // Removes every pair for this listener; the found index is always the odd slot, and the
         // type before it goes too. The test is > 0 since a listener can never sit at index 0.
         while ((i = listenerList.IndexOf(listener)) > 0)
         {
            listenerList.RemoveAt(i);
            listenerList.RemoveAt(i - 1);
         }
      }

	   public virtual System.Collections.IEnumerator getListeners(System.Type listenerClass)
      {
         
         SupportClass.SetSupport set = new SupportClass.HashSetSupport(listenerList.Count);
         int n = listenerList.Count;
         // Walks the pairs from the last added to the first and keeps only listeners whose class
         // matches listenerClass; the set drops duplicates and does not keep that order.
         for (int i = n - 2; i >= 0; i -= 2)
         {
            System.Type type = (System.Type) listenerList[i];
            if (listenerClass.IsAssignableFrom(type))
            {
               System.Object listener = listenerList[i + 1];
               if (!set.Contains(listener))
                  set.Add(listener);
            }
         }
         // The enumerator runs over a separate set, so adding or removing listeners during the
         // walk does not affect it.
         return new MdEventListenerIterator(this, ((System.Collections.IEnumerable) set).GetEnumerator());
      }
	}
}
