using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding
{
	/// <summary>
	/// A grid cell was selected: the row's object and the property its column shows.
	/// </summary>
	public class CellSelectedEventArgs : EventArgs
	{
		private readonly object obj;
		private readonly PropertyDescriptor propertyDescriptor;

		public CellSelectedEventArgs(object obj, PropertyDescriptor propertyDescriptor)
		{
			this.obj = obj;
			this.propertyDescriptor = propertyDescriptor;
		}

		public object Object
		{
			get { return obj; }
		}

		public PropertyDescriptor PropertyDescriptor
		{
			get { return propertyDescriptor; }
		}
	}

	public delegate void CellSelectedEventHandler(object sender, CellSelectedEventArgs e);

	/// <summary>
	/// A check box cell changed to Value.
	/// </summary>
	public class BoolValChangedEventArgs : CellSelectedEventArgs
	{
		private readonly bool value;

		public BoolValChangedEventArgs(object obj, PropertyDescriptor propertyDescriptor, bool value)
			: base(obj, propertyDescriptor)
		{
			this.value = value;
		}

		public bool Value
		{
			get { return value; }
		}
	}

	public delegate void BoolValChangedEventHandler(object sender, BoolValChangedEventArgs e);
}
