using System;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// Anything an MdEventListenerList holds.
	/// </summary>
	public interface MdEventListener
	{
	}

	/// <summary>
	/// Is told when metadata changed.
	/// </summary>
	public interface MdChangeListener : MdEventListener
	{
		void metaDataChanged(object event_sender, MdChangeEvent e);
	}

	public delegate void MdChangeListenerDelegate(object event_sender, MdChangeEvent e);

	/// <summary>
	/// Is told when the type of a data store changed.
	/// </summary>
	public interface MdDsTypeChangedListener : MdEventListener
	{
		void dataStoreTypeChanged(object event_sender, MdDsTypeChangedEvent e);
	}

	public delegate void MdDsTypeChangedListenerDelegate(object event_sender, MdDsTypeChangedEvent e);

	/// <summary>
	/// Is told when a class or one of its fields changed.
	/// </summary>
	public interface MdClassChangeListener : MdEventListener
	{
		void fieldChanged(object event_sender, MdClassChangeEvent e);
	}

	public delegate void MdClassChangeListenerDelegate(object event_sender, MdClassChangeEvent e);

	/// <summary>
	/// Is told of project events.
	/// </summary>
	public interface MdProjectListener : MdEventListener
	{
		void projectChanged(object event_sender, MdProjectEvent e);
	}

	public delegate void MdProjectListenerDelegate(object event_sender, MdProjectEvent e);

	/// <summary>
	/// A data store changed from one type to another.
	/// </summary>
	[Serializable]
	public class MdDsTypeChangedEvent : MdEvent
	{
		public MdDsTypeChangedEvent(object source, MdProject project, MdDataStore dataStore, int oldType, int newType, int flags)
			: base(source, project, dataStore)
		{
			this.flags = flags;
		}
	}
}
