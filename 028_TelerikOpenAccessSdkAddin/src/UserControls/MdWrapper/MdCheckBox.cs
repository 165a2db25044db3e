/*
 * Keeps a WinForms check box in sync with either a metadata text value or a pair of boolean
 * callbacks. Init shows the current value and hooks CheckedChanged, and each later change calls
 * Save, which writes back only when the shown value differs from the stored one. The Inverse flag
 * flips the meaning of the check mark, and a static counter shared by all instances drops events
 * raised while another save is already running.
 */
using Telerik.OpenAccess.Sdk.IDEMetaData;
using System;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper
{
	/// <summary>
	/// Binds a check box to a metadata value or to boolean callbacks.
	/// </summary>
	class MdCheckBox
	{

		public delegate IMdValue GetMdValueCallback();
		public delegate void SetMdValueCallback(IMdValue mdValue);
		public delegate bool GetBooleanCallback();
		public delegate void SetBooleanCallback(bool boolean);
		private CheckBox checkBox;
		private string trueString = "true";
		private string falseString = "false";
		private GetMdValueCallback getMdValue;
		private SetMdValueCallback setMdValue;
		private GetBooleanCallback getBool;
		private SetBooleanCallback setBool;
		private bool inverse;
		public event EventHandler changedEventHandler;

		public MdCheckBox(CheckBox checkBox, GetMdValueCallback getMdValue,
		                  SetMdValueCallback setMdValue) {
			this.getMdValue = getMdValue
				;
			this.setMdValue = setMdValue;
			this.checkBox = checkBox;
			this.getBool = null;
			this.setBool = null;
			this.inverse = false;
			Init();
		}

		public MdCheckBox(CheckBox checkBox, GetMdValueCallback getMdValue, SetMdValueCallback setMdValue, string trueString,
		                  string falseString) {
			this.getMdValue = getMdValue;
			this.setMdValue = setMdValue;
			this.checkBox = checkBox;
			this.getBool = null;
			this.setBool = null;
			this.inverse = false;
			this.trueString = trueString;
			this.falseString = falseString;
			Init();
		}

		public MdCheckBox(CheckBox checkBox, GetBooleanCallback getBool,
		                  SetBooleanCallback setBool) {
			this.getMdValue = null;
			this.setMdValue = null;
			this.checkBox = checkBox;
			this.getBool = getBool;
			this.setBool = setBool;
			this.inverse = false;
			Init();
		}

		public bool Inverse {
			get { return inverse; }
			// The flag changes before Checked is flipped, so the Save triggered by the flip sees
			// Checked ^ inverse unchanged and writes nothing.
			set {
				if (inverse != value) {
					inverse = value;
					checkBox.SuspendLayout();
					checkBox.Checked = !checkBox.Checked;
					checkBox.ResumeLayout(false);
				}
				inverse = value;
			}
		}

		private static bool EqualsIgnoreCase(string a, string b) {
			return StringComparer.OrdinalIgnoreCase.Equals(a, b);
		}

		private void Init() {
			if (getMdValue != null) {
				IMdValue mdValue = getMdValue();
				checkBox.Enabled = !mdValue.isReadOnly();
				if (mdValue.getText() != null) {
					// Inverse is always false here because every constructor sets it before
					// calling Init; a null text falls back to the default text.
					checkBox.Checked = EqualsIgnoreCase(mdValue.getText(), trueString) ^ inverse;
				} else {
					checkBox.Checked = EqualsIgnoreCase(mdValue.getDefText(), trueString) ^ inverse;
				}
			} else {
				bool v = getBool();
				checkBox.Checked = v ^ inverse;
			}
			checkBox.CheckedChanged += TextChangedEvent;
		}

		private static int textChangedEventCounter;
		/// <summary>
		/// The counter is shared by every MdCheckBox, so a CheckedChanged raised while any instance
		/// is saving, for example from inside a set callback, is ignored.
		/// </summary>
		private void TextChangedEvent(Object sender, EventArgs e) {
			textChangedEventCounter++;
			if (textChangedEventCounter == 1) {
				if (Save()) {
					if (changedEventHandler != null) {
						changedEventHandler(sender, e);
					}
				}
			}
			textChangedEventCounter--;
		}

		public bool Save() {
			bool changedValue = false;
			if (getMdValue != null) {
				IMdValue mdValue = getMdValue();
				bool mdBoolean;
				if (mdValue.getText() != null) {
					// As in Init, this comparison ignores case, so "True" is seen as trueString.
					mdBoolean = EqualsIgnoreCase(mdValue.getText(), trueString);
				} else {
					mdBoolean = EqualsIgnoreCase(mdValue.getDefText(), trueString);
				}
				// The test reduces to (Checked ^ inverse) != mdBoolean. With inverse=true and a
				// stored "false", the box starts checked; unchecking it gives false^true = true,
				// so trueString is written.
				if (checkBox.Checked ^ !(inverse == mdBoolean))	{
					mdValue.setText(checkBox.Checked ^ inverse ? trueString : falseString);
					// A value equal to the default is stored as an empty string; changedValue
					// becomes true only when a set callback exists.
					if (mdValue.getText() == mdValue.getDefText()) mdValue.setText("");
					if (setMdValue != null)
					{
						setMdValue(mdValue);
						changedValue = true;
					}
				}
			} else {
				bool b = getBool();
				if (checkBox.Checked ^
				    !(inverse == b)) {
					setBool(checkBox.Checked ^ inverse);
					changedValue = true;
				}
			}
			return changedValue;
		}

		public void Dispose() {
			checkBox.CheckedChanged -= TextChangedEvent;
		}
	}
}
