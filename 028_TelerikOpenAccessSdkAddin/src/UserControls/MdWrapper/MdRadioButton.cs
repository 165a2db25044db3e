using Telerik.OpenAccess.Sdk.IDEMetaData;
using System;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper
{
	/// <summary>
	/// Binds radio buttons to the texts of a metadata value: a button is checked while the value
	/// has its text; checking it stores the text. In a group each button's Tag is its text, and the
	/// button tagged "CustomName" stands for any other text, edited in the custom text box.
	/// </summary>
	class MdRadioButton
	{
		public delegate IMdValue GetMdValueCallback();
		public delegate void SetMdValueCallback(IMdValue mdValue);

		private RadioButton[] radioButtons;
		private string[] checkedTexts;
		private TextBox customText;
		private GetMdValueCallback getMdValue;
		private SetMdValueCallback setMdValue;

		public event EventHandler changedEventHandler;

		public MdRadioButton(RadioButton[] radioButtons, TextBox customText, GetMdValueCallback getMdValue, SetMdValueCallback setMdValue)
			: this(radioButtons, Array.ConvertAll(radioButtons, r => (string)r.Tag), customText, getMdValue, setMdValue)
		{
		}

		private MdRadioButton(RadioButton[] radioButtons, string[] checkedTexts, TextBox customText, GetMdValueCallback getMdValue, SetMdValueCallback setMdValue)
		{
			this.radioButtons = radioButtons;
			this.checkedTexts = checkedTexts;
			this.customText = customText;
			this.getMdValue = getMdValue;
			this.setMdValue = setMdValue;
			IMdValue mdValue = getMdValue();
			string text = String.IsNullOrEmpty(mdValue.getText()) ? mdValue.getDefText() : mdValue.getText();
			int custom = customText == null ? -1 : Array.IndexOf(checkedTexts, "CustomName");
			bool known = Array.IndexOf(checkedTexts, text) >= 0;
			for (int i = 0; i < radioButtons.Length; i++)
			{
				radioButtons[i].Enabled = !mdValue.isReadOnly();
				radioButtons[i].Checked = i == custom ? !known && !String.IsNullOrEmpty(text) : text == checkedTexts[i];
				radioButtons[i].CheckedChanged += CheckedChangedEvent;
			}
			if (custom >= 0)
			{
				customText.Text = radioButtons[custom].Checked ? text : "";
				customText.Enabled = radioButtons[custom].Checked;
				customText.TextChanged += CheckedChangedEvent;
			}
		}

		/// <summary>
		/// Stores the text of the checked button (the custom text for the custom button; an empty
		/// custom text stores nothing).
		/// </summary>
		void CheckedChangedEvent(Object sender, EventArgs e)
		{
			int i = Array.FindIndex(radioButtons, r => r.Checked);
			if (i < 0)
				return;
			bool custom = customText != null && checkedTexts[i] == "CustomName";
			if (customText != null)
				customText.Enabled = custom;
			string text = custom ? customText.Text : checkedTexts[i];
			IMdValue mdValue = getMdValue();
			if (String.IsNullOrEmpty(text) || text == (String.IsNullOrEmpty(mdValue.getText()) ? mdValue.getDefText() : mdValue.getText()))
				return;
			mdValue.setText(text == mdValue.getDefText() ? "" : text);
			if (setMdValue != null)
				setMdValue(mdValue);
			if (changedEventHandler != null)
				changedEventHandler(sender, e);
		}

		public void Dispose()
		{
			foreach (RadioButton radioButton in radioButtons)
				radioButton.CheckedChanged -= CheckedChangedEvent;
			if (customText != null)
				customText.TextChanged -= CheckedChangedEvent;
		}
	}
}
