using Telerik.OpenAccess.Sdk.IDEMetaData;
using System;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper
{
	/// <summary>
	/// Binds a text box to a metadata value: shows its text (or its default when unset) and writes
	/// typed text back; text equal to the default is stored as unset.
	/// </summary>
	class MdTextBox
	{
		public delegate IMdValue GetMdValueCallback();
		public delegate void SetMdValueCallback(IMdValue mdValue);

		private TextBox textBox;
		private GetMdValueCallback getMdValue;
		private SetMdValueCallback setMdValue;
		private bool handlerRegistered;

		public event EventHandler changedEventHandler;

		public MdTextBox(TextBox textBox, GetMdValueCallback getMdValue, SetMdValueCallback setMdValue)
		{
			this.textBox = textBox;
			this.getMdValue = getMdValue;
			this.setMdValue = setMdValue;
			Update();
		}

		/// <summary>
		/// Shows the value as it is now.
		/// </summary>
		public void Update()
		{
			IMdValue mdValue = getMdValue();
			textBox.ReadOnly = mdValue.isReadOnly();
			string text = String.IsNullOrEmpty(mdValue.getText()) ? mdValue.getDefText() : mdValue.getText();
			if (textBox.Text != text)
				textBox.Text = text ?? "";
			if (!handlerRegistered)
			{
				textBox.TextChanged += TextChangedEvent;
				handlerRegistered = true;
			}
		}

		/// <summary>
		/// Makes the value unset again, so it falls back to its default.
		/// </summary>
		public void ResetMdValue()
		{
			IMdValue mdValue = getMdValue();
			mdValue.setText("");
			if (setMdValue != null)
				setMdValue(mdValue);
		}

		/// <summary>
		/// Shared by all text boxes, so changes made while one box saves are not saved again.
		/// </summary>
		static int textChangedEventCounter;
		void TextChangedEvent(Object sender, EventArgs e)
		{
			try
			{
				textChangedEventCounter++;
				if (textChangedEventCounter == 1 && Save() && changedEventHandler != null)
					changedEventHandler(sender, e);
			}
			finally
			{
				textChangedEventCounter--;
			}
		}

		public bool Save()
		{
			IMdValue mdValue = getMdValue();
			string text = textBox.Text == mdValue.getDefText() ? "" : textBox.Text;
			if (text == (mdValue.getText() ?? ""))
				return false;
			mdValue.setText(text);
			if (setMdValue != null)
				setMdValue(mdValue);
			return true;
		}

		public void Dispose()
		{
			textBox.TextChanged -= TextChangedEvent;
			handlerRegistered = false;
		}
	}
}
