/*
 * Extends PropertyBag with its own Hashtable of values keyed by property name, plus a read-only
 * tag and a dirty flag. Reads come from the table first. Writes go to the table and mark the bag
 * dirty.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding
{
	public class PropertyTable : PropertyBag
	{
		private readonly Hashtable propValues;
		private readonly object tag;

		private bool isDirty;

		public PropertyTable(object tag, object baseObject)
			: base(baseObject)
		{
			propValues = new Hashtable();
			this.tag = tag;
		}

		public bool IsDirty
		{
			set { isDirty = value; }
			get { return isDirty; }
		}

		public object this[string key]
		{
			set { propValues[key] = value; }
			get { return propValues[key]; }
		}

		public object Tag
		{
			get { return tag; }
		}

		protected override void OnGetValue(PropertySpecEventArgs e)
		{
			// A Hashtable returns null for a missing key, so unset properties arrive here as null.
			e.Value = propValues[e.Property.Name];

			// Falls back to the base lookup only when the table has no value and the bag has a
			// DefaultProperty.
			if (e.Value == null && DefaultProperty != null)
				base.OnGetValue(e);
		}
		protected override void OnSetValue(PropertySpecEventArgs e)
		{
			// The base handler runs first, and then the table stores e.Value as it stands after
			// that call.
			base.OnSetValue(e);
			propValues[e.Property.Name] = e.Value;
			// Set on every write, even when the value is unchanged.
			isDirty = true;
		}
	}
}
