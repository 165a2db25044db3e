/*
 * A serializable event that carries the changed class along with the source, project and data
 * store that it passes on to MdEvent.
 */
using System;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	[Serializable]
	public class MdClassChangeEvent:MdEvent
	{
		private MdClass changedClass;

		public MdClassChangeEvent(System.Object source, MdProject project, MdDataStore dataStore, MdClass changedClass) : base(source, project, dataStore)
		{
			this.changedClass = changedClass;
		}
		
		public virtual MdClass getChangedClass()
		{
			return changedClass;
		}
	}
}
