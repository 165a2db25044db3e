/*
 * Change event carrying the project, datastore and an integer flag set; the constants are flag
 * values that callers pass and MdEvent.hasFlagSet tests.
 */
using System;

namespace TeldaTor.DataObjects.tools.workbench.model 
{
	[Serializable]
	public class MdChangeEvent : MdEvent
	{
		public const int FLAG_NEED_RECOMPILE = 0;
		public const int FLAG_NEED_REBUILD = 1;
		public const int FLAG_DO_NOT_RECOMPILE = 2;
		public const int FLAG_CLASSES_CHANGED = 4;

		public MdChangeEvent(object source, MdProject project, MdDataStore dataStore, int flags):base(source, project, dataStore)
		{
			this.flags = flags;
		}
	}
}
