using Telerik.OpenAccess.Sdk.IDEMetaData;
using System;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper
{
	/// <summary>
	/// Binds a radio button to one text of a metadata value: checked while the value has that
	/// text; checking it stores the text.
	/// </summary>
	class MdRadioButton
	{
		public delegate IMdValue GetMdValueCallback();
		public delegate void SetMdValueCallback(IMdValue mdValue);

		private RadioButton radioButton;
		private GetMdValueCallback getMdValue;
		private SetMdValueCallback setMdValue;
		private string checkedText;

		public event EventHandler changedEventHandler;

		public MdRadioButton(RadioButton radioButton, GetMdValueCallback getMdValue, SetMdValueCallback setMdValue, string checkedText)
		{
			this.radioButton = radioButton;
			this.getMdValue = getMdValue;
			this.setMdValue = setMdValue;
			this.checkedText = checkedText;
			IMdValue mdValue = getMdValue();
			string text = String.IsNullOrEmpty(mdValue.getText()) ? mdValue.getDefText() : mdValue.getText();
			radioButton.Enabled = !mdValue.isReadOnly();
			radioButton.Checked = text == checkedText;
			radioButton.CheckedChanged += CheckedChangedEvent;
		}

		void CheckedChangedEvent(Object sender, EventArgs e)
		{
			IMdValue mdValue = getMdValue();
			if (!radioButton.Checked || mdValue.getText() == checkedText)
				return;
			mdValue.setText(checkedText == mdValue.getDefText() ? "" : checkedText);
			if (setMdValue != null)
				setMdValue(mdValue);
			if (changedEventHandler != null)
				changedEventHandler(sender, e);
		}

		public void Dispose()
		{
			radioButton.CheckedChanged -= CheckedChangedEvent;
		}
	}
}
